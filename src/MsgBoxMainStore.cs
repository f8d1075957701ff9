/*
 * Runs the main-screen store panel, where six radio buttons each pick a store category and swap in
 * that category's list prefab under the tweened content root. `Open` checks a radio button, and
 * the checkbox then fires that category's `OnActivate` handler. On check, each handler clears the
 * old content through `DestroyContents` and records `CurCategory`. Package and crystal build their
 * list at once. Gold, function, match and dimension first send a server request, and their list is
 * built later in a confirm or receive method. A shared end-time state drives the remaining-time
 * bar and label for the gold sale and the dimension store, and a coroutine rebuilds the category
 * when that time runs out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//◆ 메인화면 - 상점
public class MsgBoxMainStore : MonoBehaviour
{
	// ◇時限계산용. 30일
	public const uint DimensionStorePeriodSec = 2592000;

	/// <summary>
	/// Set only by the `OnActivate` handlers on check, and read by `RefreshContents`,
	/// `UpdateLebiBalance` and the match handler to know which store is showing.
	/// </summary>
	public eMainStoreCategory CurCategory { get; private set; }

	public UICheckbox m_PackageRadioBtn = null;
	public UICheckbox m_CrystalRadioBtn = null;
	public UICheckbox m_GoldRadioBtn = null;
	public UICheckbox m_FunctionRadioBtn = null;
	public UICheckbox m_MatchRadioBtn = null;
	public UICheckbox m_DimensionRadioBtn = null;
	public GameObject m_RemainTimeObj = null;
	public UISlider m_RemainTimeProgressBar = null;
	public UILabel m_RemainTimeLabel = null;
	public UIDraggablePanel m_ScrollPanel = null;
	public TweenPosition m_TwContents = null;
	public GameObject m_LebiBalanceObj = null;
	public UILabel m_LebiBalanceValueLabel = null;
	public PurchaseBottomNoticeBar m_BottomNoticeBar = null;
	public GameObject m_VipStoreNoticeBarObj = null;
	public MsgBoxPurcEvent m_MsgBoxPurcEvent = null;
	public MsgBoxSelectItem m_MsgBoxSelectItem = null;
	public MsgBoxVipStoreNotice m_MsgBoxVipStoreNotice = null;
	public MsgBoxYN_VipStoreBuy m_MsgBoxVipStoreBuy = null;
	public ShowEffect m_ShowEffect = null;
	public TweenAlpha m_TwMatchShopNoticeBar = null;
	public GameObject m_MatchShopNoticeBarBtnObj = null;

	// ◇아이템 List Prefab
	public GameObject m_PackageListItemsPrefab = null;
	public GameObject m_CashListItemsPrefab = null;
	public GameObject m_GoldListItemsPrefab = null;
	public GameObject m_FunctionListItemsPrefab = null;
	public GameObject m_MatchShopListItemsPrefab = null;
	public GameObject m_VipStoreItmesPrefab = null;
	
	/// <summary>
	/// True when the match store was entered from another category and false when it was
	/// re-entered; decides whether the match notice bar is shown.
	/// </summary>
	public bool m_Flag = false;
	
	// ◇End Time ------------
	private DateTime m_EndTime;  // Progress Bar 에서 남은 시간 체크하기 이벤트 종료사간과 현재시간 차이값을 적용할 변수
	private uint m_PeriodSec;   // 남은 시간 만큼 바가 채워지는 진행도 표시하기 위한 현재 이벤트 판매기간 ( 초 )
	private string m_RemainDayTxtID;  // 남은 시간 표시 지역화 key값 ( 일, 시간, 분 )
	private string m_RemainHourTxtID;
	private string m_RemainMinTxtID;
	

	/// <summary>
	/// Registering here and removing in `OnDisable` makes the device back button close the store
	/// only while the panel is active.
	/// </summary>
	void OnEnable() { AppBackButtonManager.Instance.AddObject(this); }
	void OnDisable() 
	{
		// Stops the remaining-time coroutine so it cannot call `RefreshContents` while the panel
		// is hidden.
		StopAllCoroutines();
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void AppBackButtonClick() { OnClickCloseBtn(); }
	
	//get RadioBtn
	UICheckbox GetRadioBtn(eMainStoreCategory category)
	{
		// Any category outside the six listed cases leaves this null.
		UICheckbox radioBtn = null;
		switch (category)
		{
			case (eMainStoreCategory.PACKAGE)   : radioBtn = m_PackageRadioBtn;   break;
			case (eMainStoreCategory.CRYSTAL)   : radioBtn = m_CrystalRadioBtn;   break;
			case (eMainStoreCategory.GOLD)	    : radioBtn = m_GoldRadioBtn;      break;
			case (eMainStoreCategory.FUNCTION)	: radioBtn = m_FunctionRadioBtn;  break;
			case (eMainStoreCategory.MATCH)	    : radioBtn = m_MatchRadioBtn;     break;
			case (eMainStoreCategory.DIMENSION)	: radioBtn = m_DimensionRadioBtn; break;
		}

		return radioBtn;
	}

	//◆Loading 완료 후 호출됨
	public void Open(eMainStoreCategory category)
	{
		// An already active panel whose target button is started and checked gets its content
		// refreshed, because setting `isChecked` to the value it already has would not fire the
		// handler again.
		bool isActive = gameObject.activeSelf;

		if(isActive == true)
		{
			UICheckbox radioBtn = GetRadioBtn(category);
			if(radioBtn.isStarted == true && radioBtn.isChecked == true)
			{
				RefreshContents();
				return;
			}
		}
		else
		{
			// 메시지 박스 '이벤트' 열어놓기 : 활성화시에는 열기
			m_MsgBoxPurcEvent.Open(false);
			// The event message box is opened before activation so it shows on top when the store
			// first appears.
			gameObject.SetActive(true);
		}

		// Checking the button makes the checkbox send its handler message, and that handler builds
		// the category's content.
		GetRadioBtn(category).isChecked = true;
	}

	//◆선택된 상점 리프레쉬
	public void RefreshContents()
	{
		// Sends the checkbox's handler name with true, so the current category's `OnActivate`
		// handler runs again and tears down and rebuilds its content.
		gameObject.SendMessage(GetRadioBtn(CurCategory).functionName, true, SendMessageOptions.DontRequireReceiver);
	}

	//@ 상점 닫기
	void OnClickCloseBtn()
	{
		Close();
	}

	//닫음
	public void Close()
	{
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MAIN_STORE);
	}
	//
	//◆ End Time -------------------------
	//
	//◇
	//- true : End Time 종료됨
	bool UpdateEndTime()
	{
		// Fills the bar from how much of `m_PeriodSec` has passed toward `m_EndTime`; a full bar
		// (1.0) means the period is over.
		UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, m_PeriodSec, false);

		m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, m_RemainDayTxtID, m_RemainHourTxtID, m_RemainMinTxtID);

		// Returns true on expiry so the caller can rebuild the list without the time-limited
		// state.
		if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
		{
			m_RemainTimeObj.SetActive(false);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Started by name so that `StopAllCoroutines` in `DestroyContents` and `OnDisable` can stop
	/// it; it polls once per fixed update and stops itself after the first expiry.
	/// </summary>
	IEnumerator UpdateEndTimeRoutine()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (UpdateEndTime())
			{
				RefreshContents();
				yield break;
			}
		}
	}
	
	//<30표 매칭 상점>
	//◆'매칭상점 알림' 닫기
	void CloseMatchShopNoticeBar(UITweener tween = null)
	{
		// The tween parameter lets this method serve as the tween's `onFinished` callback, and the
		// call from `DestroyContents` passes nothing.
		if(m_TwMatchShopNoticeBar.gameObject.activeSelf == true)
		{
			m_TwMatchShopNoticeBar.alpha = 0f;
			m_TwMatchShopNoticeBar.enabled = false;
			m_TwMatchShopNoticeBar.gameObject.SetActive(false);
		}
	}

	// ◇내용물 Contents를 삭제 : Destroy 할 때까지는 기다려줌
	void DestroyContents()
	{
		// Only the first child is removed, because each category adds exactly one content prefab
		// under `m_TwContents` right after this runs.
		if (m_TwContents.transform.childCount > 0)
		{
			GameObject child = m_TwContents.transform.GetChild(0).gameObject;
			if(child != null)
			{
				// Destroys at once rather than at frame end, so the new child added in the same
				// frame becomes child 0 with no leftover sibling.
				DestroyImmediate(child);
			}
		}

		// ScrollBar 초기화
		m_ScrollPanel.ResetPositionOrigin();
		// Hides every category-specific overlay; each handler turns back on only the ones it
		// needs.
		m_LebiBalanceObj.SetActive(false);
		m_BottomNoticeBar.gameObject.SetActive(false);
		m_VipStoreNoticeBarObj.SetActive(false);
		m_RemainTimeObj.SetActive(false);
		CloseMatchShopNoticeBar();
		StopAllCoroutines();
		// Drops the match-list registration so a match response that arrives after a category
		// switch is not delivered here.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SHOP_MATCH_LIST, this);
	}
	
	//◆ 레비젤리 업데이트
	public void UpdateLebiBalance()
	{
		// The jelly balance is shown only in the crystal store, so calls from outside change
		// nothing while another category is showing.
		if(CurCategory == eMainStoreCategory.CRYSTAL)
			UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
	}

	/// <summary>
	/// A checked button dims both `Deco` sprites to half alpha and shows its `Store` child, and an
	/// unchecked one restores them.
	/// </summary>
	void OnActivateRadioBtn(bool isChecked, Transform btnTrans)
	{
		btnTrans.Find("Deco0").GetComponent<UISprite>().effAlpha = isChecked ? 0.5f : 1f;
		btnTrans.Find("Deco1").GetComponent<UISprite>().effAlpha = isChecked ? 0.5f : 1f;
		btnTrans.Find("Store").gameObject.SetActive(isChecked);
	}

	//@ 패키지 상점
	void OnActivatePackage(bool isChecked)
	{
		if(isChecked == true)
		{
			DestroyContents();

			CurCategory = eMainStoreCategory.PACKAGE;

			// Package and crystal lists need no server data, so they are built straight away.
			GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_PackageListItemsPrefab);
			content.GetComponent<PackageListItems>().Reset(this); // ◆ List Reset

			// ◇ record transform to Content
			m_TwContents.Play(true);	// ◇ Play forward
			// Rewinds the slide-in tween to its start point after playing forward, so the new
			// content animates in from the same position each time.
			m_TwContents.Reset();		// ◇ To the start point
		}

		OnActivateRadioBtn(isChecked, m_PackageRadioBtn.transform);
	}

	//@ 크리스탈 상점
	void OnActivateCrystal(bool isChecked)
	{
		if(isChecked == true)
		{
			DestroyContents();

			CurCategory = eMainStoreCategory.CRYSTAL;

			GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_CashListItemsPrefab);
			content.GetComponent<CashListItems>().Reset(); // ◆ List Reset

			// ◇ record transform to Content
			m_TwContents.Play(true);	// ◇ Play forward
			m_TwContents.Reset();		// ◇ To the start point

			UpdateLebiBalance();

			// Tells the notice bar whether the balance object stayed hidden after
			// `UpdateLebiBalance`.
			m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);

			// Guest 유저면 팝업을 표시
			if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
			{
				// Guest accounts are offered a choice: the first callback does nothing and the
				// second starts account binding.
				MsgBoxManager.Instance.MsgBox2Btn_hub.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
					SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"), 
					SingletonBehaviour<DBManager>.Instance.GetText("login_guest_continue_play"),
					SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
					() => { return; },
					() => { SingletonBehaviour<NetworkManager>.Instance.HubGuestBind(); return; },
					null);
			}

            // The in-app store session runs only while the crystal tab is checked; unchecking it
            // ends the session below.
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.InAppPlugin.iapStoreStart();
		}

		else
		{
			// Runs on every uncheck of the crystal button, including a switch to another tab.
			SingletonBehaviour<C2SInAppPurchaseManager>.Instance.InAppPlugin.iapStoreEnd();
		}

		OnActivateRadioBtn(isChecked, m_CrystalRadioBtn.transform);
	}

	//@ 골드 상점 활성화
	void OnActivateGold(bool isChecked)
	{
		if(isChecked == true)
		{
			DestroyContents();

			CurCategory = eMainStoreCategory.GOLD;

			CS_ServerDate msg = new CS_ServerDate();
			msg.list_num = 100;
			// The gold list is built later in `OnConfirmActivateGold`, once the server date reply
			// arrives.
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
		}

		OnActivateRadioBtn(isChecked, m_GoldRadioBtn.transform);
	}

	// ◆ Event Date 받아온 후 ContensCreate
	public void OnConfirmActivateGold()
	{
		// Stays false unless a gold sale is running now, and `GoldListItems.Reset` receives it to
		// know whether the sale is active.
		bool isTimePeriod = false;

		EventDate eventDate = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo(eSCHEDULE.GOLDSALE);
		if (eventDate != null)
		{
			// Moves local time onto the server clock before checking the sale window, which is
			// kept in server time.
			DateTime nowTime = DateTime.Now.AddSeconds(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);

			if (SpecialScheduleItem.IsValidDate(eventDate.StartTime, eventDate.EndTime, nowTime))
			{
				// Length of the whole sale window; for a two-day sale this is 172800 seconds, the
				// full span of the bar.
				m_PeriodSec = (uint)((eventDate.EndTime - eventDate.StartTime).TotalSeconds);
				// Converts the server end time to the local clock, because the timer compares
				// against local time. With the server 60 s ahead, an end of 12:00:00 becomes
				// 11:59:00.
				m_EndTime = eventDate.EndTime.AddSeconds(-SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);

				m_RemainDayTxtID = "ui_cashshop_gold_sale_period_d";
				m_RemainHourTxtID = "ui_cashshop_gold_sale_period_h";
				m_RemainMinTxtID = "ui_cashshop_gold_sale_period_m";

				m_RemainTimeObj.SetActive(true);
				isTimePeriod = true;

				// Draws the bar and label once straight away so the first frame is not blank
				// before the coroutine's first tick.
				UpdateEndTime();

				StartCoroutine("UpdateEndTimeRoutine");
			}
		}

		// Built whether or not a sale is running; only the flag passed to `Reset` differs.
		GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_GoldListItemsPrefab);
		content.GetComponent<GoldListItems>().Reset(isTimePeriod); // ◆ List Reset

		// ◇ record transform to Content
		m_TwContents.Play(true);	// ◇ Play forward
		m_TwContents.Reset();		// ◇ To the start point
	}

	//@ 기능 상점 활성화
	void OnActivateFunction(bool isChecked)
	{
		if(isChecked == true)
		{
			DestroyContents();

			CurCategory = eMainStoreCategory.FUNCTION;

			CS_ServerDate msg = new CS_ServerDate();
			msg.list_num = 1000;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
		}

		OnActivateRadioBtn(isChecked, m_FunctionRadioBtn.transform);
	}

	// ◆ Event Date 받아온 후 ContensCreate
	public void OnConfirmActivateFunction()
	{
		// ◇ List Create
		GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_FunctionListItemsPrefab);
		// Called after the server date reply for the function category, in the same way as
		// `OnConfirmActivateGold`.
		content.GetComponent<FunctionListItems>().Reset(); // ◆ List Reset

		// ◇ record transform to Content
		m_TwContents.Play(true);	// ◇ Play forward
		m_TwContents.Reset();		// ◇ To the start point
	}
	//
	//<30표 매칭 상점>
	void OnActivateMatch(bool isChecked)
	{
		if(isChecked == true)
		{
			// Clears the old content before `CurCategory` is overwritten, so the line below can
			// still see the previous category.
			DestroyContents();

			// 이미 열린 상태에서 다시 열면 '알림'을 유저에게 보여주지 않도록.
			m_Flag = (CurCategory != eMainStoreCategory.MATCH);
			
			CurCategory = eMainStoreCategory.MATCH;

			//※ 서버로 List 요청
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_SHOP_MATCH_LIST, this);
			// The list is built in `OnRecv_SC_ShopMatch_List` when this reply comes back.
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_ShopMatch_List(), false);
		}

		OnActivateRadioBtn(isChecked, m_MatchRadioBtn.transform);
	}

	//◇서버 응답 받음 : List Create
	void OnRecv_SC_ShopMatch_List(SC_ShopMatch_List msg, int attachedInfoStartOffset)
	{
		// Handles a single reply per request, so the receiver is removed before the list is built.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SHOP_MATCH_LIST, this);

		// ◇ List Create
		GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_MatchShopListItemsPrefab);
		content.GetComponent<MatchShopListItems>().Reset(msg, attachedInfoStartOffset); // ◆ List Reset

		// ◇ record transform to Content
		m_TwContents.Play(true);	// ◇ Play forward
		m_TwContents.Reset();		// ◇ To the start point

		// Slides the notice bar in only on first entry to the match store, not on a refresh.
		if(m_Flag == true)
		{
			m_TwMatchShopNoticeBar.gameObject.SetActive(true);
			m_MatchShopNoticeBarBtnObj.SetActive(true);
			// After the bar finishes sliding in, it closes itself 2 seconds later unless the user
			// taps it first.
			m_TwMatchShopNoticeBar.onFinished = delegate(UITweener tween)
			{
				Invoke("OnClickMatchShopNoticeBar", 2f);
			};
			m_TwMatchShopNoticeBar.Play(true);
			m_TwMatchShopNoticeBar.Reset();
		}
	}

	//@'매칭상점 알림' 닫기
	void OnClickMatchShopNoticeBar()
	{
		// Cancelling covers a tap made before the 2-second timer fires, so the close does not run
		// a second time.
		CancelInvoke("OnClickMatchShopNoticeBar");
		if(m_TwMatchShopNoticeBar.gameObject.activeSelf == true)
		{
			m_MatchShopNoticeBarBtnObj.SetActive(false);
			// Plays the tween backwards and hides the bar once it finishes fading out.
			m_TwMatchShopNoticeBar.onFinished = CloseMatchShopNoticeBar;
			m_TwMatchShopNoticeBar.Play(false);
			m_TwMatchShopNoticeBar.Reset();
		}
	}
	
	void OnActivateDimension(bool isChecked)
	{
		if(isChecked == true)
		{
			DestroyContents();

			CurCategory = eMainStoreCategory.DIMENSION;

            // The server's buyable reply leads to `OnConfirmActivateDimension`, which builds the
            // list.
            SingletonBehaviour<NetworkManager>.Instance.ReqVipStoreBuyable();
		}

		OnActivateRadioBtn(isChecked, m_DimensionRadioBtn.transform);
	}

	/// <summary>
	/// Unlike gold, the dimension store always shows the timer, with a fixed
	/// `DimensionStorePeriodSec` as the full bar length counting down to the reset time.
	/// </summary>
	public void OnConfirmActivateDimension()
    {
		// ◆ End Time 설정
		m_EndTime = Singleton<CashPriceManager>.Instance.VipStoreResetTime;
		m_PeriodSec = DimensionStorePeriodSec;

		m_RemainDayTxtID = "ui_pvp_reward_day";
		m_RemainHourTxtID = "ui_pvp_reward_hour";
		m_RemainMinTxtID = "ui_pvp_reward_min";

		m_RemainTimeObj.SetActive(true);

		UpdateEndTime();

		// Once the reset time passes, the coroutine calls `RefreshContents`, which sends a new
		// buyable request and rebuilds the store.
		StartCoroutine("UpdateEndTimeRoutine");

		// ◆ List Create
		GameObject content = NGUITools.AddChild(m_TwContents.gameObject, m_VipStoreItmesPrefab);
		content.GetComponent<VipStoreItems>().Reset(this); // ◆ List Reset

		// ◇ record transform to Content
		m_TwContents.Play(true);	// ◇ Play forward
		m_TwContents.Reset();		// ◇ To the start point

		// `DestroyContents` hides this bar again on the next category switch.
		m_VipStoreNoticeBarObj.SetActive(true);
    }

	/// <summary>
	/// Unknown ids do nothing. Select-type entries first open an item picker, which calls
	/// `BuyVipStoreItem` back with the chosen item, and other types go straight to the purchase
	/// check.
	/// </summary>
	public void OnClickVipStoreBuyBtn(int idx)
    {
		Vipstore storeInfo = SingletonBehaviour<DBManager>.Instance.GetVipStore(idx);
		if (storeInfo != null)
        {
			if (storeInfo.Vip_type != eVipType.select)
            {
				BuyVipStoreItem(storeInfo);
            }
			else
            {
				m_MsgBoxSelectItem.Open(storeInfo, SingletonBehaviour<DBManager>.Instance.GetSelectItems(storeInfo.Vip_id), BuyVipStoreItem, false, false);
            }
        }
    }

	/// <summary>
	/// Public so list items can report a stone shortage with the same popup.
	/// </summary>
	public void OpenVipStoreStoneShortagePopup()
    {
		m_MsgBoxVipStoreNotice.Open(null, "ui_cashshop_vipsotre_error_info", true);
    }

	public void OpenVipStoreErrorPopup()
    {
		m_MsgBoxVipStoreNotice.Open(null, "ui_cashshop_vipsotre_unusual", false);
	}

	/// <summary>
	/// Only the stone balance is checked here. A cost of 50 against 30 stones opens the shortage
	/// popup, while a cost equal to the balance passes to the confirm box.
	/// </summary>
	void BuyVipStoreItem(Vipstore storeInfo, Select selectItem = null)
    {
		if (storeInfo.Vip_cost > SingletonBehaviour<PlayerAssetManager>.Instance.DimensionStone)
        {
            OpenVipStoreStoneShortagePopup();
			return;
        }

		m_MsgBoxVipStoreBuy.Open(storeInfo, selectItem);
    }

	#region
	// 스킨상점 관련
	void OnClickSkinBtn()
	{
		// Hands off to the skin store in the main menu.
		MenuMain.instance.SkinStore.OpenSafe();
	}
	#endregion

	//◆ MsgBox 행운코인 이벤트 룩
	void OnClickEventBtn()
    {
		// True opens the event box for viewing, while `Open` passes false when the store first
		// activates.
		m_MsgBoxPurcEvent.Open(true);
    }
}
