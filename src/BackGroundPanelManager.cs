using System.Linq;
using UnityEngine;

// 배경 UI 정보를 관리
public class BackGroundPanelManager : MonoBehaviour
{
	// instance declare
	private static BackGroundPanelManager s_Instance = null;
	public static BackGroundPanelManager Instance
	{
		get { return s_Instance; }
	}

	// component cached
	private Transform m_transform;

	public Transform	ParentBackGround;
	public CListTween	ListTwPosBackGround;
	public TweenScale	TwScaleBackGround;

	public TweenPosition m_BackGroundTwPos;     // BG TwPos
	public TweenScale m_BackGroundTwScale;      // BG TwScale
	public UITexture m_BGLeft;                   // 백그라운드 텍스쳐 0
	public UITexture m_BGRight;                   // 백그라운드 텍스쳐 1
	public Transform ParentWeatherEffect;       // 전투 날씨효과 부모.
	public Transform ParentWeatherEffectBG;       // 전투 날씨효과 부모(BG에 적용되는 날씨효과 부모)
	public CCameraShakeLocal m_CameraShake;				// 흔들림 컴포넌트

	// ground value
	private Vector3 m_ParentBGStartPos;
	private Vector3 m_ParentBGStartScale;

	private Vector3 m_ChildBGStartPos;
	private Vector3 m_ChildBGStartScale;

	public Vector3[] ar_GroundPos = new Vector3[3];          // 위치
	public Vector3[] ar_GroundScale = new Vector3[3];        // 스케일

	// Awake
	void Awake()
	{
		s_Instance = this;

		// The starting layout is recorded here so that Initialize can restore it between matches.
		m_ParentBGStartPos = ParentBackGround.localPosition;
		m_ParentBGStartScale = ParentBackGround.localScale;
		m_ChildBGStartPos = m_BackGroundTwPos.transform.localPosition;
		m_ChildBGStartScale = m_BackGroundTwScale.transform.localScale;

		LoadBackgroundTexture();

		// Weather and WeatherExt are both applied. Each adds at most one effect, and GRAVE goes
		// only to the BG parent.
		CreateBattleWeatherEffect(Singleton<BattleInfo>.Instance.Weather);
		CreateBattleWeatherEffectBG(Singleton<BattleInfo>.Instance.Weather);
		CreateBattleWeatherEffect(Singleton<BattleInfo>.Instance.WeatherExt);
		CreateBattleWeatherEffectBG(Singleton<BattleInfo>.Instance.WeatherExt);
	}

	public void PlayListTwPosBackGround()
	{
		ParentBackGround.gameObject.SetActive(true);

		ListTwPosBackGround.enabled = true;
		ListTwPosBackGround.ClearTweenAction();
		// At action 2 the scale tween starts. When the list tween ends, kick-off plays.
		ListTwPosBackGround.AddAction(2, EnableTweenScale);
		ListTwPosBackGround.EndListTween = EndListTweenBackGround;
	}

	// OnDestroy
	void OnDestroy()
	{
		s_Instance = null;
	}

	public void Initialize() 
	{
		ParentBackGround.localPosition = m_ParentBGStartPos;
		ParentBackGround.localScale = m_ParentBGStartScale;
		m_BackGroundTwPos.transform.localPosition = m_ChildBGStartPos;
		m_BackGroundTwScale.transform.localScale = m_ChildBGStartScale;

		ParentWeatherEffect.gameObject.SetActive(true);
		ParentWeatherEffectBG.gameObject.SetActive(true);
	}

	// Background Texture 불러오기
	public void LoadBackgroundTexture()
	{
		string strAssetName = Singleton<ResourceManager>.Instance.GetBattleBackgroundName(Singleton<BattleInfo>.Instance.Background);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_BGLeft.gameObject, strAssetName, typeof(UITexture));
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_BGRight.gameObject, strAssetName, typeof(UITexture));
	}

	// 전투 날씨효과 생성하기.
	private void CreateBattleWeatherEffect(eWEATHER eWeather)
	{
		// 날씨가 지정되지 않았다면 생성하지 않고, 조건에 맞지 않을 시 생성하지 않는다.
		if (eWeather == eWEATHER.NONE || eWeather == eWEATHER.GRAVE || eWeather == eWEATHER.MAX)
			return;

		if (!Singleton<OptionManager>.Instance.WeatherEffect)
			return;

		// The prefab path ends with the enum member's name.
		NGUITools.AddChild(ParentWeatherEffect.gameObject, Resources.Load(string.Format("Prefab/Battle_New/BattleWeatherEffect{0}", eWeather)) as GameObject);
	}

	// 전투 날씨효과 생성하기 (BG 붙는 버전)
	private void CreateBattleWeatherEffectBG(eWEATHER eWeather)
	{
		// 날씨가 그레이브가 아닌 경우엔 생성하지 않는다.
		if (eWeather != eWEATHER.GRAVE)
			return;

		// 날씨가 지정되지 않았다면 생성하지 않고, 조건에 맞지 않을 시 생성하지 않는다.
		if (eWeather == eWEATHER.NONE || eWeather == eWEATHER.MAX)
			return;

		if (!Singleton<OptionManager>.Instance.WeatherEffect)
			return;

		NGUITools.AddChild(ParentWeatherEffectBG.gameObject, Resources.Load(string.Format("Prefab/Battle_New/BattleWeatherEffect{0}", eWeather)) as GameObject);
	}

	// 줌인 그라운드 position, scale setting
	public void SetZoomInGroundPosAndScale()
	{
	}

	// line move background
	public void LineMoveBackGround()
	{
		int nPos = (int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition;
		// The background moves one slot toward the line loser: position - 1 if the user won the
		// line, + 1 otherwise. For example, position 1 with the user winning targets slot 0. The
		// result must lie within 0..2 to index the three-entry arrays.
		int nLastPos = BattlePlayManager.Instance.LineWinner == Singleton<BattleInfo>.Instance.UserPlayer ? nPos - 1 : nPos + 1;

		// tween for position setting
		m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
		// The X offset cancels the push card's X so the background follows the card's displacement
		// in the opposite direction.
		m_BackGroundTwPos.to = ar_GroundPos[nLastPos] + Vector3.right * -CardPanelManager.Instance.m_LinePushCard.transform.localPosition.x;
		m_BackGroundTwPos.Reset();
		m_BackGroundTwPos.enabled = true;

		m_BackGroundTwPos.onFinished = EndGroundMove;

		// tween for scale setting
		m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
		m_BackGroundTwScale.to = ar_GroundScale[nLastPos];
		m_BackGroundTwScale.Reset();
		m_BackGroundTwScale.enabled = true;
	}

	private void EndGroundMove(UITweener tween)
	{ 
	}

	public void EnableCameraShake()
	{
		m_CameraShake.enabled = true;
		m_CameraShake.Shake(false);
		// When the shake ends, the shaken transform is put back at its local origin.
		m_CameraShake.SetEndCameraShakeAction(SetOriginPosition);
	}
	private void SetOriginPosition()
	{
		m_CameraShake.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	private void EnableTweenScale()
	{
		TwScaleBackGround.enabled = true;
		TwScaleBackGround.Reset();
		TwScaleBackGround.Play(true);
		
		// The battle state switches to STATE_INIT as the zoom starts, not when it finishes.
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_INIT);
	}

	private void EndListTweenBackGround(CListTween listtween)
	{
		BattleSceneManager.Instance.GetComponent<BattleState_Intro>().PlayKickOff();
	}
}
