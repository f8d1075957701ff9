/*
 * Runs the club scout shop panel with a normal and a master tab. Enabling the panel opens the
 * current tab. Open first makes sure the tab's radio button is checked and started, then registers
 * for scout info and buy replies and requests the item list for the player's club. The info reply
 * stores the season id and end time and fills a pool of ten pre-made list items, a successful buy
 * reply refills them, and FixedUpdate keeps the remaining-time slider current. Closing deregisters
 * both replies and closes the come-out animations; when the first one ends, the parent
 * ClubMatchContents is opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubScoutPanel : MonoBehaviour
{
	/// <summary>
	/// Eight weeks in seconds: 56 × 86400 = 4,838,400, used as the full span of the season time
	/// slider.
	/// </summary>
	public const uint SeasonTermSec = (uint)(8*7) * (24*60*60);
	/// <summary>
	/// One week in seconds: 7 × 86400 = 604,800.
	/// </summary>
	public const uint SeasonTermSecForPre = (uint)(7) * (24*60*60);

	/// <summary>
	/// The first entry's close end calls OnClose, and its IsOpen is cleared on a tab change so
	/// SetListItems opens it again.
	/// </summary>
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;

	public enum eClubScoutType
	{
		NONE = 0,
		NORMAL = 1,
		MASTER
	};

	public UICheckbox m_ClubNormalScoutRadioBtn;
	public UICheckbox m_ClubMasterScoutRadioBtn;
	public GameObject m_ClubNormalCntsObj;
	public GameObject m_ClubMasterCntsObj;
	public GameObject m_SeasonOffObj;

	public UIDraggablePanel m_DragPanel;
	public UISlider m_MasterSliderTime;
	public UILabel m_MasterSliderTimeLabel;
	public UITable m_Grid;
	public GameObject m_ListItemPrefab;

	public GameObject m_ScreenCover;

	ClubScoutPanel.eClubScoutType m_CurType;
	bool m_IsInit = false;
	bool m_IsOpen = false;
	/// <summary>
	/// Fixed pool of ten items built in Awake; SetListItems indexes it by slot position, so a scout
	/// table needs at most ten types.
	/// </summary>
	MenuFriendListItem[] m_PlayerListItems;

	int m_SeasonID;
	/// <summary>
	/// Null until the first info reply, and while null the time slider is hidden.
	/// </summary>
	DateTime? m_EndTime;
	uint SeasonTermSecForClub = (uint)(8*7) * (24*60*60);

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);

		// isInit true bypasses the already-open check, so re-enabling the panel always requests
		// fresh data.
		Open(true, m_CurType, true);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Awake()
	{
		m_ComeOutObjList[0].OnEndCloseFunc = OnClose;

		m_ClubNormalScoutRadioBtn.onStateChange = OnStateChangeClubNormal;
		m_ClubMasterScoutRadioBtn.onStateChange = OnStateChangeClubMaster;

		if (m_PlayerListItems == null)
		{
			// Items are created, laid out by the table, then hidden, so their positions exist
			// before any data arrives.
			m_PlayerListItems = new MenuFriendListItem[10];
			for (int i = 0; i < m_PlayerListItems.Length; ++i)
			{
				m_PlayerListItems[i] = this.CreateNewItem(i).GetComponent<MenuFriendListItem>();
			}

			m_Grid.Reposition();

			for (int i = 0; i < m_PlayerListItems.Length; ++i)
			{
				m_PlayerListItems[i].gameObject.SetActive(false);
			}
		}
	}

	void OnStateChangeClubNormal(bool state)
	{
		if (state)
		{
			if (MenuMain.instance != null)
			{
				// The screen cover blocks input until SetListItems or a failed info reply removes
				// it.
				MenuMain.instance.SetScreenCover(true);
			}
			m_ComeOutObjList[0].IsOpen = false;
			Open(true, ClubScoutPanel.eClubScoutType.NORMAL, false);
		}
	}

	void OnStateChangeClubMaster(bool state)
	{
		if (state)
		{
			if (MenuMain.instance != null)
			{
				MenuMain.instance.SetScreenCover(true);
			}
			m_ComeOutObjList[0].IsOpen = false;
			Open(true, ClubScoutPanel.eClubScoutType.MASTER, false);
		}
	}

	public void Open(bool flag, ClubScoutPanel.eClubScoutType marketType = ClubScoutPanel.eClubScoutType.NORMAL, bool isInit = true)
	{
		// Skips a repeated call with the same state and tab unless isInit forces it, e.g. a radio
		// button reporting the tab that is already shown.
		if (!isInit && m_IsOpen == flag && m_CurType == marketType)
		{
			return;
		}

		m_IsOpen = flag;

		if (flag)
		{
			m_CurType = marketType;

			if (m_PlayerListItems != null)
			{
				foreach (var itemList in m_PlayerListItems)
				{
					itemList.gameObject.SetActive(false);
				}
			}

			if (m_CurType == ClubScoutPanel.eClubScoutType.NORMAL)
			{
				// When the tab's button is not checked or not started, it is checked and this call
				// returns. m_IsOpen is reset to false so a later Open for this tab, such as the
				// one from the button's state handler, is not skipped.
				if (!m_ClubNormalScoutRadioBtn.isChecked || !m_ClubNormalScoutRadioBtn.isStarted)
				{
					m_ClubNormalScoutRadioBtn.isChecked = true;
					m_IsOpen = false;
					this.gameObject.SetActive(true);
					return;
				}
			}
			else
			{
				if (!m_ClubMasterScoutRadioBtn.isChecked || !m_ClubMasterScoutRadioBtn.isStarted)
				{
					m_ClubMasterScoutRadioBtn.isChecked = true;
					m_IsOpen = false;
					this.gameObject.SetActive(true);
					return;
				}
			}
			
			// Registered before the request so the reply reaches OnRecv_SC_ClubScout_Info; both
			// stay registered until Open(false).
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_SCOUT_BUY, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_SCOUT_INFO, this);

			m_ClubNormalCntsObj.SetActive(marketType != ClubScoutPanel.eClubScoutType.MASTER);
			m_ClubMasterCntsObj.SetActive(marketType == ClubScoutPanel.eClubScoutType.MASTER);

			m_SeasonOffObj.SetActive(false);
			
			CS_ClubScout_Info info = new CS_ClubScout_Info();
			info.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
			info.master = marketType == ClubScoutPanel.eClubScoutType.MASTER;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(info, false);
		}
		else
		{
			SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_SCOUT_BUY, this);
			SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_SCOUT_INFO, this);
			
			foreach (var obj in m_ComeOutObjList)
			{
				obj.setClose();
			}
			if (MenuMain.instance != null)
			{
				MenuMain.instance.SetScreenCover(false);
			}
		}
	}

	private void OnRecv_SC_ClubScout_Info(SC_ClubScout_Info msg)
	{
		// An id of 0 ends the flow with a notice box, and closing that box closes the panel.
		if (msg.id == 0)
		{
			if (MenuMain.instance != null)
			{
				MenuMain.instance.SetScreenCover(false);
			}
			MsgBoxManager.Instance.MsgBoxNotice.Open(() =>
			{
				AppBackButtonClick();
			},
			string.Empty, string.Empty, null, null, false);
			return;
		}

		Singleton<ClubManager>.Instance.SeasonId = msg.id;
		// Converts the remaining seconds to a local end time, e.g. 3600 gives one hour from now.
		m_EndTime = DateTime.Now.AddSeconds(msg.remain_second);

		UpdateEndTime();

		this.gameObject.SetActive(true);
		SetListItems(msg.master, msg.point, msg.id, msg.item_remain);
	}
	
	private void SetListItems(bool master, int point, int id, int[] item_remain)
	{
		Transform pointCnt = master ? m_ClubMasterCntsObj.transform.Find("ClubMasterPointCnt") : m_ClubNormalCntsObj.transform.Find("ClubNormalPointCnt");
		pointCnt.Find("Label").GetComponent<UILabel>().text = UIUtil.ConvertToNumStrWithComma(point);

		// Once an end marker type is met, that slot and every later slot are hidden.
		bool skipByEnd = false;

		ClubWarScout clubData = SingletonBehaviour<DBManager>.Instance.GetClubWarScout(id);
		// Prices, types, values and item_remain are read at the same index, so each must be at
		// least as long as types.
		int[] prices = clubData.GetPrices(master);
		string[] types = clubData.GetTypes(master);
		int[] values = clubData.GetValues(master);

		for (int i = 0; i < types.Length; i++)
		{
			string type = types[i];
			if (IsEndScoutType(type) || skipByEnd)
			{
				this.m_PlayerListItems[i].gameObject.SetActive(false);
				skipByEnd = true;
			}
			else
			{
				this.m_PlayerListItems[i].gameObject.SetActive(true);
				eTransferMarketSlotState state = eTransferMarketSlotState.AVAILABLE_CLUB;
				// A slot with a positive remaining count shows as available, otherwise as empty.
				if (item_remain[i] > 0)
				{
					state = eTransferMarketSlotState.AVAILABLE_CLUB;
				}
				else
				{
					state = eTransferMarketSlotState.EMPTY_CLUB;
				}
				m_PlayerListItems[i].InitTransferMarketSlot(i, state, new ClubScoutItemInfo(master, type, item_remain[i], prices[i], values[i]));
			}
		}

		m_Grid.Reposition();

		foreach (var item in m_ComeOutObjList)
		{
			// Only animations not already open are opened, so a refresh after a buy does not
			// replay them.
			if (!item.IsOpen)
			{
				item.setOpen();
			}
		}

		m_DragPanel.ResetPosition();

		if (MenuMain.instance != null)
		{
			MenuMain.instance.SetScreenCover(false);
		}

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	private void OnRecv_SC_ClubScout_Buy(SC_ClubScout_Buy msg)
	{
		// Buy replies are ignored while MenuMain.instance is null.
		if (MenuMain.instance != null)
		{
			if (msg.result == 0)
			{
				if (MsgBoxManager.Instance != null)
				{
					// buy_type 0 uses the club war completion text, and any other value uses the
					// event scout text.
					if (msg.buy_type == 0)
					{
						MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_scout_buy_complete_title", "ui_clubwar_scout_buy_complete_content", null, null, false);
					}
					else
					{
						MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_scout_buy_complete_title", "ui_event_scout_buy_popup_complete_content", null, null, false);
					}
				}

				// The club item list is requested again, then the slots are redrawn from the
				// counts in the reply.
				SingletonBehaviour<NetworkManager>.Instance.ReqClubItemList(msg.master);

				SetListItems(msg.master, msg.point, msg.id, msg.item_remain);
			}
			else
			{
				string titleTxt = null;
				string contentTxt = null;

				// Results 4, 3 and 1 get their own messages for points, inventory and season; any
				// other nonzero result gets a generic failure text.
				if (msg.result == 4) // 포인트 부족
				{
					titleTxt = "ui_clubwar_scout_buy_fail_title";
					contentTxt = "ui_clubwar_scout_buy_fail_point";
				}
				else if (msg.result == 3) // 인벤 부족
				{
					titleTxt = "ui_clubwar_scout_buy_fail_title";
					contentTxt = "ui_clubwar_scout_buy_inven";
				}
				else if (msg.result == 1) // 시즌 검사 오류
				{
					titleTxt = "ui_clubwar_scout_buy_fail_title";
					contentTxt = "ui_clubwar_scout_buy_fail_season";
				}
				else
				{
					titleTxt = "ui_clubwar_scout_buy_fail_title";
					contentTxt = "ui_event_scout_buy_fail";
				}

				if (MsgBoxManager.Instance != null)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, titleTxt, contentTxt, null, null, false);
				}
			}
		}
	}

	protected GameObject CreateNewItem(int index)
	{
		GameObject newItem = Instantiate(m_ListItemPrefab) as GameObject;

		newItem.transform.parent = m_Grid.transform;
		newItem.transform.localPosition = Vector3.zero;
		newItem.transform.localScale = Vector3.one;
		newItem.name = string.Format("TransferListItem{0:d2}", index);

		return newItem;
	}

	static bool IsEndScoutType(string s)
	{
		// A type of "0" marks the end of the slot list.
		return s.Equals("0");
	}
	
	private void UpdateEndTime()
	{
		if (m_EndTime != null)
		{
			m_MasterSliderTime.gameObject.SetActive(true);
			// The slider shows the remaining time against the eight-week season span.
			UIUtil.SetRemainTime(m_MasterSliderTime, (DateTime)m_EndTime, SeasonTermSec, false);
			m_MasterSliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset((DateTime)m_EndTime);
		}
		else
		{
			m_MasterSliderTime.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs every physics step so the countdown stays current while the panel is active.
	/// </summary>
	private void FixedUpdate()
	{
		UpdateEndTime();
	}
			
	void OnClose()
	{
		// Requires the panel's parent to carry a ClubMatchContents.
		this.transform.parent.GetComponent<ClubMatchContents>().Open();
	}

	public void AppBackButtonClick()
	{
		Open(false);
	}
}
