/*
 * Runs a PVP screen that shows either an arena panel or a league bracket panel, chosen by the
 * shared PVPManager.PVPType. SetPVPLeagueInfoScene draws whichever mode is current, and the two
 * radio checkboxes switch the type and ask the server for fresh data. Most requests register a
 * receiver on NetworkManager, send a packet, and the matching OnRecv_ handler deregisters, stores
 * the reply in a singleton manager and redraws. League reward popups are created hidden and queued
 * in CPVPPopListManager, which then shows them in turn. The league and arena managers hold all
 * shared state and are reset when the player backs out.
 */
using UnityEngine;
using System.Collections;
using System;



public class GameListLEAGUEInfo : MonoBehaviour
{
	//  사다리의 전체 floor 갯수
	private const int c_nMaxFloor = 3;
	public Transform ParentPVPArena = null;
	public Transform ParentPVPLeague = null;
	public Transform ParentTitleBar = null;
	public Transform ParentTopInfo = null;
	public Transform ParentLeagueInfo = null;
	public Transform ParentLeaguePopup = null;
	public Transform ParentMatchList = null;
	public GameObject PrefabRewardPopup = null;	
	public GameObject PrefabAwayWinPopup = null;
	public GameObject PrefabRankingPopup = null;
	public GameObject PrefabRewardInfoPopup = null;
	public GameObject PrefabGlobeShopPopup = null;
	public GameObject PrefabPromoteRewardPopup = null;
	public Transform ParentArenaPopup = null;
	public GameObject PrefabArenaVictoriesPopup = null;

	public UICheckbox BtnRadioArena = null;
	public UICheckbox BtnRadioLeague = null;
	
	public UISprite SprArenaGrayBar = null;
	public UISprite SprLeagueGrayBar = null;

	public CPVPArenaUserInfo PVPArenaUserInfo = null; 
	public CPVPArenaItem[] PVPArenaItemList = null;
	public TweenAlphaGroup BtnPrevSeasonRewardTw = null;

	MonoBehaviour ParentMono = null;
	GameObject LeagueRewardPopupObject = null;
	GameObject AwayWinRewardPopupObject = null;
	GameObject PromoteRewardPopupObject = null;



	/// <summary>
	/// While this screen is enabled, the main menu's buff item list is hidden; OnDisable shows it
	/// again.
	/// </summary>
	void OnEnable()
	{
		if (MenuMain.instance != null)
			MenuMain.instance.BuffItemListObject.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		if (MenuMain.instance != null)
			MenuMain.instance.BuffItemListObject.gameObject.SetActive(true);
	}
#region call Function

	public void Show()
	{
	}

	public void UnShow()
	{
	}

#endregion

	/// <summary>
	/// Wires both radio callbacks and registers for the season reward reply for the life of this
	/// object. OnRecv_SC_GalaxySeasonReward does not deregister, unlike the other reply handlers
	/// here.
	/// </summary>
	void Awake()
	{
		BtnRadioArena.onStateChange = ArenaRadioStateChange;
		BtnRadioLeague.onStateChange = LeagueRadioStateChange;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_SEASON_REWARD, this );
	}
	
	/// <summary>
	/// Hides the main page, top user info and right arrow, and slides the title bar in before
	/// drawing. If PVPType is neither ARENA nor LEAGUE, the panels are left as they are.
	/// </summary>
	public void SetPVPLeagueInfoScene( MonoBehaviour _ParentMono )
	{
		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(false);
		MenuMain.instance.pageObj.GetComponent<MainPage>().SetShow(false);
		MenuMain.instance.rightArrow.SetActive(false);
		ParentTitleBar.GetComponent<TweenPosition>().Play(true);
		
		if(Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.ARENA)
			UpdatePVPArenaInfo();
		else if(Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.LEAGUE)
			UpdatePVPLeagueInfo();

		ParentMono = _ParentMono;
	}
	
	/// <summary>
	/// Redraws the whole league view. If assigning isChecked raises onStateChange, the radio
	/// handlers send nothing, because they only act when PVPType differs from the checked tab.
	/// </summary>
	public void UpdatePVPLeagueInfo()
	{
		ParentPVPArena.gameObject.SetActive( false );
		ParentPVPLeague.gameObject.SetActive( true );
		BtnRadioArena.isChecked = false;
		BtnRadioLeague.isChecked = true;

		SetLeagueInfo();
		SetMatchList();
		SetTopInfo();
		SetRewardStateType();
		
		// Each popup is added only when its flag is set and no instance exists yet. Repeated
		// redraws, such as the one after a league reset reply, therefore do not queue duplicates.
		if( Singleton<PVPLeagueManager>.Instance.PromoteReward && PromoteRewardPopupObject == null )
		{
			AddPromoteRewardPopup();
		}
		
		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete && LeagueRewardPopupObject == null )
		{
			AddLeagueRewardPopup();
		}

		if( Singleton<PVPLeagueManager>.Instance.AwayReward && AwayWinRewardPopupObject == null )
		{
			AddAwayWinPopup();
		}
		
		// Starts showing the queued popups only after all three possible additions, so they appear
		// in the queue's order.
		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();

		StartCoroutine( UpdateScrollPos() );

		// Clears the chapter id that a previous match start may have left set.
		Singleton<MatchManager>.Instance.m_PlayStartChapterId = 0;
	}
	
	/// <summary>
	/// Pulses the previous season reward button while it is preseason and that reward is unclaimed.
	/// Otherwise the tween is stopped and the button is fully opaque. OnRecv_SC_GalaxySeasonReward
	/// calls this again after the claim succeeds.
	/// </summary>
	void SetRewardStateType()
	{
		// 프리시즌리워드 보여줄지 보여주지 않을지 확인한다
		if( Singleton<PVPLeagueManager>.Instance.IsPreSeason && Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward == false )
		{
			BtnPrevSeasonRewardTw.Play( true );
			BtnPrevSeasonRewardTw.Reset();
		}
		else
		{
			BtnPrevSeasonRewardTw.enabled = false;
			BtnPrevSeasonRewardTw.alpha = 1f;
		}
	}

	void SetLeagueInfo()
	{
		SetBackGroundLayer();

		// Picks the score to show, and SetTopInfo repeats the same rule, so keep the two in sync.
		// After a completed league the live PVPScore is used. Otherwise, if the stored entry
		// snapshot is valid (neither value is -1) and belongs to the current season, its score
		// wins. For example, PrevEnterStage 3, PrevEnterScore 1200 and a matching SeasonId show
		// 1200 even if PVPScore has changed.
		int score = 0;
		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete )
		{
			score = Singleton<PVPManager>.Instance.PVPScore;
		}
		else if( Singleton<PVPLeagueManager>.Instance.PrevEnterStage != -1 &&
		   		 Singleton<PVPLeagueManager>.Instance.PrevEnterScore != -1 &&
				 Singleton<PVPLeagueManager>.Instance.PrevEnterSeason == Singleton<PVPLeagueManager>.Instance.SeasonId )
		{
			score = (int)Singleton<PVPLeagueManager>.Instance.PrevEnterScore;
		}
		else 
		{
			score = Singleton<PVPManager>.Instance.PVPScore;
		}
		
		ePVPLEAGUE leagueType = Singleton<PVPManager>.Instance.GetLeague( score );

		//< @ Level
		UILabel LabelLeague = ParentLeagueInfo.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName( score );
		
		//< @ Stage
		UILabel LabelStage = ParentLeagueInfo.Find("LabelStage").GetComponent<UILabel>();
		LabelStage.text = Singleton<PVPManager>.Instance.GetStageName( Singleton<PVPLeagueManager>.Instance.NowStage );
		
		//< @ League Sprite
		UISprite SprLeague = ParentLeagueInfo.Find("SprLeague").GetComponent<UISprite>();
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( leagueType );
		
		Transform GroupReset = ParentLeagueInfo.Find( "GroupReset" );
		Transform GroupStart = ParentLeagueInfo.Find( "GroupStart" );
		
		// Exactly one of the reset and start groups is visible. Battle info is filled only while
		// the start group is shown, since it reads the current match target.
		GroupReset.gameObject.SetActive( Singleton<PVPLeagueManager>.Instance.LeagueEnd );
		GroupStart.gameObject.SetActive( !Singleton<PVPLeagueManager>.Instance.LeagueEnd );

		if(!Singleton<PVPLeagueManager>.Instance.LeagueEnd)
			SetBattleInfo();
	}
	
	void SetMatchList()
	{
		// Fills the bracket rounds of 16, 8, 4 and 2 slots. Connector lines exist only for the
		// first three rounds.
		SetMatchItemChild( ParentMatchList.Find( "Group16" ), 16, 2 ); 
		SetMatchItemChild( ParentMatchList.Find( "Group8" ), 8, 4 );
		SetMatchItemChild( ParentMatchList.Find( "Group4" ), 4, 8 );
		SetMatchItemChild( ParentMatchList.Find( "Group2" ), 2, 16 );

		SetMatchLineChild( ParentMatchList.Find( "GroupLine16" ), 16, 2 );
		SetMatchLineChild( ParentMatchList.Find( "GroupLine8" ), 8, 4 );
		SetMatchLineChild( ParentMatchList.Find( "GroupLine4" ), 4, 8 );
	}
	
	void SetTopInfo()
	{
		// Re-shows the top bar, which UpdatePVPArenaInfo hides.
		ParentTopInfo.gameObject.SetActive( true );

		int score = 0;
		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete )
		{
			score = Singleton<PVPManager>.Instance.PVPScore;
		}
		else if( Singleton<PVPLeagueManager>.Instance.PrevEnterStage != -1 &&
		   		 Singleton<PVPLeagueManager>.Instance.PrevEnterScore != -1 &&
				 Singleton<PVPLeagueManager>.Instance.PrevEnterSeason == Singleton<PVPLeagueManager>.Instance.SeasonId )
		{
			score = (int)Singleton<PVPLeagueManager>.Instance.PrevEnterScore;
		}
		else 
		{
			score = Singleton<PVPManager>.Instance.PVPScore;
		}
		
		//< @ Level
		UILabel LabelLeague = ParentTopInfo.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName( score );
		
		//< @ Trophy
		UILabel LabelPoint = ParentTopInfo.Find("LabelPoint").GetComponent<UILabel>();
		LabelPoint.text = score.ToString();
	}

	void SetBackGroundLayer()
	{
		UISprite BackGround = ParentLeagueInfo.Find("BackgroundLayer").GetComponent<UISprite>();
		// Stages up to 4 use the default background, and stages 5 and up use the blue one.
		BackGround.spriteName = Singleton<PVPLeagueManager>.Instance.NowStage <= 4 ? "results_layerPopupBg" : "results_layerPopupBg_blue"; 
	}
	
	void SetBattleInfo()
	{
		Transform GroupStart = ParentLeagueInfo.Find( "GroupStart" );
		Transform BattleInfo = GroupStart.Find( "BattleInfo" );
		
		GalaxySlot UserInfo = Singleton<PVPLeagueManager>.Instance.GetUserSlotInfo();
		GalaxySlot MatchInfo = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo();
		
		SetBattleInfoChild( BattleInfo.Find( "LeftInfo" ), UserInfo );							
		SetBattleInfoChild( BattleInfo.Find( "RightInfo" ), MatchInfo );
	}
	
	void SetBattleInfoChild( Transform Parent, GalaxySlot SlotInfo )
	{
		UILabel LabelName = Parent.Find( "LabelName" ).GetComponent<UILabel>();
		// Puts the player's own slot on the left and the current opponent on the right, each
		// filled the same way by SetBattleInfoChild.
		LabelName.text = Util.GetStringTrimNull( SlotInfo.nickname, 0,0 );
		
		UISprite SprThumb = Parent.Find( "SprThumb" ).GetComponent<UISprite>();
		Character Char = SingletonBehaviour<DBManager>.Instance.GetCharacter((int)SlotInfo.card_id);
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( SprThumb, Char ,(int)SlotInfo.special_enchant_lv, true, null, SlotInfo.basic_skin, SlotInfo.special_skin );
		
		UISprite SprCapacity = Parent.Find( "SprTeamCapacity" ).GetComponent<UISprite>();
		
		// For the player's own slot, team capacity is computed locally from formation 5. Other
		// players use the ability value carried in their slot.
		if( SlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle )
		{
			int capacity = Singleton<TeamFormationManager>.Instance.GetFormation( 5 ).CalcTeamCapacity();
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity( SprCapacity, capacity );
		}
		else
		{
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity( SprCapacity, SlotInfo.ability );	
		}
	}
	
	
	/// <summary>
	/// Loops over every child, which must be named MatchList0 up to MatchList(n-1). A missing name
	/// makes Find return null and the chain throws. Child i shows the pair at index i*2, sides 0
	/// and 1. For example, Group8 child 2 reads GetSlotInfoByStep(8, 4, 0) and (8, 4, 1).
	/// </summary>
	void SetMatchItemChild( Transform Parent, int nStep, int nGroup )
	{
		for( int i = 0; i < Parent.childCount; i++ )
		{
			CPVPMatchItem PVPMatchItem = Parent.Find( string.Format( "MatchList{0}", i ) ).Find( "PVPMatchItem" ).GetComponent<CPVPMatchItem>();
			
			GalaxySlot SlotInfo0 = Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep( nStep, i * 2, 0 );
			GalaxySlot SlotInfo1 = Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep( nStep, i * 2, 1 );
			
			PVPMatchItem.SetPVPMatchItem( SlotInfo0, SlotInfo1 );
		}
	}
	
	void SetMatchLineChild( Transform Parent, int nStep, int nGroup )
	{
		for( int i = 0; i < Parent.childCount; i++ )
		{
			// Each MatchListLine child holds one of five line kinds, tried in this order, and the
			// first found is used. If none is present, GetComponent is called on null and throws.
			Transform LineTransform = Parent.Find( string.Format( "MatchListLine{0}", i ) ).Find( "PVPLineFinal" );
			if( LineTransform == null)
				LineTransform = Parent.Find( string.Format( "MatchListLine{0}", i ) ).Find( "PVPLongLineLeft" );
			if( LineTransform == null)
				LineTransform = Parent.Find( string.Format( "MatchListLine{0}", i ) ).Find( "PVPLongLineRight" );
			if( LineTransform == null)
				LineTransform = Parent.Find( string.Format( "MatchListLine{0}", i ) ).Find( "PVPLineLeft" );
			if( LineTransform == null)
				LineTransform = Parent.Find( string.Format( "MatchListLine{0}", i ) ).Find( "PVPLineRight" );

			CPVPLine PVPMatchLine = LineTransform.GetComponent<CPVPLine>();
			
			// Uses the same slot pairing as SetMatchItemChild, so a line and its match item show
			// the same two slots.
			GalaxySlot SlotInfo0 = Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep( nStep, i * 2, 0 );
			GalaxySlot SlotInfo1 = Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep( nStep, i * 2, 1 );
			
			PVPMatchLine.SetPVPMatchLine( SlotInfo0, SlotInfo1 );
		}
	}
	
	/// <summary>
	/// Destroys any previous instance at once so only one league reward popup exists. The new one
	/// is reparented, its scale is reset after the reparent, and it is left inactive for the popup
	/// queue to show. It sits 6 units along -z, while the away-win and promote popups sit at 3.
	/// </summary>
	public void AddLeagueRewardPopup()
	{
		if( LeagueRewardPopupObject != null )
		{
			DestroyImmediate( LeagueRewardPopupObject );
		}
		
		LeagueRewardPopupObject = Instantiate( PrefabRewardPopup ) as GameObject;
		LeagueRewardPopupObject.transform.parent = ParentLeaguePopup;
		LeagueRewardPopupObject.transform.localScale = Vector3.one;
		LeagueRewardPopupObject.transform.localPosition = Vector3.back * 6;
		LeagueRewardPopupObject.gameObject.SetActive( false );
		
		Singleton<CPVPPopListManager>.Instance.AddPopup( LeagueRewardPopupObject.GetComponent<CPVPRewardPopup>() );
	}
	
	public void AddAwayWinPopup()
	{
		if( AwayWinRewardPopupObject != null )
		{
			DestroyImmediate( AwayWinRewardPopupObject );
		}
		
		AwayWinRewardPopupObject = Instantiate( PrefabAwayWinPopup ) as GameObject;
		AwayWinRewardPopupObject.transform.parent = ParentLeaguePopup;
		AwayWinRewardPopupObject.transform.localScale = Vector3.one;
		AwayWinRewardPopupObject.transform.localPosition = Vector3.back * 3;
		AwayWinRewardPopupObject.gameObject.SetActive( false );
		
		Singleton<CPVPPopListManager>.Instance.AddPopup( AwayWinRewardPopupObject.GetComponent<CPVPAwayWinPopup>() );
	}
	
	public void AddPromoteRewardPopup()
	{
		if( PromoteRewardPopupObject != null )
		{
			DestroyImmediate( PromoteRewardPopupObject );
		}
		
		PromoteRewardPopupObject = Instantiate( PrefabPromoteRewardPopup ) as GameObject;
		PromoteRewardPopupObject.transform.parent = ParentLeaguePopup;
		PromoteRewardPopupObject.transform.localScale = Vector3.one;
		PromoteRewardPopupObject.transform.localPosition = Vector3.back * 3;
		PromoteRewardPopupObject.gameObject.SetActive( false );
		
		Singleton<CPVPPopListManager>.Instance.AddPopup( PromoteRewardPopupObject.GetComponent<PVPPromoteRewardPopup>() );
	}
	
	/// <summary>
	/// Requests ranking page 1 with type 0. The receiver is registered for each request and removed
	/// in the reply.
	/// </summary>
	void ShowPVPRankingBtnClick()
	{
		CS_GalaxyRank cs_packet = new CS_GalaxyRank();
		cs_packet.page = 1;
		cs_packet.type = 0;
		
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cs_packet );
	}
	
	/// <summary>
	/// Stores the page in the league manager before building the popup, which receives page, max
	/// page and type from the reply. Each reply creates a new popup that this class does not track.
	/// </summary>
	void OnRecv_SC_GalaxyRank( SC_GalaxyRank msg, int attachedInfoStartOffset )
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		Singleton<PVPLeagueManager>.Instance.SetCurrentPageRank( msg );

		GameObject RankingPopup = Instantiate( PrefabRankingPopup ) as GameObject;
		RankingPopup.transform.parent = ParentLeaguePopup;
		RankingPopup.transform.localScale = Vector3.one;
		RankingPopup.transform.localPosition = Vector3.zero;
		
		RankingPopup.GetComponent<CPVPRankingPopup>().SetPVPRank( msg.current_page, msg.max_page, msg.type );
	}
	
	void ShowRewardBtnClick()
	{
		GameObject RewardPopup = Instantiate( PrefabRewardInfoPopup ) as GameObject;
		RewardPopup.transform.parent = ParentLeaguePopup;
		RewardPopup.transform.localScale = Vector3.one;
		RewardPopup.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// With no globes left, a shop popup opens, and its NetworkReceiver is set to this object so
	/// OnRecv_SC_ShopGlobe here handles the purchase result. Otherwise the match start content is
	/// set and the current target's sid is sent. The reply goes to the GameListLEAGUE component on
	/// the gameList child whose name equals eCONTENT.PVP.ToString().
	/// </summary>
	void BattleStartBtnClick()
	{
		if( SingletonBehaviour<PlayerAssetManager>.Instance.Globe == 0 )
		{
			GameObject GlobeShopObject = Instantiate( PrefabGlobeShopPopup ) as GameObject;
			GlobeShopObject.transform.parent = ParentLeaguePopup;
			GlobeShopObject.transform.localScale = Vector3.one;
			GlobeShopObject.transform.localPosition = Vector3.back * 10;
			
			GlobeShopObject.GetComponent<CPVPGlobeShopPopup>().NetworkReceiver = this;
		}
		else
		{
			Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.PVP;
			Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.LEAGUE;
			GalaxySlot CurrMatchTarget = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo();
			
			CS_GalaxyMatchTarget cs_packet = new CS_GalaxyMatchTarget();
			cs_packet.target_sid = CurrMatchTarget.sid;
                                                                                                                                                                                                                                                                                                                                                                  
			GameListLEAGUE gameListLeague = MenuMain.instance.gameList.transform.Find(eCONTENT.PVP.ToString()).GetComponent<GameListLEAGUE>();
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_MATCH_TARGET, gameListLeague );
		
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cs_packet );
		}
	}

	/// <summary>
	/// Both branches open the same confirm box and differ only in text. A RemainResetTime of 0
	/// shows the free reset text, and any other value shows the paid text.
	/// </summary>
	public void BattleResetBtnClick()
	{
		if(Singleton<PVPLeagueManager>.Instance.RemainResetTime == 0)
		{
			MsgBoxManager.Instance.MsgBox2Btn.Open( SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title"), SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_reset_popup_free"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"), SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), new System.Action(ActionResetOK), null, null );
		}
		else
		{
			MsgBoxManager.Instance.MsgBox2Btn.Open( SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title"), SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_reset_popup_pay"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"), SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), new System.Action(ActionResetOK), null, null );
		}
	}

	void ActionResetOK()
	{
		CS_GalaxyLeagueReset cs_packet = new CS_GalaxyLeagueReset();
		// is_pay is read again at confirm time, not when the box opened: 0 when RemainResetTime is
		// 0, otherwise 1.
		cs_packet.is_pay = Singleton<PVPLeagueManager>.Instance.RemainResetTime==0?(byte)0:(byte)1;
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cs_packet );
	}

	/// <summary>
	/// The reset reply starts a second round trip. The full league info is requested, and
	/// OnRecv_SC_GalaxyInfo stores it and redraws.
	/// </summary>
	void OnRecv_SC_GalaxyLeagueReset( SC_GalaxyLeagueReset msg )
	{
		Debug.Log("NetworkManaer SC_GalaxyLeagueReset");
		
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, this );
		
		CS_GalaxyInfo cs_packet = new CS_GalaxyInfo();
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_INFO, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cs_packet );
	}

	void OnRecv_SC_GalaxyInfo( SC_GalaxyInfo msg )
	{
		Debug.Log("NetworkManaer SC_GalaxyInfo");
		
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_INFO, this );
		
		Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo( msg );
		UpdatePVPLeagueInfo();
	}
	
	/// <summary>
	/// Result 0 reports a completed charge, 1 an existence error, and 2 offers the cash shop. Any
	/// other result shows nothing.
	/// </summary>
	void OnRecv_SC_ShopGlobe( SC_ShopGlobe msg )
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_SHOP_GLOBE, this );
		
		if( msg.result == 0 )
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_pvp_battleball_charge_start", "ui_pvp_battleball_complete", null, null, false );
		}
		else if( msg.result == 1 )
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_pvp_battleball_charge_start", "ui_pvp_battleball_existence_error", null, null, false );
		}
		else if( msg.result == 2 )
		{
			MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash( "ui_pvp_battleball_charge_start", "ui_cashshop_chrono_progress" );
		}
	}
	
	/// <summary>
	/// Waits one frame so the scroll is set after the panel activations made in the same frame by
	/// UpdatePVPLeagueInfo. The same vertical amount is then applied twice, the second time with
	/// the last argument true.
	/// </summary>
	IEnumerator UpdateScrollPos()
	{
		yield return null;
		
		UIDraggablePanel MatchListDragPanel = ParentMatchList.GetComponent<UIDraggablePanel>();
		
		var GroupLerpValue =  GetUserGroupPos();
		
		MatchListDragPanel.SetDragAmount( 0, GroupLerpValue, false );
		MatchListDragPanel.SetDragAmount( 0, GroupLerpValue, true );
	}
	
	/// <summary>
	/// Each floor moves the scroll by 1/(3*2), about 0.1667. Floor 2 gives 0.333, which is mirrored
	/// to 0.667 when the player's slot index is 8 or higher. Floor 3 gives 0.5 on either side.
	/// </summary>
	float GetUserGroupPos()
	{		
		const float fEachValue = 1f / (c_nMaxFloor * 2);
		
		float PosValue = fEachValue * Singleton<PVPLeagueManager>.Instance.NowLeagueFloor;
			
		if( Singleton<PVPLeagueManager>.Instance.GetUserSlotIndex() > 7 )
		{
			PosValue = 1 - PosValue;
		}
		
		return PosValue;
	}	
	
	/// <summary>
	/// Unloads the PVP subscene and restores the main menu state, button lock, arrow, top info and
	/// page that were changed on entry. It removes this object from the back-button list, clears
	/// the match start content and reinitializes both PVP managers, so the next visit starts from
	/// empty data.
	/// </summary>
	public void BackBtnClick()
	{
		SubSceneManager.Instance.UnloadSubScene( eSUBSCENE.PVP, true );
		
		MenuMain.instance.eGameContent = eCONTENT.NOTHING;
		MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
		MenuMain.instance.SetShowParentBackGround( true );
		MenuMain.instance.subContentsMenuBg.SetActive( true );
		MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
		//< @ 버튼 Enable
		MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
		MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
		MenuMain.instance.rightArrow.SetActive(true);
		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(true);
		MenuMain.instance.pageObj.GetComponent<MainPage>().SetShow(true);
		
		AppBackButtonManager.Instance.RemoveObject( this );
		
		Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NOTHING;
		Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.NOTHING;
		Singleton<PVPLeagueManager>.Instance.Initialize();
		Singleton<PVPArenaManager>.Instance.Initialize();
	}

#region ArenaBox

	/// <summary>
	/// Acts only when this tab becomes checked while the other mode is active. It flips PVPType and
	/// asks the PVP manager to request info, and the reply handlers in this class then redraw. The
	/// checked tab hides its own gray bar and fades in the other tab's bar.
	/// </summary>
	void ArenaRadioStateChange( bool state )
	{
		//< @ Check 되어 activeChange
		if( state == true && Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.LEAGUE )
		{
			Singleton<PVPManager>.Instance.PVPType = ePVPTYPE.ARENA;
			Singleton<PVPManager>.Instance.SendPVPInfoMsg( this );
		}

		if(state)
		{
			SprArenaGrayBar.enabled = false;
			SprLeagueGrayBar.enabled = true;
			SprLeagueGrayBar.GetComponent<TweenAlpha>().Initialize();
			SprLeagueGrayBar.GetComponent<TweenAlpha>().Play(true);
		}
	}
	
	/// <summary>
	/// Mirrors ArenaRadioStateChange for the league tab.
	/// </summary>
	void LeagueRadioStateChange( bool state )
	{
		//< @ Check 되어 activeChange
		if( state == true && Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.ARENA )
		{
			Singleton<PVPManager>.Instance.PVPType = ePVPTYPE.LEAGUE;
			Singleton<PVPManager>.Instance.SendPVPInfoMsg( this );
		}
		
		if(state)
		{
			SprArenaGrayBar.enabled = true;
			SprLeagueGrayBar.enabled = false;
			SprArenaGrayBar.GetComponent<TweenAlpha>().Initialize();
			SprLeagueGrayBar.GetComponent<TweenAlpha>().Initialize();
			SprArenaGrayBar.GetComponent<TweenAlpha>().Play(true);
		}
	}
	
	/// <summary>
	/// Passes the attached data offset with the message so the arena manager can parse it, then
	/// redraws.
	/// </summary>
	void OnRecv_SC_ArenaInfo( SC_ArenaInfo msg , int attachedInfoStartOffset)
	{
		Debug.Log("NetworkManaer SC_ArenaInfo");
		
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_ARENA_INFO, this );
		
		Singleton<PVPArenaManager>.Instance.SetPVPArenaInfo( msg , attachedInfoStartOffset );
		UpdatePVPArenaInfo();
	}

	/// <summary>
	/// Hides the league-only top bar as well as the league panel.
	/// </summary>
	public void UpdatePVPArenaInfo()
	{
		ParentPVPArena.gameObject.SetActive( true );
		ParentPVPLeague.gameObject.SetActive( false );
		ParentTopInfo.gameObject.SetActive( false );

		BtnRadioArena.isChecked = true;
		BtnRadioLeague.isChecked = false;

		PVPArenaUserInfo.SetPVPArenaUserInfo();
		SetPVPArenaItemList();
	}
	
	/// <summary>
	/// Item i is bound to ArenaPlayerList[i]. The manager's list must have at least as many entries
	/// as PVPArenaItemList, or indexing throws.
	/// </summary>
	void SetPVPArenaItemList()
	{
		GameListLEAGUE gameListLeague = MenuMain.instance.gameList.transform.Find(eCONTENT.PVP.ToString()).GetComponent<GameListLEAGUE>();

		for(int i =0; i<PVPArenaItemList.Length; i++)
		{
			CPVPArenaItem ArenaItem = PVPArenaItemList[i];
			ArenaItem.SetArenaItem( Singleton<PVPArenaManager>.Instance.ArenaPlayerList[i], this , gameListLeague);
		}
	}
	
	void ArenaRefreshBtnClick()
	{
		MsgBoxManager.Instance.MsgBoxYN.Open( OkArenaRefresh, "ui_pvp_arena_title", "ui_pvp_arena_list_refresh_word" );
	}
	
	/// <summary>
	/// Registers the receiver before sending so the reply is not missed.
	/// </summary>
	void OkArenaRefresh()
	{
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_ARENA_REFRESH, this );
		CS_ArenaRefresh cs_packet = new CS_ArenaRefresh();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cs_packet );
	}
	
	/// <summary>
	/// Only error code 1 shows a notice. Other codes produce no message here.
	/// </summary>
	public void OnRecv_SC_ArenaRefresh( SC_ArenaRefresh msg )
	{
		if(msg.error_code == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_arena_title", "ui_battleresult_love_error", null, null, false);
		}
	}

	/// <summary>
	/// Arena popups are parented under ParentArenaPopup, not the league popup root, 10 units along
	/// -z.
	/// </summary>
	void VictoriesInfoBtnClick()
	{
		GameObject RewardPopup = Instantiate( PrefabArenaVictoriesPopup ) as GameObject;
		RewardPopup.transform.parent = ParentArenaPopup;
		RewardPopup.transform.localScale = Vector3.one;
		RewardPopup.transform.localPosition = Vector3.back * 10;
	}
	
#endregion

	/// <summary>
	/// Only error code 0 marks the previous season reward as claimed. SetRewardStateType then stops
	/// the button's pulse.
	/// </summary>
	void OnRecv_SC_GalaxySeasonReward( SC_GalaxySeasonReward msg )
	{
		if( msg.error_code == 0 )
		{
			Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward = true;
			
			SetRewardStateType();
		}
	}
}
