/*
 * Runs the scout screen with three tabs that share one row of slot items: the normal transfer
 * market, an event scout list and an event mileage list. Open sends the tab's request and
 * registers this panel for the reply. Each OnRecv handler stores end times, fills
 * m_PlayerListItems for the current tab only, plays the come-out animations and lifts the screen
 * cover that the radio callbacks raised. A first open runs with m_CurType NONE and uses
 * m_InitWaited to fetch the other data first, then selects the target tab. FixedUpdate redraws the
 * season countdowns from the stored end times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransferMarketPanel : MonoBehaviour
{
	/// <summary>
	/// Price step for each locked slot beyond the default ones. In the LOCK branch of
	/// OnRecv_SC_TransferUpdate it gives 40 for index 3 and 80 for index 4.
	/// </summary>
	public const int CryCostPerSlot = 40;
	public const int DefaultSlotCnt = 3;

	/// <summary>
	/// 7 * 24 * 60 * 60 = 604800 seconds, one week. It is the full length of the normal-market
	/// countdown slider.
	/// </summary>
	public const uint SeasonTermSec = 7 * 24 * 60 * 60;
	public const uint SeasonTermSecForManager = 2 * 7 * 24 * 60 * 60;

	/// <summary>
	/// One-week defaults that OnRecv_SC_EventScoutInfo and OnRecv_SC_EventScout2Info replace with
	/// the server's total_second.
	/// </summary>
	uint SeasonTermSecForEvent = 7 * 24 * 60 * 60;
	uint EventMileageSeasonTermSec = 7 * 24 * 60 * 60;

	public enum eTransferMarketType
	{
		NONE,
		NORMAL,
		EVENT,
		EVENTMILEAGE
	}

	public List<SimpleComeOutBehaviour>			m_ComeOutObjList;

	public UICheckbox							m_NormalScoutRadioBtn;
	public UICheckbox							m_EventScoutRadioBtn;
	public UICheckbox							m_Event2ScoutRadioBtn;

	public GameObject							m_NormalCntsObj;
	public GameObject							m_EventCntsObj;
	public GameObject							m_Event2CntsObj;

	public UISprite								m_BossPointIcon;
	public UISprite								m_EventMileageIcon;

	public GameObject							m_SeasonOffObj;
	public GameObject							m_SeasonOff2Obj;

	public UIDraggablePanel						m_DragPanel;

	public UISlider								m_NormalSliderTime;
	public UILabel								m_NormalSliderTimeLabel;

	public UISlider								m_EventSliderTime;
	public UILabel								m_EventSliderTimeLabel;

	public UISlider								m_Event2SliderTime;
	public UILabel								m_Event2SliderTimeLabel;

	public TransferMarketRefresh				m_TransferMarketRefresh;
	public MsgBoxScoutInfo						m_MsgBoxScoutInfo;
	public StoneCollectionPopupBehaviour		m_StonePopup;

	public GameObject							m_ScreenCover;

	/// <summary>
	/// Tab whose replies may fill the slots. It is NONE during a first open, when replies only
	/// update state and feed OpenWaitedTarget.
	/// </summary>
	eTransferMarketType							m_CurType = eTransferMarketType.NONE;
	bool										m_IsInit = false;
	bool										m_IsOpen = false;
	/// <summary>
	/// Types queued by a first open. Each handler removes its own type, and the single entry left
	/// names the tab to select.
	/// </summary>
	List<eTransferMarketType>					m_InitWaited = new List<eTransferMarketType>();

	/// <summary>
	/// One slot row reused by all three tabs. Open hides every item and the handlers show only the
	/// indices they fill, so a reply list may not be longer than this array.
	/// </summary>
	public MenuFriendListItem[]					m_PlayerListItems;

	int											m_SeasonID;
	/// <summary>
	/// Local end times computed as DateTime.Now plus the server's remaining seconds. They stay null
	/// until the matching reply arrives.
	/// </summary>
	DateTime?									m_EndTime = null;
	DateTime?									m_EndTimeForManager = null;
	DateTime?									m_EndTimeForEvent = null;
	DateTime?									m_EndTimeForEvent2 = null;

	private void OnEnable()
	{
		// Registers for the device back button while the panel is active, so AppBackButtonClick
		// can be called.
		AppBackButtonManager.Instance.AddObject(this);
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// Wires the close callback and the radio callbacks once. Open calls this on every entry, which
	/// is why it is guarded by m_IsInit.
	/// </summary>
	private void Init()
	{
		if (!m_IsInit)
		{
			// Runs when the first come-out object finishes closing and unloads the transfer-market
			// sub-scene.
			m_ComeOutObjList[0].OnEndCloseFunc = () =>
			{
				SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.TRANSFER_MARKET, false);
			};

			m_NormalScoutRadioBtn.onStateChange = OnStateChangeNormal;
			m_EventScoutRadioBtn.onStateChange = OnStateChangeEvent;
			m_Event2ScoutRadioBtn.onStateChange = OnStateChangeEvent2;

			m_IsInit = true;
		}
	}

	void OnStateChangeNormal(bool state)
	{
		// Only the newly checked radio acts; the callback for the unchecked one gets false and
		// does nothing.
		if (state)
		{
			// The cover stays up until the reply handler for this tab clears it.
			if (MenuMain.instance != null)
				MenuMain.instance.SetScreenCover(true);

			// Marks the first come-out object as closed, so the reply handler's setOpen loop plays
			// it again for the new tab.
			m_ComeOutObjList[0].IsOpen = false;

			Open(true, eTransferMarketType.NORMAL, false);

			//Try Tutorial Close
			if (!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
			{
				if (SingletonBehaviour<TutorialManager>.Instance.GetComponent<TutorialTriggerSCOUT>())
				{
					SingletonBehaviour<TutorialManager>.Instance.GetComponent<TutorialTriggerSCOUT>().ExceptionGPBtnClick();
				}
			}
		}
	}

	void OnStateChangeEvent(bool state)
	{
		if (state)
		{
			if (MenuMain.instance != null)
				MenuMain.instance.SetScreenCover(true);

			m_ComeOutObjList[0].IsOpen = false;

			Open(true, eTransferMarketType.EVENT, false);
		}
	}

	void OnStateChangeEvent2(bool state)
	{
		if (state)
		{
			if (MenuMain.instance != null)
				MenuMain.instance.SetScreenCover(true);

			m_ComeOutObjList[0].IsOpen = false;

			Open(true, eTransferMarketType.EVENTMILEAGE, false);
		}
	}

	/// <summary>
	/// When isInit is true this is a first open: slots are cleared, m_CurType becomes NONE and
	/// requests only gather state, and OpenWaitedTarget picks the tab later. When isInit is false
	/// the panel switches straight to marketType.
	/// </summary>
	public void Open(bool flag, eTransferMarketType marketType = eTransferMarketType.NORMAL, bool isInit = true)
	{
		Init();

		// Skips a repeated switch to the tab already open; a first open always proceeds.
		if (!isInit && m_IsOpen == flag && m_CurType == marketType)
			return;

		m_IsOpen = flag;

		if (flag)
		{
			m_CurType = isInit ? eTransferMarketType.NONE : marketType;

			foreach (var item in m_PlayerListItems)
				item.gameObject.SetActive(false);

			if (isInit)
			{
				// NORMAL and EVENT are queued on every first open, and the request sent is for the
				// type that is not the target, so its reply leaves the target as the single entry.
				// Example: target EVENT sends CS_TransferMarket, whose reply removes NORMAL and
				// leaves EVENT.
				m_InitWaited.Add(eTransferMarketType.NORMAL);
				m_InitWaited.Add(eTransferMarketType.EVENT);

				if (marketType == eTransferMarketType.NORMAL)
				{
					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);

					CS_EventScoutInfo cs = new CS_EventScoutInfo();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
				else if (marketType == eTransferMarketType.EVENT)
				{
					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);

					CS_TransferMarket cs = new CS_TransferMarket();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
				else if (marketType == eTransferMarketType.EVENTMILEAGE)
				{
					// The mileage target needs both other replies. Only after both have removed
					// NORMAL and EVENT is EVENTMILEAGE the single entry left.
					m_InitWaited.Add(eTransferMarketType.EVENTMILEAGE);

					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);
					CS_EventScoutInfo cs_event = new CS_EventScoutInfo();
					NetworkManager.Instance.ReqSendMsg(cs_event);

					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
					CS_TransferMarket cs = new CS_TransferMarket();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
			}
			else
			{
				if (marketType == eTransferMarketType.NORMAL)
				{
					// Each tab registers only for its own reply type. Receivers registered earlier
					// stay registered until Open(false).
					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);

					// Shows the normal counters and the refresh bar and hides both season-off
					// notices; the reply handler fills the slots afterwards.
					m_NormalCntsObj.SetActive(true);
					m_EventCntsObj.SetActive(false);
					m_Event2CntsObj.SetActive(false);
					m_TransferMarketRefresh.gameObject.SetActive(true);
					m_SeasonOffObj.SetActive(false);
					m_SeasonOff2Obj.SetActive(false);

					CS_TransferMarket cs = new CS_TransferMarket();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
				else if (marketType == eTransferMarketType.EVENT)
				{
					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);

					m_NormalCntsObj.SetActive(false);
					m_EventCntsObj.SetActive(true);
					m_Event2CntsObj.SetActive(false);
					m_TransferMarketRefresh.gameObject.SetActive(false);
					// m_SeasonOffObj is left for OnRecv_SC_EventScoutInfo to set from isOpen.
					m_SeasonOff2Obj.SetActive(false);

					CS_EventScoutInfo cs = new CS_EventScoutInfo();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
				else if (marketType == eTransferMarketType.EVENTMILEAGE)
				{
					NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT2_INFO, this);

					m_NormalCntsObj.SetActive(false);
					m_EventCntsObj.SetActive(false);
					m_Event2CntsObj.SetActive(true);
					m_TransferMarketRefresh.gameObject.SetActive(false);
					m_SeasonOffObj.SetActive(false);

					CS_EventScout2Info cs = new CS_EventScout2Info();
					NetworkManager.Instance.ReqSendMsg(cs);
				}
			}
		}
		else
		{
			// Closing drops all three reply registrations, so late replies no longer reach this
			// panel, and then closes every come-out object.
			NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
			NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);
			NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT2_INFO, this);

			foreach (SimpleComeOutBehaviour comeOutBehaviour in m_ComeOutObjList)
				comeOutBehaviour.setClose();

			if (MenuMain.instance != null)
				MenuMain.instance.SetScreenCover(false);
		}
	}

	void OpenWaitedTarget()
	{
		// Acts only when exactly one type is left; with two or more, another reply is still
		// pending.
		if (m_InitWaited.Count != 1)
			return;

		eTransferMarketType waited = m_InitWaited[0];
		m_InitWaited.Clear();

		if (waited == eTransferMarketType.EVENT)
		{
			// If the radio is already checked and started, the tab is opened directly. Otherwise
			// checking the radio hands the opening to the onStateChange callback set in Init.
			if (m_EventScoutRadioBtn.isChecked && m_EventScoutRadioBtn.isStarted)
			{
				Open(true, eTransferMarketType.EVENT, false);
			}
			else
			{
				m_EventScoutRadioBtn.isChecked = true;
				gameObject.SetActive(true);
			}
		}
		else if (waited == eTransferMarketType.EVENTMILEAGE)
		{
			if (m_Event2ScoutRadioBtn.isChecked && m_Event2ScoutRadioBtn.isStarted)
			{
				Open(true, eTransferMarketType.EVENTMILEAGE, false);
			}
			else
			{
				m_Event2ScoutRadioBtn.isChecked = true;
				gameObject.SetActive(true);
			}
		}
		else if (waited == eTransferMarketType.NORMAL)
		{
			if (m_NormalScoutRadioBtn.isChecked && m_NormalScoutRadioBtn.isStarted)
			{
				Open(true, eTransferMarketType.NORMAL, false);
			}
			else
			{
				m_NormalScoutRadioBtn.isChecked = true;
				gameObject.SetActive(true);
			}
		}
	}

	void OnRecv_SC_EventScoutInfo(SC_EventScoutInfo msg)
	{
		// Stores the boss event state globally before the tab check. UpdateEndTime and other code
		// therefore see it even when this reply only served a first open.
		SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen = msg.isOpen;
		SingletonBehaviour<PlayerAssetManager>.Instance.BossPointIcon = msg.icon;
		// The event countdown slider uses the server's season length instead of the one-week
		// default.
		SeasonTermSecForEvent = (uint)msg.total_second;

		m_EndTimeForEvent = DateTime.Now.AddSeconds(msg.remain_second);
		UpdateEndTime();

		Singleton<ResourceManager>.Instance.SetBossPointIconSpr(m_BossPointIcon);

		m_InitWaited.Remove(eTransferMarketType.EVENT);

		if (m_CurType == eTransferMarketType.NONE)
		{
			OpenWaitedTarget();
			return;
		}

		// Another tab is showing, so only the stored state above is updated and the slots are left
		// alone.
		if (m_CurType == eTransferMarketType.NORMAL
			|| m_CurType == eTransferMarketType.EVENTMILEAGE)
			return;

		gameObject.SetActive(true);

		if (msg.isOpen)
		{
			// Slot i shows list entry i. It is AVAILABLE_EVENT while remain_count is above zero
			// and EMPTY_EVENT otherwise; item.price is passed as the price and remain_count as the
			// final argument.
			for (int i = 0; i < msg.list.Length; ++i)
			{
				BasicEventScout item = msg.list[i];

				m_PlayerListItems[i].gameObject.SetActive(true);

				int price = item.remain_count;

				m_PlayerListItems[i].InitTransferMarketSlot(i,
					(item.remain_count > 0) ? eTransferMarketSlotState.AVAILABLE_EVENT : eTransferMarketSlotState.EMPTY_EVENT,
					new InvenCard(0, item.card_id, 1),
					null,
					item.price,
					false,
					price
				);
			}
		}

		// When the event is closed no slots are shown, because Open hid them all, and only the
		// season-off notice appears.
		m_SeasonOffObj.SetActive(!msg.isOpen);

		// Replays the come-out animation only for objects that are not already open.
		foreach (SimpleComeOutBehaviour comeOutBehaviour in m_ComeOutObjList)
		{
			if (!comeOutBehaviour.IsOpen)
				comeOutBehaviour.setOpen();
		}

		// Returns the scroll view to its start for the newly filled list.
		m_DragPanel.ResetPositionOrigin();
		m_DragPanel.ResetPosition();

		if (MenuMain.instance != null)
			MenuMain.instance.SetScreenCover(false);
	}

	void OnRecv_SC_EventScout2Info(SC_EventScout2Info msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen = msg.isOpen;
		SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageSeasonID = msg.seasonId;
		SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon = msg.icon;
		EventMileageSeasonTermSec = (uint)msg.total_second;

		m_EndTimeForEvent2 = DateTime.Now.AddSeconds(msg.remain_second);
		UpdateEndTime();

		Singleton<ResourceManager>.Instance.SetBossPointIconSpr(m_EventMileageIcon, SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);

		m_InitWaited.Remove(eTransferMarketType.EVENTMILEAGE);

		if (m_CurType == eTransferMarketType.NONE)
		{
			OpenWaitedTarget();
			return;
		}

		if (m_CurType == eTransferMarketType.NORMAL
			|| m_CurType == eTransferMarketType.EVENT)
			return;

		gameObject.SetActive(true);

		if (msg.isOpen)
		{
			// Once an entry with type NONE appears, that entry and every later one are hidden.
			// Example: types [A, NONE, B] show slot 0 and hide slots 1 and 2.
			bool bFake = false;

			for (int i = 0; i < msg.list.Length; ++i)
			{
				BasicEventScout2 item = msg.list[i];

				if (item.type == (int)eRewardType.NONE
					|| bFake == true)
				{
					m_PlayerListItems[i].gameObject.SetActive(false);
					bFake = true;
				}
				else
				{
					m_PlayerListItems[i].gameObject.SetActive(true);

					m_PlayerListItems[i].InitTransferMarketSlot(i,
						(item.remain_count > 0) ? eTransferMarketSlotState.AVAILABLE_EVENT2 : eTransferMarketSlotState.EMPTY_EVENT2,
						item
					);
				}
			}


			// Writes each entry's type, remain_count, price and value to the Unity log.
			for (int i = 0; i < msg.list.Length; ++i)
				Debug.Log(String.Format(" {0}, {1}, {2},{3}", msg.list[i].type, msg.list[i].remain_count, msg.list[i].price, msg.list[i].value));
		}

		m_SeasonOff2Obj.SetActive(!msg.isOpen);

		foreach (SimpleComeOutBehaviour comeOutBehaviour in m_ComeOutObjList)
		{
			if (!comeOutBehaviour.IsOpen)
				comeOutBehaviour.setOpen();
		}

		m_DragPanel.ResetPositionOrigin();
		m_DragPanel.ResetPosition();

		if (MenuMain.instance != null)
			MenuMain.instance.SetScreenCover(false);

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	void OnRecv_SC_TransferReload(SC_TransferReload msg)
	{
		// The reload receiver is registered per request in OnConfirmRefresh and dropped on the
		// first reply.
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_TRANSFER_RELOAD, this);

		if (msg.result == (int)ERROR_CODE.EC_SUCCESS)
		{
			// On success the refresh button stays dimmed and unclickable until
			// UpdateRefreshBtn(true) runs, as it does in OnRecv_SC_TransferUpdate.
			UpdateRefreshBtn(false);
		}
	}

	void OnRecv_SC_TransferUpdate(SC_TransferUpdate msg)
	{
		// These values are stored before the tab check, so a first open also sets them. The end
		// times feed OnClickInfoBtn and the slot timers.
		m_SeasonID = msg.season;
		m_EndTime = DateTime.Now.AddSeconds(msg.remain_second);
		m_EndTimeForManager = DateTime.Now.AddSeconds(msg.manager_remain_second);
		UpdateEndTime();

		m_InitWaited.Remove(eTransferMarketType.NORMAL);

		if (m_CurType == eTransferMarketType.NONE)
		{
			OpenWaitedTarget();
			return;
		}

		if (m_CurType == eTransferMarketType.EVENTMILEAGE
			|| m_CurType == eTransferMarketType.EVENT)
			return;

		// Asset bundles are destroyed only when no card info popup is showing.
		if (!MsgBoxManager.Instance.CardInfoPopup.gameObject.activeSelf)
		{
			if (!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial()) // 튜토리얼 중이 아닐때
				SingletonBehaviour<AssetBundleManager>.Instance.DestroyAllBundles();
		}

		// bActiveLast is true when the panel was inactive before this reply.
		bool bActiveLast = (gameObject.activeSelf == false);
		gameObject.SetActive(true);

		UpdateRefreshBtn(true);


		// When the panel was already visible, as after a refresh, every slot is hidden first and
		// EnableRefreshUI dims the refresh button for a short time.
		if (!bActiveLast)
		{
			foreach (var item in m_PlayerListItems)
				item.gameObject.SetActive(false);
		}

		if (!bActiveLast)
			StartCoroutine(EnableRefreshUI());

		for (int i = 0; i < msg.transfer_id.Length; ++i)
		{
			eTransferMarketSlotState slotState;
			
			// Indices below msg.slot are unlocked, and an unlocked slot with transfer_id 0 is
			// empty. With slot 3, index 3 and up are LOCK.
			if (msg.slot > i)
				slotState = (msg.transfer_id[i] > 0) ? eTransferMarketSlotState.AVAILABLE : eTransferMarketSlotState.EMPTY;
			else
				slotState = eTransferMarketSlotState.LOCK;

			eTransferMarketHoldState holdState;
			// hold_slot is 1-based and 0 means no hold. hold_slot 2 marks index 1 as HOLDING and
			// every other slot as HOLDABLE.
			if (msg.hold_slot > 0)
				holdState = msg.hold_slot == i + 1 ? eTransferMarketHoldState.HOLDING : eTransferMarketHoldState.HOLDABLE;
			else
				holdState = eTransferMarketHoldState.EMPTY;

			// Empty and locked slots are always HOLDABLE, whatever hold_slot says.
			if (slotState == eTransferMarketSlotState.EMPTY || slotState == eTransferMarketSlotState.LOCK)
				holdState = eTransferMarketHoldState.HOLDABLE;

			InvenCard invenCard = null;
			SpiritStone spiritStone = null;
			int itemPrice = 0;
			bool bSlotPriceVisible = false;

			if (slotState == eTransferMarketSlotState.AVAILABLE)
			{
				// Only card and spirit-stone entries get a display object. Any other
				// Trans_Type_Enum leaves both null and shows only the price.
				Transfer transferMarketInfo = SingletonBehaviour<DBManager>.Instance.GetTransfer(msg.transfer_id[i]);

				if (transferMarketInfo.Trans_Type_Enum == eTransType.CARD)
				{
					invenCard = new InvenCard(0, transferMarketInfo.Trans_CardID, 1);
				}
				else if (transferMarketInfo.Trans_Type_Enum == eTransType.SPIRIT_STONE)
				{
					spiritStone = new SpiritStone(0, transferMarketInfo.Trans_CardID, 1, false);
				}

				itemPrice = transferMarketInfo.Trans_Price;
			}
			else if(slotState == eTransferMarketSlotState.LOCK)
			{
				// With DefaultSlotCnt 3 and CryCostPerSlot 40, index 3 costs (3 - 3 + 1) * 40 = 40
				// and index 4 costs 80. Only index msg.slot, the first locked slot, shows its
				// price.
				itemPrice = (i - TransferMarketPanel.DefaultSlotCnt + 1) * TransferMarketPanel.CryCostPerSlot;
				bSlotPriceVisible = msg.slot == i;
			}

			m_PlayerListItems[i].gameObject.SetActive(true);
			m_PlayerListItems[i].InitTransferMarketSlot(i, slotState, invenCard, spiritStone, itemPrice, bSlotPriceVisible, 0, holdState, m_EndTime);
		}

		// The time to the next free refill arrives in milliseconds and becomes a local DateTime
		// for the refresh countdown.
		m_TransferMarketRefresh.Init(msg.reload_free, DateTime.Now.AddMilliseconds(msg.reload_remain_next_refill_time));

		foreach (SimpleComeOutBehaviour comeOutBehaviour in m_ComeOutObjList)
		{
			if (!comeOutBehaviour.IsOpen)
				comeOutBehaviour.setOpen();
		}

		m_DragPanel.ResetPositionOrigin();
		m_DragPanel.ResetPosition();

		if (MenuMain.instance != null)
			MenuMain.instance.SetScreenCover(false);

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();

	}

	IEnumerator EnableRefreshUI()
	{
		// Turns the network wait overlay off. The refresh button then stays dimmed for one frame
		// plus 1.5 seconds.
		NetworkManager.Instance.TurnOnWaitUI(false);
		UpdateRefreshBtn(false);

		yield return null;

		yield return new WaitForSeconds(1.5f);

		UpdateRefreshBtn(true);
	}

	void UpdateEndTime()
	{
		// The normal slider always measures against the one-week SeasonTermSec, while both event
		// sliders use server season lengths.
		if (m_EndTime != null)
		{
			UIUtil.SetRemainTime(m_NormalSliderTime, m_EndTime.Value, SeasonTermSec, false);
			m_NormalSliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(m_EndTime.Value);
		}

		// While the boss event is closed the event slider is hidden and its value is not updated.
		m_EventSliderTime.gameObject.SetActive(SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen);
		if (m_EndTimeForEvent != null && m_EventSliderTime.gameObject.activeSelf)
		{
			UIUtil.SetRemainTime(m_EventSliderTime, m_EndTimeForEvent.Value, SeasonTermSecForEvent, false);
			m_EventSliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(m_EndTimeForEvent.Value);
		}

		if (m_EndTimeForEvent2 != null)
		{
			UIUtil.SetRemainTime(m_Event2SliderTime, m_EndTimeForEvent2.Value, EventMileageSeasonTermSec, false);
			m_Event2SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(m_EndTimeForEvent2.Value);
		}
	}

	void FixedUpdate()
	{
		// Recomputes the countdowns on every fixed step while the panel is active.
		UpdateEndTime();
	}

	void OnClickRefreshBtn()
	{
		// Picks the reload kind. A free reload is used while free counts remain, a cash reload
		// runs without asking once the user has confirmed one before, and otherwise a confirmation
		// box appears whose Yes records that confirmation.
		if (m_TransferMarketRefresh.RefreshFreeCnt > 0)
		{
			OnConfirmRefresh((int)eTransferMarketReloadType.RELOAD_TYPE_FREE);
			// Tutorial step 8 jumps to step 10 for a direct reload. With the box shown it goes to
			// step 9, and OnConfirmRefresh then moves 9 to 10.
			if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState((int)eTutorialStepTrigger.TS_8_ScoutPage_Button))
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, (int)eTutorialStepTrigger.TS_10_ScoutPage_Update);
		}
		else if (PlayerPrefs.GetInt("UsedCashForTransferSlotRefresh", 0) == 1)
		{
			OnConfirmRefresh((int)eTransferMarketReloadType.RELOAD_TYPE_USE_CASH);

			if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState((int)eTutorialStepTrigger.TS_8_ScoutPage_Button))
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, (int)eTutorialStepTrigger.TS_10_ScoutPage_Update);
		}
		else
		{
			MsgBoxManager.Instance.MsgBoxYN.Open(() =>
			{
				OnConfirmRefresh((int)eTransferMarketReloadType.RELOAD_TYPE_USE_CASH, true);
			}, "ui_transfer_refresh_title", "ui_transfer_refresh", null, null, false);
			if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState((int)eTutorialStepTrigger.TS_8_ScoutPage_Button))
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, (int)eTutorialStepTrigger.TS_9_ScoutPage_Initial_MessageBox);
		}
	}

	/// <summary>
	/// usetype is an eTransferMarketReloadType value; the reply comes back through
	/// OnRecv_SC_TransferReload.
	/// </summary>
	void OnConfirmRefresh(int usetype, bool bRecordUsedCash = false)
	{
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_RELOAD, this);

		CS_TransferReload msg = new CS_TransferReload();
		msg.usetype = usetype;
		NetworkManager.Instance.ReqSendMsg(msg);

		// Sets the PlayerPrefs flag only for reloads confirmed in the box, so later cash reloads
		// skip the box.
		if (bRecordUsedCash)
			PlayerPrefs.SetInt("UsedCashForTransferSlotRefresh", 1);

		if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState((int)eTutorialStepTrigger.TS_9_ScoutPage_Initial_MessageBox))
			SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, (int)eTutorialStepTrigger.TS_10_ScoutPage_Update);
	}

	/// <summary>
	/// Enabling restores full alpha and the collider. Disabling dims the count icons to 0.5 and the
	/// button's widgets to 0.3 and turns the collider off, while the button stays visible.
	/// </summary>
	public void UpdateRefreshBtn(bool bEnable)
	{
		if (bEnable)
		{
			for (int i = 0; i < m_TransferMarketRefresh.m_CntIconObjList.Count; ++i)
			{
				GameObject iconObj = m_TransferMarketRefresh.m_CntIconObjList[i];
				iconObj.GetComponent<UISprite>().alpha = 1.0f;
			}

			m_TransferMarketRefresh.m_RefreshBtn.gameObject.SetActive(true);

			
			// Walks each child of the button and every widget under it, inactive ones included;
			// widgets on the button object itself are not changed.
			foreach (Transform child in m_TransferMarketRefresh.m_RefreshBtn.transform)
			{
				var refreshWidget = child.GetComponentsInChildren<UIWidget>(true);
				for (int i = 0; i < refreshWidget.Length; ++i)
				{
					refreshWidget[i].alpha = 1.0f;
				}
			}
			
			m_TransferMarketRefresh.m_RefreshBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			for (int i = 0; i < m_TransferMarketRefresh.m_CntIconObjList.Count; ++i)
			{
				GameObject iconObj = m_TransferMarketRefresh.m_CntIconObjList[i];
				iconObj.GetComponent<UISprite>().alpha = 0.5f;
			}
			
			foreach (Transform child in m_TransferMarketRefresh.m_RefreshBtn.transform)
			{
				var refreshWidget = child.GetComponentsInChildren<UIWidget>(true);
				for (int i = 0; i < refreshWidget.Length; ++i)
				{
					refreshWidget[i].alpha = 0.3f;
				}
			}
			

			m_TransferMarketRefresh.m_RefreshBtn.GetComponent<BoxCollider>().enabled = false;
		}

	}


	void OnClickInfoBtn()
	{
		// Needs a handled SC_TransferUpdate first, because m_EndTime and m_EndTimeForManager stay
		// null until then.
		m_MsgBoxScoutInfo.Open(m_SeasonID, m_EndTime.Value, m_EndTimeForManager.Value);
	}

	public void AppBackButtonClick()
	{
		// Back leaves through the main menu. At tutorial step ScoutPage_2 it also advances the
		// tutorial one step.
		MenuMain.instance.onGotoBack();
		if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState((int)eTutorialStepTrigger.TS_13_ScoutPage_2))
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
