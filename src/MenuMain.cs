using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hub of the "main" scene. The scene is three pages side by side on the MainBackground (BATTLE:
/// the game contents, MAIN: home, MANAGE: the management sub scene); MenuMain tracks the page
/// shown, opens the game lists, the shops and the screens loaded as sub scenes, and holds the
/// panels those sub scenes hand in while they are loaded (null otherwise).
/// Back goes from the screen opened last to the game list step before, then to the home page.
/// </summary>
public class MenuMain : MonoBehaviour
{
	public static MenuMain instance { get; private set; }

	#region Scene objects
	// Roots: full screens (shops, gacha, card management) load under AnchorTrans and hide
	// MainSceneRootTrans; the other screens load under MainSceneRootTrans.
	public Transform AnchorTrans;
	public Transform MainSceneRootTrans;

	public GameObject background;			// MainBackground with its UIDraggablePanel: the three pages
	public GameObject pageObj;				// MainPage: the overlay of each page
	public GameObject MainTopUserInfo;		// TopUserInfo
	public GameObject leftMenus;			// MainMenus
	public GameObject centerMenus;			// MainMenus of the home page
	public GameObject centerMenuCharacter;	// the heroine, one child per eDEFAULTCARD name and EVENT
	public GameObject rightArrow;
	public GameObject gameContents;			// MenuContents: the content buttons of the BATTLE page
	public GameObject gameList;				// one GameList child per eCONTENT name
	public GameObject subContentsMenuBg;	// SubContentsMenuBackground behind the game lists
	public GameObject eventBanner;			// EventBanner
	public GameObject ScreenCover;
	public GameObject BuffItemListObject;	// CMainBuffItemList
	public GameObject ChatServerBroken;

	public NoticeBubble NoticeBubble;
	public GiftBoxBehaviour GiftBox;
	public PackageNoticeBehaviour PackageNotice;
	public ThirtyDaysPackageNoticeBehaviour ThirtyDaysPackageNotice;
	public EmblemBehaviour m_ClubEmblem;
	public ShopSubMenu m_ShopSubMenu;
	public CardManageSubMenu m_CardManageSubMenu;
	public MatchRankingPopup m_MatchRankingPopup;
	public DailyEventPopup m_DailyEventPopup;
	public QuietDailyEventPopup m_QuietDailyEventPopup;
	public NewuserRewardNoticePopup m_NewuserRewardNoticePopup;
	public RankupRewardNoticePopup m_RankupRewardNoticePopup;
	public OptionInfoPopup m_OptionInfoPopup;
	public GameGuidePopup m_GameGuidePopup;

	// Prefabs
	public GameObject GameChapterListItem;
	public GameObject GameMatchListItem;
	public GameObject AllStarRoomListItem;
	public GameObject MainMatchRewardPopupPrefab;
	public GameObject LeagueOpenEffectPrefab;
	#endregion

	#region Panels of loaded sub scenes
	public TransferMarketPanel TransferMarketPanel { get; set; }
	public CollectionPanel CollectionPanel { get; set; }
	public MailPanel MailPanel { get; set; }
	public FriendListPanel FriendListPanel { get; set; }
	public ProfileInfoPopup ProfileInfoPopup { get; set; }
	public SponsorMissionUI SponsorMissionObjectUI { get; set; }
	public ManagerUseSkillPopup ManagerUseSkillPopup { get; set; }
	public AllStarRoomPanel AllStarRoomPanel { get; set; }
	public ClubMainPanel ClubMainPanel { get; set; }
	public SkinStoreMain SkinStore { get; set; }
	public SelectItemPanel SelectItemPanel { get; set; }
	public MsgBoxRecall MsgBoxRecall { get; set; }
	public MsgBoxMainStore MsgBoxMainStore { get; set; }
	public MsgBoxBonusPackage MsgBoxBonusPackage { get; set; }
	public MsgBoxMonthlyPackage MsgBoxMonthlyPackage { get; set; }
	public MsgBoxDailyPackage MsgBoxDailyPackage { get; set; }
	public MsgBox1YearPackage MsgBox1YearPackage { get; set; }
	public MsgBox30DaysPackage MsgBox30DaysPackage { get; set; }
	public MsgBoxBeginnerPackage MsgBoxBeginnerPackage { get; set; }
	public MsgBoxReleasePackage MsgBoxReleasePackage { get; set; }
	public MainBattleTeamFormationView teamformationView { get; set; }
	public GameObject HideBlackPanel { get; set; }
	#endregion

	public eMAINPAGE CurPage { get; private set; }
	public eCONTENT eGameContent { get; set; }
	public GameList CurGameList { get; private set; }

	// Screens opened through MenuMain, the last one on top; back closes them in turn.
	private List<eSUBSCENE> m_OpenedSubScenes = new List<eSUBSCENE>();

	void Awake()
	{
		instance = this;
		CurPage = eMAINPAGE.MAIN;
		eGameContent = eCONTENT.NOTHING;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// Sets up the home page, then either runs the tutorial or shows the waiting popups (package
	/// offers, then the friend points box, which chains to the daily and reward notices).
	/// </summary>
	void Start()
	{
		// Back from a PvP match: the BATTLE page, and the PvP screen again (arena or league, as left).
		MatchManager match = Singleton<MatchManager>.Instance;
		// Back from a club war's match: the club screen's war tab.
		bool backFromClub = match.IsDirectClubPageByPVPClub();
		bool backFromPvp = !backFromClub && match.IsDirectBattlePageByLeague();
		// Back from a story, special or colosseum match: the BATTLE page, and the list it was started from.
		bool backFromList = match.IsDirectBattlePageByNormalMatch() || match.IsDirectBattlePageByColosseum();
		if (backFromPvp || backFromList)
		{
			CurPage = eMAINPAGE.BATTLE;
			background.GetComponent<MainBackground>().page = (int)CurPage;
		}
		movePage(CurPage, null, false, null);
		SetClubEmblem();
		if (backFromPvp)
		{
			gameContents.GetComponent<MenuContents>().setClose();
			Singleton<PVPManager>.Instance.SendPVPInfoMsg(gameList.transform.Find(eCONTENT.PVP.ToString()).GetComponent<GameList>());
		}
		if (backFromClub)
			ShowClub(true, ClubMainPanel.eClubTabType.MATCH);
		if (backFromList)
		{
			gameContents.GetComponent<MenuContents>().setClose();
			SetGameList(match.m_PlayStartContent, SingletonBehaviour<DBManager>.Instance.GetGameChapter(match.m_PlayStartChapterId, match.m_PlayStartContent, match.CurrentMode), match.m_PlayStartChapterType);
		}
		// The buffs running (they may have come before this scene).
		SingletonBehaviour<PlayerAssetManager>.Instance.UpdateBuffItem();

		TutorialManager tutorial = SingletonBehaviour<TutorialManager>.Instance;
		if (tutorial.IsProgressTutorial(eTutorialType.NORMAL))
		{
			// Back from a tutorial match: the tutorial goes on at its next step; the event match's steps end with
			// the match (its keeper's step may still wait, see README), so at least at STEP_EVENTMATCH7, the main page's.
			tutorial.Initialize();
			tutorial.SetTutorialStep(eTutorialType.NORMAL, Math.Max(tutorial.m_NormalCurrentStep + 1, (int)eTutorialStep.STEP_EVENTMATCH7));
		}
		else if (!tutorial.IsCompleteNormalStep())
		{
			// First time here with the tutorial unfinished: it starts (or resumes at the saved step; one the event match
			// saved at its end resumes past the match's steps, as back from the match: at least at STEP_EVENTMATCH7).
			tutorial.CreateTutorialNormalSystem();
			tutorial.Initialize();
			int step = Math.Max(1, tutorial.m_NormalCurrentStep);
			tutorial.SetTutorialStep(eTutorialType.NORMAL, step > (int)eTutorialStep.STEP_EVENTMATCH1 ? Math.Max(step, (int)eTutorialStep.STEP_EVENTMATCH7) : step);
		}
		else if (Singleton<CashPriceManager>.Instance.IsNeedPackagePopupOpen)
		{
			Singleton<CashPriceManager>.Instance.OpenPackagePopup();
		}
		else
		{
			MsgBoxManager.Instance.MsgBoxFP.Open();
		}

		// What other scenes left for the main page (OpenBuyCashPage, CheckInventory, ...).
		Singleton<MsgOverScenesManager>.Instance.PopAllMsg(gameObject);

		// A match result the servers didn't answer is sent again; its reply shows the rewards here.
		match.SendCompleteFailMsg();
	}

	/// <summary>
	/// Left by the battle result: shows the storage box if the cards are over the limit.
	/// </summary>
	void CheckInventory()
	{
		MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open();
	}

	/// <summary>
	/// Left by the battle result when a powerful enemy appeared: opens the room creation for it.
	/// </summary>
	void StartAllStarMatchCreate()
	{
		AllStarRoomPanelExt.OpenForCreateRoomSafe(AllStarRoomPanel, Singleton<FlagManager>.Instance.PowerfulEnemyMatchID, Singleton<FlagManager>.Instance.RaidLevel, Singleton<FlagManager>.Instance.IsEntryHero);
	}

	#region Pages

	/// <summary>
	/// Shows page: its overlay, its menus or sub scene (onSubSceneLoadComplete gets the management
	/// sub scene) and its music. bMoveBackground also scrolls the background to it; onMoved runs
	/// at the end.
	/// </summary>
	public void movePage(eMAINPAGE page, Action<SubScene> onSubSceneLoadComplete, bool bMoveBackground, Action onMoved)
	{
		CurPage = page;
		if (bMoveBackground)
			background.GetComponent<MainBackground>().setPage((int)page, true);

		pageObj.GetComponent<MainPage>().setPage((int)page);
		rightArrow.SetActive(page != eMAINPAGE.MANAGE);

		switch (page)
		{
		case eMAINPAGE.BATTLE:
			gameContents.GetComponent<MenuContents>().init();
			break;
		case eMAINPAGE.MAIN:
			centerMenus.GetComponent<MainMenus>().setUp();
			SetMainHeroinSprite();
			// The servers' notices, asked for again at most once a minute.
			bool bCompleteCoolTm = SingletonBehaviour<NetworkManager>.Instance.IsTmReqMainPageMsgs();
			NoticeBubble.RefreshNoticeList(bCompleteCoolTm);
			if (bCompleteCoolTm)
				SingletonBehaviour<NetworkManager>.Instance.ResetTmReqMainPageMsgs();
			SingletonBehaviour<TutorialManager>.Instance.ExecuteTrigger();
			break;
		case eMAINPAGE.MANAGE:
			ManagementMainExt.OpenSafe(ManagementMain.Instance, onSubSceneLoadComplete);
			break;
		}

		CSoundManager.Instance.PlayBGM((int)CurPage);

		if (onMoved != null)
			onMoved();
	}

	/// <summary>
	/// Takes down what page showed before another page is moved to.
	/// </summary>
	public void closeMenu(eMAINPAGE page)
	{
		switch (page)
		{
		case eMAINPAGE.BATTLE:
			gameContents.GetComponent<MenuContents>().setClose();
			break;
		case eMAINPAGE.MAIN:
			centerMenus.GetComponent<MainMenus>().setDown();
			break;
		case eMAINPAGE.MANAGE:
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MANAGEMENT, true);
			break;
		}
	}

	/// <summary>
	/// Scrolls to page and moves to it, as a drag would.
	/// </summary>
	private void ChangePage(eMAINPAGE page)
	{
		MainBackground mainBackground = background.GetComponent<MainBackground>();
		if (mainBackground.OnAfterChangePage((int)page, null))
			mainBackground.setPage((int)page, true);
	}

	public void RightArrowClick()
	{
		if (CurPage + 1 < eMAINPAGE.MAX)
			ChangePage(CurPage + 1);
	}

	/// <summary>
	/// Hides or shows the overlay of the page shown (while a shop page covers it).
	/// </summary>
	public void ShowCurPage(bool bShow)
	{
		pageObj.GetComponent<MainPage>().SetShow(bShow);
	}

	/// <summary>
	/// Hides or shows the pages behind a full view (the team view).
	/// </summary>
	public void SetShowParentBackGround(bool bShow)
	{
		background.SetActive(bShow);
	}

	public void SetScreenCover(bool bCover)
	{
		ScreenCover.SetActive(bCover);
	}

	/// <summary>
	/// Closes the shop and card management sub menus.
	/// </summary>
	public void SetPopupMenuUnShow()
	{
		m_ShopSubMenu.Open(false);
		m_CardManageSubMenu.Open(false);
	}

	/// <summary>
	/// Back: closes the screen opened last through MenuMain; else steps back in the game list
	/// shown; else returns to the home page.
	/// </summary>
	public void onGotoBack()
	{
		m_OpenedSubScenes.RemoveAll(scene => SubSceneManager.Instance.GetLoadedSubScene(scene) == null);
		if (m_OpenedSubScenes.Count > 0)
		{
			CloseSubScene(m_OpenedSubScenes[m_OpenedSubScenes.Count - 1]);
		}
		else if (eGameContent != eCONTENT.NOTHING && CurGameList != null)
		{
			CurGameList.MainBackBtnClick();
		}
		else if (CurPage != eMAINPAGE.MAIN)
		{
			ChangePage(eMAINPAGE.MAIN);
		}
	}

	/// <summary>
	/// Home: closes every screen opened through MenuMain and the game list, then shows the home
	/// page.
	/// </summary>
	public void onGoToMain()
	{
		for (int i = m_OpenedSubScenes.Count - 1; i >= 0; i--)
			CloseSubScene(m_OpenedSubScenes[i]);

		if (eGameContent != eCONTENT.NOTHING && CurGameList != null)
		{
			MainBattleTeamFormationViewExt.setCloseSafe(teamformationView);
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
			CurGameList.DeleteItemList();
			CurGameList.gameObject.SetActive(false);
			AppBackButtonManager.Instance.RemoveObject(CurGameList);

			eGameContent = eCONTENT.NOTHING;
			SetShowParentBackGround(true);
			subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
			eventBanner.GetComponent<EventBanner>().setClose();
			background.GetComponent<MainBackground>().isLock = false;
			leftMenus.GetComponent<MainMenus>().setUp();
		}

		if (CurPage != eMAINPAGE.MAIN)
			ChangePage(eMAINPAGE.MAIN);
	}

	/// <summary>
	/// A full screen (card management, gacha, store) has closed and the main scene shows again.
	/// </summary>
	public void OnComeBack()
	{
		SetMainHeroinSprite();
		if (CurPage == eMAINPAGE.MAIN)
			SingletonBehaviour<TutorialManager>.Instance.ExecuteTrigger();
	}

	#endregion

	#region Game lists

	/// <summary>
	/// Opens the game list of eContent (the GameList child named after it) on chapterData: the
	/// pages stop paging, the left menus go down and the list background comes up.
	/// </summary>
	public void SetGameList(eCONTENT eContent, Chapter chapterData = null, eCHAPTER eChapterType = eCHAPTER.NOTHING, bool bNewChapter = false)
	{
		eGameContent = eContent;
		background.GetComponent<MainBackground>().isLock = true;
		leftMenus.GetComponent<MainMenus>().setDown();
		subContentsMenuBg.SetActive(true);
		subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setOpen();

		CurGameList = gameList.transform.Find(eContent.ToString()).GetComponent<GameList>();
		CurGameList.gameObject.SetActive(true);
		CurGameList.InitGameList();
		CurGameList.SetGameList(chapterData, eChapterType, bNewChapter);
	}

	public void ShowMatchRankingPopup(bool bShow, Chapter chapterData)
	{
		m_MatchRankingPopup.gameObject.SetActive(bShow);
		if (bShow)
			m_MatchRankingPopup.SetPopup(chapterData);
	}

	public void StartLeagueOpenEffect(GameListNORMAL gameListNormal)
	{
		CreateOpenEffect().PlayLeagueOpenEffect(gameListNormal, EndOpenEffect);
	}

	public void StartQuestOpenEffect(GameListSPECIAL gameListSpecial)
	{
		CreateOpenEffect().PlayQuestOpenEffect(gameListSpecial, EndOpenEffect);
	}

	/// <summary>
	/// The effect covers the screen and holds the back key while it plays, and destroys itself at
	/// the end.
	/// </summary>
	private LeagueOpenEffect CreateOpenEffect()
	{
		GameObject effect = Instantiate(LeagueOpenEffectPrefab) as GameObject;
		effect.transform.parent = AnchorTrans;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
		return effect.GetComponent<LeagueOpenEffect>();
	}

	private void EndOpenEffect()
	{
		SetScreenCover(false);
		AppBackButtonManager.Instance.Waiting = false;
	}

	/// <summary>
	/// The match reward popup, for MainDirectShowPopupManager to show in turn.
	/// </summary>
	public GameObject CreateMainMatchRewardPopup()
	{
		GameObject popup = Instantiate(MainMatchRewardPopupPrefab) as GameObject;
		popup.transform.parent = AnchorTrans;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;
		return popup;
	}

	#endregion

	#region Screens (sub scenes)

	/// <summary>
	/// Loads scene under the main scene root and remembers it for back.
	/// </summary>
	private void OpenSubScene(eSUBSCENE scene, object subData = null)
	{
		SubSceneManager.Instance.RemoveSubSceneSubData(scene);
		if (subData != null)
			SubSceneManager.Instance.AddSubSceneSubData(scene, subData);

		m_OpenedSubScenes.Remove(scene);
		m_OpenedSubScenes.Add(scene);
		SubSceneManager.Instance.LoadSubScene(scene, MainSceneRootTrans);
	}

	private void CloseSubScene(eSUBSCENE scene)
	{
		m_OpenedSubScenes.Remove(scene);
		SubSceneManager.Instance.UnloadSubScene(scene, true);
	}

	public void ShowTransferMarket(TransferMarketPanel.eTransferMarketType marketType)
	{
		OpenSubScene(eSUBSCENE.TRANSFER_MARKET, (int)marketType);
	}

	/// <summary>
	/// The collection list has come: true opens the collection screen, false closes it.
	/// </summary>
	public void ShowCollection(bool bShow)
	{
		if (bShow)
			OpenSubScene(eSUBSCENE.COLLECTION);
		else
			CloseSubScene(eSUBSCENE.COLLECTION);
	}

	public void ShowClub(bool bShow, ClubMainPanel.eClubTabType tabType = ClubMainPanel.eClubTabType.MAX)
	{
		if (bShow)
		{
			SubScene_Club.OpenTapType = tabType;
			OpenSubScene(eSUBSCENE.CLUB);
		}
		else
		{
			CloseSubScene(eSUBSCENE.CLUB);
		}
	}

	/// <summary>
	/// Asks for the sponsors' missions; SC_SponsorList opens the sponsor screen with them.
	/// </summary>
	public void SponsorBtnClick()
	{
		Singleton<SponsorManager>.Instance.m_bReqShowPopup = true;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_SponsorList());
	}

	/// <summary>
	/// Opens the club screen: the player's club, or the club list without one.
	/// </summary>
	public void ClubBtnClick()
	{
		ShowClub(true);
	}

	public void ShowSponsorMissionPopup(bool bShow)
	{
		if (bShow)
			OpenSubScene(eSUBSCENE.SPONSOR);
		else
			CloseSubScene(eSUBSCENE.SPONSOR);
	}

	/// <summary>
	/// Asks for the player's own profile; SC_Profile opens the profile screen with it.
	/// </summary>
	public void ProfileBtnClick()
	{
		CS_Profile sendMsg = new CS_Profile();
		sendMsg.target_sid = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
		sendMsg.order_sid = sendMsg.target_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
	}

	/// <summary>
	/// The options: their parent object shows and the popup moves in.
	/// </summary>
	public void OptionBtnClick()
	{
		m_OptionInfoPopup.m_Parent.SetActive(true);
		m_OptionInfoPopup.ShowOptionPopup(true);
	}

	/// <summary>
	/// The game guide, on its menu of categories: a new copy of the scene's popup each time, as its
	/// close destroys it (and its atlases with it).
	/// </summary>
	public void GameGuideBtnClick()
	{
		GameObject popup = NGUITools.AddChild(m_GameGuidePopup.transform.parent.gameObject, m_GameGuidePopup.gameObject);
		popup.name = m_GameGuidePopup.name;
		popup.SetActive(true);
	}

	/// <summary>
	/// Opens the mail screen; its read tab asks for the mails.
	/// </summary>
	public void MailBtnClick()
	{
		OpenSubScene(eSUBSCENE.MAIL);
	}

	/// <summary>
	/// Asks for the friend list; the friend screen opens on its list tab with it.
	/// </summary>
	public void FriendBtnClick()
	{
		Singleton<FriendListManager>.Instance.ReqFriendList(false, () =>
		{
			SubScene_Friend.OpenFunc = panel => panel.Open(true, FriendListPanel.FriendListState.MANAGEMENT);
			OpenSubScene(eSUBSCENE.FRIEND);
		});
	}

	/// <summary>
	/// Asks for the draw page; SC_Gacha_Page opens the gacha screen with it.
	/// </summary>
	public void GachaBtnClick()
	{
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_Gacha_Page());
	}

	/// <summary>
	/// Asks for the collection list; SC_CollectionList opens the collection screen with it.
	/// </summary>
	public void CollectionBtnClick()
	{
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_CollectionList());
	}

	/// <summary>
	/// The suit equip selection for the club suit suitKey, over the whole main scene.
	/// </summary>
	public void OpenSuitEquipSelection(int suitKey)
	{
		SubSceneManager.Instance.RemoveSubSceneSubData(eSUBSCENE.SUIT_EQUIP_SELECTION);
		SubSceneManager.Instance.AddSubSceneSubData(eSUBSCENE.SUIT_EQUIP_SELECTION, suitKey);
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.SUIT_EQUIP_SELECTION, AnchorTrans, null, MainSceneRootTrans.gameObject);
	}

	/// <summary>
	/// The manager skill popup of the management page.
	/// </summary>
	public void OpenManagerUseSkillPopup(int charID, int charLv, int skID, int skLv)
	{
		ManagerUseSkillPopup.Open(charID, charLv, skID, skLv);
	}

	/// <summary>
	/// The card management menu (formation, enchant, evolution, sell, spirit stones) opens or closes.
	/// </summary>
	public void CardManageBtnClick()
	{
		m_CardManageSubMenu.Toggle();
	}

	public void OpenBuyCashPage()
	{
		m_ShopSubMenu.OpenBuyCashPage();
	}

	public void OpenBuyGoldPage()
	{
		m_ShopSubMenu.OpenBuyGoldPage();
	}

	/// <summary>
	/// Opens the chat once the chat server is connected. Not during a tutorial.
	/// </summary>
	public void ChatBtnClick()
	{
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial())
			return;

		SingletonBehaviour<ChatNetworkManager>.Instance.InitChat(() =>
		{
			MsgBoxManager.Instance.ChatPopup.Open(true, eClubWarItemType.MAX);
		});
	}

	#endregion

	#region Notice popups (each shows only when it has something new)

	public void OpenDailyEventPopup()
	{
		if (m_DailyEventPopup.IsValidShowDailyEvent(true))
			m_DailyEventPopup.gameObject.SetActive(true);
	}

	public void OpenQuietDailyEventPopup()
	{
		if (m_QuietDailyEventPopup.IsValidShowDailyEvent(true))
			m_QuietDailyEventPopup.gameObject.SetActive(true);
	}

	public void OpenNewuserRewardNoticePopup()
	{
		if (m_NewuserRewardNoticePopup.IsValidShow())
			m_NewuserRewardNoticePopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// bDirectClick opens it from its button whatever was seen before.
	/// </summary>
	public void OpenRankRewardNoticePopup(bool bDirectClick)
	{
		m_RankupRewardNoticePopup.DirectClick = bDirectClick;
		if (bDirectClick || m_RankupRewardNoticePopup.IsValidShow())
			m_RankupRewardNoticePopup.gameObject.SetActive(true);
	}

	#endregion

	#region Home page

	/// <summary>
	/// During the fool's day event the home page shows an event heroine.
	/// </summary>
	public bool IsEventMainHeroine()
	{
		return SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.FOOLDAY, SingletonBehaviour<NetworkManager>.Instance.GetNowServerTime())
			&& SingletonBehaviour<DBManager>.Instance.FoolDayHeroineList.Count > 0;
	}

	/// <summary>
	/// Shows the heroine of the player's default card, or during the event the event heroine
	/// (eventHeroine, or one picked at random) with her lines in the notice bubble.
	/// </summary>
	public void SetMainHeroinSprite(FoolDayHeroine eventHeroine = null)
	{
		if (IsEventMainHeroine())
		{
			if (eventHeroine == null)
			{
				List<FoolDayHeroine> heroines = SingletonBehaviour<DBManager>.Instance.FoolDayHeroineList;
				eventHeroine = heroines[UnityEngine.Random.Range(0, heroines.Count)];
			}
			UIUtil.ActivateChildWithName(centerMenuCharacter.transform, "EVENT");
			NoticeBubble.SetEventHeroineNoticeList(eventHeroine);
		}
		else
		{
			UIUtil.ActivateChildWithName(centerMenuCharacter.transform, ((eDEFAULTCARD)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard).ToString());
		}
	}

	/// <summary>
	/// The emblem of the player's club, hidden without a club.
	/// </summary>
	public void SetClubEmblem()
	{
		bool isClub = Singleton<ClubManager>.Instance.IsMyClubExist;
		m_ClubEmblem.gameObject.SetActive(isClub);
		if (isClub)
			m_ClubEmblem.SetData(Singleton<ClubManager>.Instance.MyClub.Club);
	}

	#endregion
}
