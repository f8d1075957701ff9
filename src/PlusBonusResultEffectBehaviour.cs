using System.Text;
using UnityEngine;

/// <summary>
/// +보너스 시도 결과 연출 관련.
/// </summary>
public class PlusBonusResultEffectBehaviour : MonoBehaviour
{
	/// <summary>
	/// BG tween.
	/// </summary>
	public UITweener m_BgTw;

	/// <summary>
	/// 성공일 때 사용하는 obj.
	/// </summary>
	public GameObject m_SuccessObj;

	/// <summary>
	/// 실패일 때 사용하는 obj.
	/// </summary>
	public GameObject m_FailObj;

	/// <summary>
	/// value label.
	/// </summary>
	public UILabel m_ValueLabel;

	/// <summary> 초기화 여부. </summary>
	private bool m_IsInit = false;

	/// <summary> 열 때 사용한 obj. </summary>
	private GameObject m_MainObj;

	/// <summary> 닫을 때 실행할 함수. </summary>
	private System.Action m_OnCloseFunc;

	/// <summary>
	/// 초기화.
	/// </summary>
	private void Init()
	{
		// Open calls Init on every show, so this guard keeps the tween callbacks from being wired
		// more than once.
		if (m_IsInit)
		{
			return;
		}

		// 배경 트윈 끝나면 메인 obj를 보여준다.
		m_BgTw.onFinished = delegate(UITweener tween)
		{
			StartMainObjFadeIn();
		};

		// 성공, 실패 obj 페이드인 트윈 끝나면 value label을 보여준다.
		m_SuccessObj.GetComponent<TweenAlphaGroup>().onFinished = delegate(UITweener tween)
		{
			StartValueLabelFlicker();
		};
		m_FailObj.GetComponent<TweenAlphaGroup>().onFinished = delegate(UITweener tween)
		{
			StartValueLabelFlicker();
		};

		// value label은 처음에 안보이는 상태로 초기화.
		m_ValueLabel.text = string.Empty;
		m_ValueLabel.alpha = 0;
		m_ValueLabel.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tween)
		{
			// This chain ends the effect: the label flicker finishing calls Close, and the
			// whole-object tween then deactivates the object.
			Close();
		};

		// 전체 트윈 끝나면 obj 비활성화.
		gameObject.GetComponent<UITweener>().onFinished = delegate(UITweener tween)
		{
			gameObject.SetActive(false);
		};

		m_IsInit = true;
	}

	/// <summary>
	/// 열기.
	/// </summary>
	public void Open(EnchantTap.PlusBonusResultInfo info, System.Action onCloseFunc=null)
	{
		// An untried result shows nothing, and the close callback is neither stored nor called.
		if (!info.IsTried)
		{
			return;
		}

		Init();

		m_OnCloseFunc = onCloseFunc;

		// 우선 전체 obj를 활성화한다.
		//  - 트윈 사용
		gameObject.SetActive(true);

		// 성공, 실패 obj 둘다 비활성화.
		gameObject.GetComponent<UITweener>().Reset();
		// Both result objects are hidden before one is chosen, so the object from a previous open
		// can't stay visible.
		bool isSuccess = info.IsTrySuccess;
		m_SuccessObj.SetActive(false);
		m_FailObj.SetActive(false);
		// 쓸 obj 결정.
		m_MainObj = isSuccess ? m_SuccessObj : m_FailObj;

		// value label 세팅.
		SetValueLabel(info);
		// value label은 처음에 보이지 않게 한다.
		// 보이면 원하지 않는 style이 보일 수 있음.
		m_ValueLabel.gameObject.SetActive(false);

		// 배경 트윈 켜기.
		//  -> 트윈 끝나면 메인 obj 페이드인 시작.
		//    -> 메인 페이드인 트윈이 끝나면 value label이 보이도록 함.
		m_BgTw.Play(true);
		// Play comes before Reset so the background tween runs forward from its start on every
		// open.
		m_BgTw.Reset();
	}

	/// <summary>
	/// 메인 obj페이드인 트윈 시작.
	/// </summary>
	private void StartMainObjFadeIn()
	{
		m_MainObj.SetActive(true);

		// 애니메이션 시작.
		UITweener[] tweens = m_MainObj.GetComponentsInChildren<UITweener>();
		foreach (UITweener tw in tweens)
		{
			tw.Play(true);
			tw.Reset();
		}
	}

	/// <summary>
	/// value label 반짝이 시작.
	/// </summary>
	private void StartValueLabelFlicker()
	{
		// obj 활성화 후 트윈 시작.
		m_ValueLabel.gameObject.SetActive(true);

		TweenAlpha alphaTw = m_ValueLabel.GetComponent<TweenAlpha>();
		alphaTw.Play(true);
		alphaTw.Reset();
	}

	/// <summary>
	/// value label 세팅.
	/// </summary>
	private void SetValueLabel(EnchantTap.PlusBonusResultInfo info)
	{
		// On failure the label stays empty but still flickers, because the flicker is what
		// triggers Close.
		if (!info.IsTrySuccess)
		{
			m_ValueLabel.text = string.Empty;
			return;
		}

		// 어떤 스탯이 몇이 되었는지 보여주는 형태로 만든다.
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		BuildValueText(sb, "ui_ch_array_pow", info.POWPlusCnt);
		BuildValueText(sb, "ui_ch_array_tec", info.TECPlusCnt);
		BuildValueText(sb, "ui_ch_array_phy", info.PHYPlusCnt);
		BuildValueText(sb, "ui_ch_array_spd", info.SPDPlusCnt);

		m_ValueLabel.text = sb.ToString();
	}

	/// <summary>
	/// value text 빌드.
	/// </summary>
	private void BuildValueText(System.Text.StringBuilder sb, string titleTxtID, int val)
	{
		// Zero or negative counts are left out. With POW 2 and SPD 1 the text is "<pow text> +2
		// <spd text> +1". If every count is zero the label is empty.
		if (val <= 0)
		{
			return;
		}

		// A space goes only between entries, never before the first.
		if (sb.Length > 0)
		{
			sb.Append(' ');
		}
		sb.AppendFormat("{0} +{1}", SingletonBehaviour<DBManager>.Instance.GetText(titleTxtID), val);
	}

	/// <summary>
	/// 닫기.
	/// </summary>
	public void Close()
	{
		// 애니 시작하고...
		UITweener tw = gameObject.GetComponent<UITweener>();
		tw.Play(true);
		tw.Reset();

		// 닫는 함수 실행.
		if (m_OnCloseFunc != null)
		{
			m_OnCloseFunc();
		}
	}
}
