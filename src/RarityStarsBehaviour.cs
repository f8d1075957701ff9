/*
 * Shows a rarity value as star sprites: values below 5 light that many small stars, and values of
 * 5 or more show one big star plus extra small stars for the amount above 5. SetValue gets the
 * sprite names from ResourceManager by evolution step, may swap every child sprite's atlas, and
 * ends by stopping any running effect. StartEff copies one star's look onto the shared TweenAlpha
 * object and hides that star while the effect plays. Alpha and Atlas apply a setting to every
 * UISprite under this object, using a list built on first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スター星を表示制御するための共通コンポーネント
/// </summary>
public class RarityStarsBehaviour : MonoBehaviour
{
	/// <summary>スター系のスプライト（金星の前面スプライト）</summary>
	public List<UISprite> m_Stars;
	/// <summary>スター大（5の場合表示）</summary>
	public UISprite m_BigStar;
	/// <summary>スター初期エフェクト</summary>
	public TweenAlpha m_StarEff;
	/// <summary>Squareスプライトを利用してスターのスプライト画像を合わせるためのatlas同期フラグ</summary>
	public bool m_IsSyncAtlas;
	/// <summary>操作可能なスプライトリスト</summary>
	private List<UISprite> m_Sprites;

	/// <summary>
	/// 操作可能なスプライトリストの作成
	/// </summary>
	private void ConstructSpriteList()
	{
		m_Sprites = new List<UISprite>(GetComponentsInChildren<UISprite>(true));
	}

	/// <summary>操作可能なスプライトのアルファ値設定・取得</summary>
	public float Alpha {
		// Reads only the first child sprite and builds the list on first use, so at least one
		// UISprite must exist under this object, inactive ones included.
		get { return (m_Sprites ?? (m_Sprites = new List<UISprite>(GetComponentsInChildren<UISprite>(true))))[0].alpha; }
		set
		{
			if (m_Sprites == null) ConstructSpriteList();
			foreach (var sprite in m_Sprites) {
				sprite.alpha = value;
			}
		}
	}

	/// <summary>操作可能なスプライトのatlas設定・取得</summary>
	public UIAtlas Atlas {
		get { return (m_Sprites ?? (m_Sprites = new List<UISprite>(GetComponentsInChildren<UISprite>(true))))[0].atlas; }
		set
		{
			if (m_Sprites == null) ConstructSpriteList();
			foreach (var sprite in m_Sprites) {
				sprite.atlas = value;
			}
		}
	}

	/// <summary>
	/// 表示すべきスター数設定、限界突破以上の場合は表示状態を調整
	/// </summary>
	/// <param name="value">表示すべきスター数</param>
	/// <param name="evolStep">タイプ（0:>=1進化前、1:1進化、2:2進化）</param>
	/// <param name="atlas">スプライトにパラメータ付加する前のいづれかのatlas</param>
	public void SetValue(int value, int evolStep = 0, UIAtlas atlas = null)
	{
		var iconSprName = Singleton<ResourceManager>.Instance.GetThumbnailStarSprName(false, evolStep);
		// The Atlas getter reads only the first sprite, so the swap is skipped when that sprite
		// already uses the given atlas.
		if (m_IsSyncAtlas && atlas != null && Atlas != atlas) {
			Atlas = atlas;
		}

		if (value < 5) {
			m_BigStar.gameObject.SetActive(false);
			for (var i = 0; i < m_Stars.Count; i++) {
				m_Stars[i].spriteName = iconSprName;
				m_Stars[i].gameObject.SetActive(i < value);
			}
		}
		else {
			m_BigStar.spriteName = Singleton<ResourceManager>.Instance.GetThumbnailStarSprName(true, evolStep);
			m_BigStar.gameObject.SetActive(true);
			m_Stars[0].gameObject.SetActive(false);
			for (var i = 1; i < m_Stars.Count; i++) {
				m_Stars[i].spriteName = iconSprName;
				// Small star i shows when i < value - 4, so index 0 is never used here; e.g. value
				// 7 lights stars 1 and 2 beside the big star, and value 5 lights none.
				m_Stars[i].gameObject.SetActive(i < value - 5 + 1);
			}
		}
		StopEff();
	}

	/// <summary>
	/// スターエフェクト開始（指定idxのスターをエフェクト化して再生）
	/// </summary>
	/// <param name="idx">エフェクト対象となるスターのインデックス</param>
	public void StartEff(int idx)
	{
		if (m_StarEff == null) return;
		UISprite star = null;
		// Index mapping matches SetValue: index 4 is the big star, and index 5 or more maps to
		// m_Stars[idx - 4], e.g. idx 6 uses m_Stars[2].
		if (idx >= 5) {
			star = m_Stars[idx - 4];
		}
		else if (idx == 4) {
			star = m_BigStar;
		}
		else {
			star = m_Stars[idx];
		}
		m_StarEff.GetComponent<UISprite>().spriteName = star.spriteName;
		m_StarEff.transform.localScale = star.transform.localScale;
		m_StarEff.transform.localPosition = star.transform.localPosition;
		// The real star is hidden so only the effect copy is seen; StopEff does not show it again,
		// but the next SetValue sets every star's active state anew.
		star.gameObject.SetActive(false);
		m_StarEff.gameObject.SetActive(true);
		m_StarEff.GetComponent<UISprite>().depth = star.depth;
		m_StarEff.Play(true);
		m_StarEff.Reset();
	}

	/// <summary>スターエフェクト終了</summary>
	public void StopEff()
	{
		if (m_StarEff != null) {
			m_StarEff.enabled = false;
			m_StarEff.alpha = 0;
			m_StarEff.gameObject.SetActive(false);
		}
	}

}
