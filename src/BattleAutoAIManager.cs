/*
 * Keeps the battle's auto-play flags and the Enable/Disable look of the auto button in step with a
 * flag saved in PlayerPrefs for each chapter type. Start sets the first state: league PVP always
 * starts with auto on, and other chapters read the saved flag when their type allows auto, then
 * write the result straight back. A click either starts auto at once, or flips only the reserved
 * choice, which SetEnableAutoAI later copies into the active flag. Other components reach the live
 * object through the static Instance.
 */
using UnityEngine;

public class BattleAutoAIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
	/// is destroyed.
	/// </summary>
	public static BattleAutoAIManager Instance;

	public UIButtonMessage m_BtnAutoAI;

	/// <summary>
	/// Choice shown on the button; a click during play changes only this until SetEnableAutoAI
	/// applies it.
	/// </summary>
	public bool m_ReserveAuto { get; set; }
	public bool m_EnableAuto { get; set; }
	public bool AutoAIPlaying { get; set; }

	/// <summary>
	/// Filled with the chapter type's enum name, so each chapter type has its own saved key, e.g.
	/// AutoAI_FREE.
	/// </summary>
	public const string c_strSaveAutoAI = "AutoAI_{0}";

	private void Awake()
	{
		Instance = this;
	}

	//소멸되었을때
	void OnDestroy()
	{
		Instance = null;
	}

	void Start()
	{
		// League PVP ignores the saved preference: auto is forced on, and the preference is
		// neither read nor written.
		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
			m_EnableAuto = true;
			AutoAIPlaying = false;
			m_ReserveAuto = true;

			m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(true);
			m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(false);
		}
		else
		{
			// The saved flag is read only when the chapter type allows auto, so a type that is not
			// allowed ends up false.
			m_EnableAuto = IsValidAutoAI(Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.m_eChapterType);
			if(m_EnableAuto)
			{
				m_EnableAuto = IsAutoAI();
			}

			m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_EnableAuto);
			m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_EnableAuto);

			// Saves straight away, so a chapter type that is not allowed has its key overwritten
			// with 0.
			SaveAutoAI();
			m_ReserveAuto = m_EnableAuto;
		}
	}

	/// <summary>
	/// Returns true for COLOSSEUM, FREE, SPECIAL, LEAGUE, ARENA, COLOSSEUMEXT and CLUB, and false
	/// for any other type.
	/// </summary>
	bool IsValidAutoAI(Match MatchData, eCHAPTER ChapterType)
	{
		if(ChapterType == eCHAPTER.COLOSSEUM)	// 콜로세움
		{
			return true;
		}
		else if(ChapterType == eCHAPTER.FREE)	// 자유출격
		{
			return true;
		}
		else if(ChapterType == eCHAPTER.SPECIAL)	// 특별출격
		{
			return true;
		}
		else if(ChapterType == eCHAPTER.LEAGUE)	// 리그전
		{
			return true;
		}
		else if(ChapterType == eCHAPTER.ARENA)	// 결투
		{
			return true;
		}
		else if (ChapterType == eCHAPTER.COLOSSEUMEXT)	// 콜로세움EXT
		{
			return true;
		}
		else if(ChapterType == eCHAPTER.CLUB)
		{
			return true;
		}

		return false;
	}

	void AutoAIBtnClick()
	{
		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
			return;
		}

		// For a chapter type that does not allow auto, shows a warning with its close button
		// hidden and leaves every flag unchanged.
		if(IsValidAutoAI(Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.m_eChapterType) == false)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(null, "auto_warning_title", "auto_warning", null, null, false);
			if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
			{
				PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
			}
			
			return;
		}
		else if(m_EnableAuto == false
			&& AutoAIPlaying == false 
			&& CommandPanelManager.Instance.IsEnableCommand() == true)
		{
			// Reached only when auto is off, not already playing and the command panel accepts
			// input; all three flags become true together.
			Debug.Log("AutoAIBtnClick");
			AutoAIPlaying = true;
			m_EnableAuto = true;
			m_ReserveAuto = true;

			// 전투 대기시 AI콜
			if (BattleSceneManager.Instance.GetComponent<BattleState_Intro>() != null)
			{
				// While the intro state is present, passing the kick-off starts the AI; otherwise
				// the action card starts it directly.
				CommandPanelManager.Instance.KickOffPassCommandClick();
			}
			else
			{
				CardPanelManager.Instance.m_BattleActionCard.StartBattleAI();
			}

			CommandPanelManager.Instance.HideCommand();
			CommandPanelManager.Instance.CommandClick = true;

			m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_ReserveAuto);
			m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_ReserveAuto);

			BattlePanelManager.Instance.SetActiveGuardReserveInfo(false, false);
		}
		else
		{
			// Any other click, including one while auto is running, flips only the reserved
			// choice; m_EnableAuto waits for SetEnableAutoAI.
			m_ReserveAuto = !m_ReserveAuto;

			m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_ReserveAuto);
			m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_ReserveAuto);

			BattlePanelManager.Instance.SetActiveGuardReserveInfo(m_ReserveAuto, false);
		}
	}

	public void SetEnableAutoAI()
	{
		m_EnableAuto = m_ReserveAuto;
	}

	public bool IsAutoAI()
	{
		// Only a stored 1 counts as on; a key never saved reads as PlayerPrefs' default 0, so auto
		// starts off.
		return PlayerPrefs.GetInt(string.Format(c_strSaveAutoAI, Singleton<BattleInfo>.Instance.m_eChapterType.ToString())) == 1;
	}

	public void SaveAutoAI()
	{
		// Saves the active flag, not the reserved choice.
		int value = (m_EnableAuto == true) ? 1 : 0;
		PlayerPrefs.SetInt(string.Format(c_strSaveAutoAI, Singleton<BattleInfo>.Instance.m_eChapterType.ToString()), value);
	}
}
