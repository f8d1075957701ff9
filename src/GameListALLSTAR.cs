/*
 * Runs the ALLSTAR version of the content list, where rows are raid rooms from the match manager's
 * room table instead of chapters. CreateItemList checks MatchInfo, then RoomInfo: a match opens
 * the battle view, a room opens the room panel, and otherwise the room list is rebuilt, each after
 * the old rows slide out. The match button either asks the server to enter the player's current
 * room or opens the create-room panel. The enter reply fills TeamInfo, MatchInfo and a virtual
 * friend and then rebuilds, which leads to battle.
 */
using UnityEngine;

public class GameListALLSTAR : GameList
{
	/// <summary>
	/// Team built from the slot records in the enter-room reply and handed to the battle view.
	/// </summary>
	TeamFormation TeamInfo;
	/// <summary>
	/// Room chosen from the list; null means the room list is showing.
	/// </summary>
	public System.Nullable<BasicAllStarRoomInfo> RoomInfo { get; private set; }
	protected override eCONTENT ContentType { get { return eCONTENT.ALLSTAR; } }

	/// <summary>
	/// Captures the panel's starting position and clip range, which every rebuild restores, and
	/// caches the transform.
	/// </summary>
	void Awake()
	{
		m_transform     = transform;
		m_PanelOriginPos = PanelObject.transform.localPosition;
		m_PanelOriginClipRange = PanelObject.GetComponent<UIPanel>().clipRange;
	}


	/// <summary>
	/// Clears room, match and friend so the room list is built, and registers with the app
	/// back-button handler; the exit path in MainBackBtnClick removes it again.
	/// </summary>
	public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
    {
		RoomInfo = null;
        MatchInfo = null;
        FriendInfo = null;
        
		DeleteItemList();
		SetGameListInfo();
		CreateItemList();

        AppBackButtonManager.Instance.AddObject(this);
    }
    /// <summary>
    /// Uses a fixed 100 row height, matching the room row spacing.
    /// </summary>
    public override void CreateItemList()
    {
		if (MatchInfo != null)  // 매치가 있을 경우에(select)
        {
            ClearItemList(new UITweener.OnFinished((UITweener tween) => ShowBattleMatch(tween, Background)), 100f);
		}
        else if (RoomInfo.HasValue) // 방이 있을 경우
        {
			ClearItemList(new UITweener.OnFinished((UITweener tw) => ShowRoom(true)), 100f);
		}
        else												// 방 리스트 정보를 가져올 경우
        {
            ClearItemList(new UITweener.OnFinished(ListInsertRoomItem), 100f);
        }
    }

	/// <summary>
	/// Re-reads the header for ALLSTAR and clears the back-button handler's Waiting flag.
	/// </summary>
	public void RefreshGameListInfo() {
		GameListInfoObject.GetComponent<GameListInfo>().SetGameListInfo(ContentType);
		AppBackButtonManager.Instance.Waiting = false;
	}

	/// <summary>
	/// A true value hides the list, header, banner and top user info and opens the room panel to
	/// join RoomInfo, which must have a value; false closes the panel and restores the rest.
	/// </summary>
	void ShowRoom(bool show)
    {
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		GameListInfoObject.GetComponent<TweenPosition>().Play(!show);

		EventBanner eventBanner = MenuMain.instance.eventBanner.GetComponent<EventBanner>();
		if (show)
		{
			eventBanner.setClose();
			AllStarRoomPanelExt.OpenForJoinRoomSafe(MenuMain.instance.AllStarRoomPanel, RoomInfo.Value);
		}
		else
		{
			eventBanner.setOpen();
			MenuMain.instance.AllStarRoomPanel.Close();
		}

		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(!show);

		gameObject.SetActive(!show);
    }

    protected override void ShowBattleMatch(UITweener Tween, string _Background)
    {
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		// Uses the team built from the server slot records, with no chapter, on the raid's own
		// background (the battle plays its music by that name).
		MainBattleTeamFormationViewExt.SetViewSafe(MenuMain.instance.teamformationView, ContentType, ChapterType, null, MatchInfo, FriendInfo, TeamInfo, false, MatchInfo.match_background);
		gameObject.SetActive(false);
    }
    


	/// <summary>
	/// Room row with the base slide-in: it starts 760 right of its slot at y = -idx * 100 and is
	/// delayed 0.05 s per row, capped at the window size.
	/// </summary>
	public GameObject CreateRoomItemObject(int idx, Transform parent, BasicAllStarRoomInfo roomInfo, int nMaxItemCountClippingRect)
	{
		GameObject newRoomObject = GameObject.Instantiate(MenuMain.instance.AllStarRoomListItem) as GameObject;
		newRoomObject.transform.parent = parent;
		newRoomObject.name = "RoomItem_" + idx;
		
		Vector3 StartSpot = Vector3.right * GameList.c_fStartPosX + Vector3.down * idx * 100f;
		
		newRoomObject.transform.localScale = Vector3.one;
		
		MenuAllStarRoomListItem AllStarListItem = newRoomObject.GetComponent<MenuAllStarRoomListItem>();
		
		AllStarListItem.Init(roomInfo);
		
		TweenPosition Tween = newRoomObject.GetComponent<TweenPosition>();
		
		// 보였던 클리핑 내에서 모션
		if (idx < nMaxItemCountClippingRect)
			Tween.delay = idx * GameList.c_fMoveDelay;
		else							
			Tween.delay = nMaxItemCountClippingRect * GameList.c_fMoveDelay;
		
		Tween.from	= StartSpot;
		Tween.to	= StartSpot + Vector3.left * GameList.c_fStartPosX;
		Tween.enabled = true;
		
		return newRoomObject;
	}

	/// <summary>
	/// Slide-out callback that lists every room in the match manager's table in enumeration order;
	/// the tween argument is not read.
	/// </summary>
	void ListInsertRoomItem(UITweener Tween) {
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		
		float ListSizeY		= PanelObject.GetComponent<UIPanel>().clipRange.w;
		
		// 보여지는 만큼 + 1 
		int MaxItemCountClippingRect = (int)(ListSizeY / 100f) + 1;

		int idx = 0;
		foreach(BasicAllStarRoomInfo roomInfo in Singleton<MatchManager>.Instance.dicAllStarRoomInfo.Values)
		{
			GameObject NewMatchObject = CreateRoomItemObject(idx++, PanelObject.transform.Find("Grid"), roomInfo, MaxItemCountClippingRect);
			m_ItemList.Add(NewMatchObject);
		}
		
		PanelObject.transform.localPosition = m_PanelOriginPos;
		PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
	}

	/// <summary>
	/// Only a room the player has not joined opens; joined, finished and cancelled rooms, and any
	/// other state, do nothing.
	/// </summary>
	public void ItemClick(MenuAllStarRoomListItem listItem)
	{
		switch(listItem.CurState)
		{
		case MenuAllStarRoomListItem.RoomState.JOIN_COMPLETE:
			return;
		case MenuAllStarRoomListItem.RoomState.WIN:
		case MenuAllStarRoomListItem.RoomState.LOSE:
		case MenuAllStarRoomListItem.RoomState.CANCEL:
			return;
		case MenuAllStarRoomListItem.RoomState.NONE_JOIN:
			RoomInfo = listItem.RoomInfo;

			CreateItemList();
			break;
		}
	}

    /// <summary>
    /// If the player already belongs to a room, asks the server to enter it with flag 1 and listens
    /// for the reply. Otherwise it opens the create-room panel, but only while the flag manager
    /// reports the powerful enemy.
    /// </summary>
    public void OnClickMatchBtn()
    {
		if(Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist) {    // 참가하고 있을 경우,
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);
            CS_EnterRoom sendMsg = new CS_EnterRoom();
            sendMsg.room_sid = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID;
            sendMsg.flag = 1;								// enter & request entering data about room
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
        }
        else
        {
            if(Singleton<FlagManager>.Instance.IsAppearPowerfulEnemy)
            {
			    AllStarRoomPanelExt.OpenForCreateRoomSafe(MenuMain.instance.AllStarRoomPanel, Singleton<FlagManager>.Instance.PowerfulEnemyMatchID, Singleton<FlagManager>.Instance.RaidLevel, Singleton<FlagManager>.Instance.IsEntryHero); // 생성 창을 킴
            }
        }
    }

	/// <summary>
	/// Handles the reply only when flag is 1. Slot records follow the message from
	/// attachedInfoStartOffset, count of them, each the size of BasicAllStarSlotInfo: with a size
	/// of 20 and offset 40, record i = 2 is read at 80.
	/// </summary>
	private void OnRecv_SC_EnterRoom(SC_EnterRoom msg, int attachedInfoStartOffset)
	{
		if(msg.flag != 1)
		{
			return;
		}

		TeamInfo = new TeamFormation();
		int structSize = CNetConverter.GetSize<BasicAllStarSlotInfo>();
		for(int i = 0; i < msg.count; ++i)
		{
			BasicAllStarSlotInfo sInfo = CNetConverter.ByteArrayToObject<BasicAllStarSlotInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * structSize);
			TeamInfo.SetCardFromBasicAllStarSlotInfo(sInfo);
		}

		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);

		// 캐릭터 정보
		ushort RaidLevel = msg.raid_level;
		bool isVirtualHero = msg.hero_open == 1;

		// The match must be a raid match; if not, MatchInfo is cleared and nothing is rebuilt,
		// although the team and the receiver removal above have already taken place.
		MatchInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(msg.match_id);
		RMatch rMatch = MatchInfo as RMatch;
		if(rMatch == null)
		{
			MatchInfo = null;
			return;
		}

		// Step : Friend
		rMatch.SetRaidLv(msg.raid_level);

		// When hero_open is 1 the match's hero is used, otherwise its supporter, as a virtual
		// friend card at the raid level; with FriendInfo and MatchInfo set, CreateItemList goes to
		// battle.
		int virtualSupporterID = isVirtualHero ? rMatch.match_hero : rMatch.match_supporter;
		InvenCard vCard = new InvenCard(0, virtualSupporterID, RaidLevel, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0);
		FriendInfo = new FriendInfo(vCard, isVirtualHero ? FriendInfo.FriendState.VIRTUAL_HERO : FriendInfo.FriendState.VIRTUAL_NORMAL);
		CreateItemList();

		AppBackButtonManager.Instance.Waiting = false;
	}
	
	/// <summary>
	/// Drops the open room, rebuilds the room list from the current table and refreshes the header.
	/// </summary>
	public void OnRefreshRoom()
	{
		RoomInfo = null;
		CreateItemList();
		RefreshGameListInfo();
	}

    /// <summary>
    /// MatchInfo is checked first, so leaving battle also clears the virtual friend and returns to
    /// the room list. Leaving a room closes the panel and requests a new room list from the server
    /// instead of rebuilding here. Unlike the base, BackBtnClick is not set.
    /// </summary>
    public override void MainBackBtnClick()
    {
		if(MatchInfo != null) {
			// 제거
			gameObject.SetActive(true);
			MatchInfo = null;
			FriendInfo = null;
			MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);
			CreateItemList();
		}
		else if (RoomInfo != null)
		{
			ShowRoom(false);
			RoomInfo = null;
			
			// 생성 패킷을 보내지 않고 리스트 별로 갱신.
			SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();
		}
        else
        {
			// 다이렉트로 무조건 처리
            ClearItemList(null, 100f);
            
            // 탑의 서브 컨텐츠 정보
            TweenPosition Tween = GameListInfoObject.GetComponent<TweenPosition>();
            
            Tween.Play(false);
            
            DeleteItemList();
            gameObject.SetActive(false);
            
            // 메인 화면으로 돌아가기.
            MenuMain.instance.eGameContent = eCONTENT.NOTHING;
            MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
            MenuMain.instance.eventBanner.GetComponent<EventBanner>().setClose();
            MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
            MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
            MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
            ExcuteContentNothing ();   
        }
    }

    /// <summary>
    /// Unregisters from the app back-button handler when the content closes.
    /// </summary>
    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

	/// <summary>
	/// Back-button entry point that forwards to MainBackBtnClick.
	/// </summary>
	public void AppBackButtonClick()
	{
		MainBackBtnClick();
	}
}
