using UnityEngine;
using System;

/// <summary>
/// The draw (gacha) screen: its three tabs (rare/event, colour, friend), the page data the server
/// sends with SC_Gacha_Page (kept in statics, so it outlives the screen), the reveal of the drawn
/// cards one after another, and the failure notices.
/// </summary>
public class GachaScenePanel : MonoBehaviour
{
	public static GachaScenePanel Instance { get; private set; }

	public static DrawList DrawListInfo;
	public static int EventDrawListBoxIndex;
	public static int ColorDrawListBoxIndex;
	public static DateTime EventEndTime;
	public static DateTime ColorEndTime;
	public static uint EventTermSec;
	public static uint ColorTermSec;
	public static DateTime FreeGachaTime;
	public static DateTime FreeFriendGachaTime;
	public static float EventPercent5Star;
	public static float EventPercent4Star;
	public static float ColorPercent5Star;
	public static float ColorPercent4Star;
	public static int Mileage;

	/// <summary>
	/// Set for the third, forced free draw of the rare tab; nothing the server sends sets it.
	/// </summary>
	public static bool IsFullPatPat { get; set; }

	public static bool IsFreeGachaTime { get { return DateTime.Now >= FreeGachaTime; } }
	public static bool IsFreeFriendGachaTime { get { return DateTime.Now >= FreeFriendGachaTime; } }

	public GachaSceneTab m_RareTab;
	public GachaSceneTab m_ColorTab;
	public GachaSceneTab m_FriendTab;
	public ShowEffect m_ShowEffect;
	public MsgBoxCardList m_MsgBoxCardList;
	public MsgBoxFriendCardList m_MsgBoxFriendCardList;
	public MsgBox2BtnBehaviour m_MsgBoxYNWarnMileage;
	public UICheckbox m_WarnMileageCheckUnshow;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void Start()
	{
		// The tutorial's step (STEP_GACHA4) opens the screen without the page asked for: its reply fills the tabs.
		if (DrawListInfo == null)
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_Gacha_Page());
		else
			RefrshData();

		// A draw made by a manager's skill (GachaBySkill) is shown here once the screen is up.
		Singleton<MsgOverScenesManager>.Instance.PopAllMsg(gameObject);
	}

	void GachaBySkill(SC_Gacha msg)
	{
		OnRecvGacha(msg);
	}

	/// <summary>
	/// Gives each tab the draw box it shows: the event box, the colour box, the friend box (1).
	/// </summary>
	public void RefrshData()
	{
		m_RareTab.SetData(DrawListInfo, EventDrawListBoxIndex);
		m_ColorTab.SetData(DrawListInfo, ColorDrawListBoxIndex);
		m_FriendTab.SetData(DrawListInfo, 1);
	}

	public void OnUnload()
	{
		m_ShowEffect.ResetAni();
	}

	public void OnClickPrevSceneBtn()
	{
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.GACHA, false);
	}

	public void AppBackButtonClick()
	{
		OnClickPrevSceneBtn();
	}

	public void OnRecvGacha(SC_Gacha msg)
	{
		Mileage = msg.mile;
		ShowCard(msg, 0);
	}

	/// <summary>
	/// Reveals the drawn card at idx, then the next one; after the last the tabs are refreshed.
	/// </summary>
	private void ShowCard(SC_Gacha msg, int idx)
	{
		if (idx >= msg.count)
		{
			RefrshData();
			return;
		}

		BasicGacha info = msg.info[idx];
		InvenCard card = Singleton<Inventory>.Instance.GetCard(info.card_sid)
			?? new InvenCard(info.card_sid, info.card_id, 1, 0, 0, info.iPOWplusCnt, info.iTECplusCnt, info.iPHYplusCnt, info.iSPDplusCnt);
		card.IsNew = info.isnewcard != 0;
		m_ShowEffect.StartCardAni(card, () => StartCoroutine(ShowNextCard(msg, idx + 1)));
	}

	/// <summary>
	/// The effect resets itself after it calls back, so the next card starts a frame later.
	/// </summary>
	private System.Collections.IEnumerator ShowNextCard(SC_Gacha msg, int idx)
	{
		yield return null;
		ShowCard(msg, idx);
	}

	/// <summary>
	/// 2: not enough gems (the shop is offered); anything else is shown as an error.
	/// </summary>
	public void OnRecvGachaFail(int result)
	{
		if (result == 2)
		{
			MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash(null, "ui_cashshop_chrono_shortage");
		}
		else
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "error_0001");
		}
	}
}
