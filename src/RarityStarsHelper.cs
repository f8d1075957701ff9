/*
 * Creates the star display under this object on Start when none is assigned, choosing a prefab by
 * layer and fitting its scale, position and atlas to an optional background sprite. Values passed
 * to SetValue before Start are kept and applied once the stars exist; later calls go straight to
 * the stars. BackGroundObj must be set before Start to affect the layout, and that object also
 * gets a RarityStarsSubHelper that mirrors its active state onto the stars.
 */
using UnityEngine;

/// <summary>
/// RarityStarsBehaviourコンポーネントの生成・生成後の設定を共通化するためのコンポーネント
/// </summary>
public class RarityStarsHelper : MonoBehaviour
{
	/// <summary>操作対象となるRarityStarsBehaviourのインスタンス</summary>
	public RarityStarsBehaviour m_Stars;
	/// <summary>表示値</summary>
	private int m_Value;
	/// <summary>進化タイプ（0:>=1進化前、1:1進化、2:2進化）</summary>
	private int m_EvolStep;
	
	/// <summary>背景のゲームオブジェクト（colliderで背景が表示されている取得されていることを前提にしているがNULLの場合は表示優先で作成される）</summary>
	private GameObject m_BackGroundObj;

	/// <summary>
	/// 表示すべきスター数設定、限界突破以上の場合は表示状態を調整
	/// </summary>
	/// <param name="value">表示すべきスター数</param>
	/// <param name="evolStep">タイプ（0:>=1進化前、1:1進化、2:2進化）</param>
	public void SetValue(int value, int evolStep = 0)
	{
		m_Value = value;
		m_EvolStep = evolStep;
		// The background sprite's atlas is passed on, but RarityStarsBehaviour only applies it
		// when its m_IsSyncAtlas flag is set.
		if (m_Stars != null) m_Stars.SetValue(value, evolStep, BackGroundSpr == null ? null : BackGroundSpr.atlas);
	}

	/// <summary>背景のゲームオブジェクト設定</summary>
	public GameObject BackGroundObj {
		get { return m_BackGroundObj; }
		set
		{
			m_BackGroundObj = value;
			BackGroundSpr = (value == null ? null : value.GetComponent<UISprite>());
		}
	}
	
	/// <summary>背景のスプライト設定・取得</summary>
	public UISprite BackGroundSpr { get; private set; }

	/// <summary>RarityStarsBehaviourコンポーネント取得</summary>
	public RarityStarsBehaviour Stars { get { return m_Stars; } }

	/// <summary>
	/// RarityStarsBehaviourコンポーネント未設定の場合生成・設定
	/// </summary>
	private void Start()
	{
		if (m_Stars == null) {

			// レンダリングテクスチャレイヤーの場合は設定変更
			var starsObj = Instantiate((gameObject.layer == 11)
				? Resources.Load("Prefab/RarityStarsForRenderTexture") : Resources.Load("Prefab/RarityStars")
			) as GameObject;

			starsObj.name = "RarityStars";
			var starsTrs = starsObj.transform;
			starsTrs.parent = gameObject.transform;
			m_Stars = starsTrs.GetComponent<RarityStarsBehaviour>();

			UIAtlas starsAt = null;
			var bgTrs = (BackGroundObj == null ? null : BackGroundObj.transform);
			if (bgTrs != null) {

				// 背景に合うように星の表示サイズとポジションを調整
				var bgScale = bgTrs.localScale;
				// Stars are scaled relative to the background; e.g. a background scale of 208
				// gives a star scale of 2.
				starsTrs.localScale = new Vector3(bgScale.x / 104f, bgScale.y / 104f, 1);
				// Position and atlas are only matched when the background is a direct child of
				// this object; otherwise the stars sit at the local origin.
				if (bgTrs.parent == gameObject.transform) {
					if (BackGroundSpr != null) {
						m_Stars.m_IsSyncAtlas = true;
						starsAt = BackGroundSpr.atlas;
					}
					var bgPos = bgTrs.localPosition;
					// When sharing the background's atlas the stars keep its z; otherwise they are
					// offset by 0.01 on z.
					starsTrs.localPosition = new Vector3(bgPos.x, bgPos.y, m_Stars.m_IsSyncAtlas ? bgPos.z : bgPos.z - 0.01f);
				}
				else {
					starsTrs.localPosition = new Vector3(0, 0, -0.01f);
				}

				// 背景のSubHelperコンポーネントがなければ追加
				var subHelper = BackGroundObj.GetComponent<RarityStarsSubHelper>();
				// An existing SubHelper keeps its old target, since RarityStarsObj is only
				// assigned on a newly added one.
				if (subHelper == null) {
					subHelper = BackGroundObj.AddComponent<RarityStarsSubHelper>();
					subHelper.RarityStarsObj = starsObj;
				}
			}
			else {
				starsTrs.localScale = Vector3.one;
				starsTrs.localPosition = new Vector3(0, 0, -0.01f);
			}

			// 生成したRarityStarsBehaviourの設定
			m_Stars.SetValue(m_Value, m_EvolStep, starsAt);
			if (BackGroundObj != null) {
				var widget = BackGroundObj.GetComponent<UIWidget>();
				if (widget != null)	m_Stars.Alpha = widget.alpha;
			}

			// TweenAlphaGroupがある場合（カード詳細の限界突破アイコンについてはTweenAlphaGroupコンポーネントを直接生成で回避してるが一応組み込んでおく）
			var tweenAG = gameObject.GetComponent<TweenAlphaGroup>();
			if (tweenAG != null) {
				m_Stars.Alpha = tweenAG.alpha;
				tweenAG.RefreshWidgetList();
			}
		}
	}

}
