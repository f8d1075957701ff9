/*
 * Runs the colosseum screens in two modes, ORG and EXT. The current panel is kept in
 * ColosseumStep, and the mode is kept in ColosseumManager.LastVisitType. Each server info reply
 * (SC_ColosseumInfo or SC_Hope_Info) fills the matching manager, switches which of the two list
 * panels is visible and adds this object to the app back-button manager. The start buttons check
 * the spirit cost, record the play-start content in MatchManager, set the inherited chapter and
 * match fields and then load the match-info subscene. Each reply handler unregisters itself, so
 * MainBackBtnClick registers the receiver again before it sends each new info request.
 */
using UnityEngine;

public class GameListCOLOSSEUM : GameList
{
    /// <summary>
    /// AppBackButtonClick treats the first two steps as top-level panels that close the whole
    /// screen. It passes the other three to MainBackBtnClick.
    /// </summary>
    private enum eSTEP
    {
        COLOSSEUMINFO	= 0,	/// < COLOSSEUMINFO Panel
        COLOSSEUMEXTINFO,	/// < COLOSSEUMEXTINFO Panel
        MATCHINFO,		/// < Match info Panel
        FRIENDINFO,		/// < Friend info Panel
        TEAMFORMATION,		/// < Team Formation Panel
    }

    public GameObject GameListObject;

    public GameObject SeasonRewardPopup;
    public GameObject ColoExtRewardPopup;

    private eSTEP ColosseumStep = eSTEP.COLOSSEUMINFO;

    protected override eCONTENT ContentType
    {
        get { return eCONTENT.COLOSSEUM; }
    }


    #region nNetwork Recv

    public void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg , int attachedInfoStartOffset)
    {
        // Unregisters straight away. MainBackBtnClick registers SC_COLOSSEUM_INFO again before it
        // sends each CS_ColosseumInfo request.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        
        //Colosseum내부적으로 처리 
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);                

        // 콜로세움
        if (GameListObject != null)
        {
            // The EXT panel is hidden but still has its remaining date refreshed before the ORG
            // info panel is shown.
            GameListObject.GetComponent<ColosseumExtListPanel>().UnShow();

            GameListObject.GetComponent<ColosseumExtListPanel>().SetRemainDate();
            GameListObject.GetComponent<GameListColosseumInfo>().ShowColosseumInfo();
        }

        ColosseumStep = eSTEP.COLOSSEUMINFO;
        // ItemClick and MainBackBtnClick read LastVisitType to choose between the ORG and EXT
        // paths.
        Singleton<ColosseumManager>.Instance.LastVisitType = eCOLOSSEUMTYPE.ORG;

        // The IsHaveObject check keeps this object from being added twice when info replies arrive
        // more than once.
        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }
    }

    public void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);

        //ColisseumExtManager 내부적으로 처리 
        Singleton<ColosseumExtManager>.Instance.SetColosseumInfo(msg);

        //아레나 - 콜로세움 Open
        if (GameListObject != null)
        {
            // This mirrors the ORG handler: the ORG panel is hidden and its date refreshed, then
            // the EXT panel is shown.
            GameListObject.GetComponent<GameListColosseumInfo>().UnShow();
            GameListObject.GetComponent<GameListColosseumInfo>().SetRemainDate();
            GameListObject.GetComponent<ColosseumExtListPanel>().ShowColosseumInfo();
        }

        ColosseumStep = eSTEP.COLOSSEUMEXTINFO;
        // Marks EXT mode, so item clicks lead to friend selection and back presses request
        // SC_Hope_Info.
        Singleton<ColosseumManager>.Instance.LastVisitType = eCOLOSSEUMTYPE.EXT;

        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }
    }
    #endregion


    public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
    {
        GameListObject.SetActive(true);
        GameListObject.GetComponent<GameListColosseumInfo>().Show();

        // Only COLOSSEUMEXT and COLOSSEUM tick a toggle; any other chapter type leaves both
        // toggles as they were.
        if (eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            GameListObject.GetComponent<ColosseumExtListPanel>().BtnColosseumCheck.isChecked = true;
        }
        else if (eChapterType == eCHAPTER.COLOSSEUM)
        {
            GameListObject.GetComponent<GameListColosseumInfo>().BtnColosseumCheck.isChecked = true;
        }

        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }

        // Unloads any match-info or team-preview subscene still left from an earlier visit
        // whenever the list is opened.
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.TEAM_PREVIEW, true);
    }



    protected override void ShowFriendList(bool flag)
    {
        AppBackButtonManager.Instance.Waiting = false;
        DeleteItemList();


        if (GameListInfoObject != null)
        {
            // Playing the tween with !flag moves the info panel one way when the friend list opens
            // and the other way when it closes.
            GameListInfoObject.GetComponent<TweenPosition>().Play(!flag);
        }

        if (flag)
        {
            // Only the COLOSSEUM content in the COLOSSEUMEXT chapter passes true as
            // ReqFriendList's last argument.
            bool full = (ContentType == eCONTENT.COLOSSEUM && ChapterType == eCHAPTER.COLOSSEUMEXT);
            Singleton<FriendListManager>.Instance.ReqFriendList(true,
                () =>
                {
                    // When opening, the friend panel appears only in the callback after the friend
                    // list request completes; when closing, it is shut at once.
                    MenuMain.instance.FriendListPanel.OpenSafe(true, FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
                },
                full);
        }
        else
        {
            MenuMain.instance.FriendListPanel.OpenSafe(false, FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
        }

        // The top user info tween and this object's active state both follow !flag, so both are
        // hidden while the friend list is open.
        MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(!flag);

        //북마크, 타이틀 영역 비활성화
        this.gameObject.SetActive(!flag);

    }

    /// <summary>
    /// 아이템 클릭 이벤트
    /// </summary>
    public override void ItemClick(MenuMatchListItem ListItem, string _Background = "")
    {
        Background = _Background;

        if (Singleton<ColosseumManager>.Instance.LastVisitType == eCOLOSSEUMTYPE.EXT)
        {
            // In EXT mode a click leads to friend selection first; in ORG mode it goes straight to
            // team formation.
            ColosseumStep = eSTEP.FRIENDINFO;
            ShowFriendList(true);
        }
        else
        {
            //친구창 말고 팀 구성창으로 넘어간다.
            ShowBattleMatch(null, Background);
        }
    }



    public override void MainBackBtnClick()
    {

        // The checks run in priority order: a loaded match-info subscene first, then an open
        // friend list, then a team formation view. Only the first match is handled.
        if (SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.MATCHINFO) != null)
        {
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
            
            GameListObject.SetActive(true);


            if(Singleton<ColosseumManager>.Instance.LastVisitType == eCOLOSSEUMTYPE.ORG)
            {
                // The receiver must be registered before the request is sent, because the reply
                // handler unregisters itself.
                SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
                CS_ColosseumInfo newMsg = new CS_ColosseumInfo();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(newMsg, false);

                // The list is reopened through MenuMain at the same time as the fresh info is
                // requested; the reply handler then sets the step and panels again.
                MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUM, false);
                ColosseumStep = eSTEP.COLOSSEUMINFO;
                Singleton<ColosseumManager>.Instance.LastVisitType = eCOLOSSEUMTYPE.ORG;
                
            }
            else
            {
                SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
                CS_Hope_Info newMsg = new CS_Hope_Info();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(newMsg, false);

                MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUMEXT, false);
                ColosseumStep = eSTEP.COLOSSEUMEXTINFO;
                Singleton<ColosseumManager>.Instance.LastVisitType = eCOLOSSEUMTYPE.EXT;
            }
        }
        else if ((MenuMain.instance.FriendListPanel != null) && (MenuMain.instance.FriendListPanel.gameObject.activeSelf))
        {
            // Closing the friend list hides it, so this object is reactivated before the
            // match-info subscene is reloaded.
            ShowFriendList(false);
            this.gameObject.SetActive(true);

            LoadMainMatchInfo(null);
            ColosseumStep = eSTEP.MATCHINFO;
        }
        else if (MenuMain.instance.teamformationView != null)
        {
            //TeamFormation 타입이 Org면 MatchInfo 창으로 넘어간다.
            if (Singleton<ColosseumManager>.Instance.LastVisitType == eCOLOSSEUMTYPE.ORG)
            {
                // In ORG mode, closing team formation returns to match info.
                MenuMain.instance.teamformationView.setCloseSafe();
                this.gameObject.SetActive(true);
                LoadMainMatchInfo(null);
                ColosseumStep = eSTEP.MATCHINFO;
            }
            else
            {
                //이 경우에는 오로지 친구 창으로 돌아간다. 이래야만 함.
                MenuMain.instance.teamformationView.setCloseSafe();
                // In EXT mode, closing team formation goes back to friend selection, because that
                // is the screen that led to team formation.
                MenuMain.instance.subContentsMenuBg.SetActive(true);
                ShowFriendList(true);
                ColosseumStep = eSTEP.FRIENDINFO;
            }

            // Both team-formation branches restore the parent background and the sub-contents
            // background.
            MenuMain.instance.SetShowParentBackGround(true);
            MenuMain.instance.subContentsMenuBg.SetActive(true);
        }
    }

    private void OnClickColoExtRewardBtn()
    {
        ColoExtRewardPopup.gameObject.SetActive(true);
    }

    private void SeasonRewardBtnClick()
    {
        SeasonRewardPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides both list panels and this object, then resets the main menu, background lock and left
    /// menus, and finally removes this object from the back-button manager.
    /// </summary>
    private void BackBtnClick()
    {
        GameListObject.GetComponent<ColosseumExtListPanel>().UnShow();
        GameListObject.GetComponent<GameListColosseumInfo>().UnShow();
        this.gameObject.SetActive(false);

        MenuMain.instance.eGameContent = eCONTENT.NOTHING;
        MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
        MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
        MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
        MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();

        ExcuteContentNothing();

        MenuMain.instance.SetShowParentBackGround(true);
        MenuMain.instance.subContentsMenuBg.SetActive(true);
    }



    private void StartBtnClick()
    {
        // The start is abandoned when the ORG info panel reports it cannot start.
        if (GameListObject.GetComponent<GameListColosseumInfo>().IsValidStart() == false)
            return;

        //시작화면으로 넘어간다.
        //StartBtnClick. 팀을 마저 편성할 수 있도록 함.
        //콜로세움 정보를 바탕으로 친구 상대를 선정함.
        //팀구성창으로 넘어감.
        Match mInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);

        // When the spirit needed for match_req_bp is greater than the player's Spirit, a notice
        // opens with MsgBoxShopBP as its callback and the start stops.
        CMatch match = mInfo as CMatch;
        //소모 비용 부족
        if (Singleton<MatchManager>.Instance.GetConsumeBP(match.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
        {
            if (MenuMain.instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null, false);
            }
            return;
        }

        // A ChampMatch of 0 uses the regular match from ColosseumManager.Match; any other value
        // loads the champion match.
        if (Singleton<ColosseumManager>.Instance.ChampMatch == 0)
        {
            // Skill levels default to {1,0,0,0}. A positive match_skill_lv fills all four, so 3
            // gives {3,3,3,3}. Values above 255 wrap when cast to byte.
            byte[] skillLv = new byte[4] { 1, 0, 0, 0 };
            if (match != null && match.match_skill_lv > 0)
            {
                for (int i = 0; i < skillLv.Length; ++i)
                {
                    skillLv[i] = (byte)match.match_skill_lv;
                }
            }

            // The match hero is wrapped as an already-befriended card and stored in the inherited
            // FriendInfo for the coming match.
            FriendInfo = new FriendInfo(new InvenCard(0, match.match_hero, (ushort)match.match_hero_lv, 0, 0, 0, 0, 0, 0, 0, skillLv, null, 0, 0, 0, 0, 0, false), FriendInfo.FriendState.ALREADY_FRIEND);

        }
        else
        {
            mInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.ChampMatch);
            RMatch match2 = mInfo as RMatch;

            byte[] skillLv = new byte[] { 1, 0, 0, 0 };
            if (match2 != null && match2.match_skill_lv > 0)
            {
                for (int i = 0; i < skillLv.Length; ++i)
                {
                    skillLv[i] = (byte)match2.match_skill_lv;
                }
            }

            // The champion hero's level comes from ColosseumManager.ChampMatchLv, not from the
            // match record.
            FriendInfo = new FriendInfo(new InvenCard(0, match2.match_hero, (ushort)Singleton<ColosseumManager>.Instance.ChampMatchLv, 0, 0, 0, 0, 0, 0, 0, skillLv, null, 0, 0, 0, 0, 0, false), FriendInfo.FriendState.ALREADY_FRIEND);
        }

        Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.COLOSSEUM;
        Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.COLOSSEUM;

        ChapterType = eCHAPTER.COLOSSEUM;
        ChapterInfo = null;
        // In the champion branch mInfo was reassigned, so MatchInfo holds the champion match, and
        // MainMatchInfoLoadComplete later reads its match_id.
        MatchInfo = mInfo;

        // 리스트 info 안보이게 바꿈.
        GameListObject.GetComponent<GameListColosseumInfo>().UnShow();

        // game list list hide
        GameListObject.SetActive(false);
        LoadMainMatchInfo(null);
        // This start sets TEAMFORMATION while ColoExtStartBtnClick sets MATCHINFO.
        // AppBackButtonClick sends both steps to MainBackBtnClick, which looks at the loaded
        // subscene rather than at the step.
        ColosseumStep = eSTEP.TEAMFORMATION;
    }

    public void ColoExtStartBtnClick()
    {
        //시작화면으로 넘어간다.
        //StartBtnClick. 팀을 마저 편성할 수 있도록 함.
        //콜로세움 정보를 바탕으로 친구 상대를 선정함.
        //팀구성창으로 넘어감.
        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumExtManager>.Instance.Match);
        // The EXT start uses ColosseumExtManager's match and skips both the validity check and the
        // friend setup done by the ORG start.
        C2Match match2 = match as C2Match;
        //소모 비용 부족
        if (Singleton<MatchManager>.Instance.GetConsumeBP(match2.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
        {
            if (MenuMain.instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null, false);
            }
            return;
        }

        Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.COLOSSEUM;
        Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.COLOSSEUMEXT;

        ChapterType = eCHAPTER.COLOSSEUMEXT;
        ChapterInfo = null;
        // MatchInfo must be set before the subscene loads, because the completion callback reads
        // this.MatchInfo.match_id.
        MatchInfo = match;

        // 리스트 info 안보이게 바꿈.
        GameListObject.GetComponent<ColosseumExtListPanel>().UnShow();

        // game list list hide
        GameListObject.SetActive(false);
        LoadMainMatchInfo(null);
        ColosseumStep = eSTEP.MATCHINFO;
    }

    #region 유저 정보창과 카드정보, 지금매치정보가 함께 들어가 있는 창 Load.

    protected override void LoadMainMatchInfo(UITweener tween)
    {
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MATCHINFO, this.transform, MainMatchInfoLoadComplete);
    }

    protected override void MainMatchInfoLoadComplete(SubScene SubSceneData)
    {
        // The local MatchInfo hides the inherited field, so the match id is read through
        // this.MatchInfo.
        SubScene_MatchInfo MatchInfo = (SubScene_MatchInfo)SubSceneData;
        if (MatchInfo != null)
        {
            // The season end from ColosseumManager is passed in both modes, along with the
            // inherited ContentType and ChapterType.
            MatchInfo.SetMainMatchInfo(this, null, ContentType, ChapterType, 0, this.MatchInfo.match_id, Singleton<ColosseumManager>.Instance.EndSeason);
        }
    }
    #endregion

    private void MsgBoxShopBP()
    {
        // Opens the shop purchase dialog in the BP category, with 1 as its second argument.
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP, 1);
    }

   

    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        // On a top-level list panel the back key closes the whole colosseum screen; on nested
        // steps it goes back one screen.
        if (ColosseumStep == eSTEP.COLOSSEUMINFO || ColosseumStep == eSTEP.COLOSSEUMEXTINFO)
        {
            BackBtnClick();
        }
        else if (ColosseumStep == eSTEP.TEAMFORMATION || ColosseumStep == eSTEP.MATCHINFO || ColosseumStep == eSTEP.FRIENDINFO)
        {
            MainBackBtnClick();
        }

        // Waiting is cleared after every back press, whichever branch ran or when none did.
        AppBackButtonManager.Instance.Waiting = false;
    }
}
