/*
 * Runs the club PVP screen as a three-step flow held in eLeagueStep: club info, then the
 * match-info subscene, then team formation. A SC_Club_Pvp_Match_Start_Info reply stores the target
 * through ClubManager and loads the match-info subscene. An item click opens team formation and
 * records PVP and CLUB as the play-start content in MatchManager. Each back press, from the UI or
 * from the app back-button manager, steps back one stage. SetGameList adds this object to the
 * back-button manager and ExcuteContentNothing removes it.
 */
using UnityEngine;

public class GameListCLUB : GameList
{

    public enum eSTEP
    {
        INFO = 0,	//club info
        MATCHINFO,	//MatchInfo
        TEAMFORMATION,	//teamformation
    }

    public GameObject GameListObject;
    eSTEP eLeagueStep = eSTEP.INFO;


    protected override eCONTENT ContentType
    {
        get { return eCONTENT.PVP; }
    }

    #region NetWork Receive

    void OnRecv_SC_Club_Pvp_Match_Start_Info(SC_Club_Pvp_Match_Start_Info msg)
    {
        // Unregisters before handling, so later start-info messages no longer reach this object
        // unless something registers it again.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO, this);

        Singleton<ClubManager>.Instance.SetTargetInfo(msg);

        LoadMainMatchInfo(null);
    }
    #endregion


    #region UI Basic functions


    protected override void LoadMainMatchInfo(UITweener tween)
    {
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MATCHINFO, this.transform, MainMatchInfoLoadComplete);
    }
    protected override void MainMatchInfoLoadComplete(SubScene SubSceneData)
    {
        SubScene_MatchInfo MatchInfo = (SubScene_MatchInfo)SubSceneData;

        if (MatchInfo != null)
        {
            // The step only becomes MATCHINFO once the subscene has loaded and the cast gives a
            // non-null result; a null result leaves the previous step unchanged.
            eLeagueStep = eSTEP.MATCHINFO;
            MatchInfo.SetMainMatchInfo(this, null, eCONTENT.PVP, eCHAPTER.CLUB, 0, 0);
            // home btn은 비활성화 한다.
            MatchInfo.DisableHomeButton();
        }
    }
    #endregion

    #region UI Event functions

    public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
    {
        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }

    }

    /// <summary>
    /// 아이템 클릭 이벤트
    /// </summary>
    public override void ItemClick(MenuMatchListItem ListItem, string _Background = "")
    {
        Background = _Background;

        ShowBattleMatch(null, Background);


        Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.PVP;
        Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.CLUB;

    }



    /// <summary>
    /// 매치 히어로 편성 창으로 넘어감.
    /// </summary>
    protected override void ShowBattleMatch(UITweener tween, string _Background)
    {
        MenuMain.instance.teamformationView.SetClubPVPViewSafe(_Background);
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
        // Passes 2, which casts to eSTEP.TEAMFORMATION because INFO is 0 and the following members
        // count up by one.
        SetLeagueStep(2);
    }

    public override void MainBackBtnClick()
    {

        // 2.: TeamFormation -> MainMatchInfo
        // 1.: MainMatchInfo -> Club match info
        if (eLeagueStep == eSTEP.TEAMFORMATION)
        {
            MenuMain.instance.teamformationView.setCloseSafe();
            LoadMainMatchInfo(null);
            // Set here as well as in MainMatchInfoLoadComplete, so the step is MATCHINFO even
            // before the subscene finishes loading.
            eLeagueStep = eSTEP.MATCHINFO;
        }
        else if(eLeagueStep == eSTEP.MATCHINFO)
        {
            eLeagueStep = eSTEP.INFO;
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
            // Going back from match info returns to the club match VS panel held by ClubMainPanel
            // rather than to a panel owned by this class.
            ClubMainPanel.Instance.m_ClubMatchContentsObj.GetComponent<ClubMatchContents>().OpenClubMatchVSInfo();
        }

    }


    //eSTEP으로 들어오고, function내에서 처리해도되지만, 혹시 몰라 public으로 열어놓음.
    public void SetLeagueStep(int nStep)
    {
        // There is no range check: any value outside 0 to 2 gives an eSTEP with no named member,
        // and MainBackBtnClick then matches neither branch and does nothing.
        eLeagueStep = (eSTEP)nStep;
    }


    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion

    public void AppBackButtonClick()
    {
        MainBackBtnClick();
        // Waiting is cleared on every call, including the INFO step, where MainBackBtnClick
        // changes nothing.
        AppBackButtonManager.Instance.Waiting = false;
    }
}
