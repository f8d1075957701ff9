/*
 * Fills the info panel on a match-mode button, with each subclass overriding Reset to read its own
 * mode's state. The all-star variant requests room data and builds its display in OnRecvData. It
 * then counts down to the room's end time every fixed step, clearing the room and redrawing when
 * time runs out. The colosseum variant shows rank and clear count from live data when loaded, and
 * from PlayerPrefs caches otherwise. The league variant shows the league name, score and sprite
 * for the PvP score.
 */
using System;
using UnityEngine;

public class MatchButtonInfo : MonoBehaviour 
{
	/// <summary>
	/// Unity also calls a MonoBehaviour method named Reset in the editor when the component is
	/// added or reset.
	/// </summary>
	public virtual void Reset() {}
}


public class MatchButtonInfoALLSTAR : MatchButtonInfo
{
    public GameObject m_AllCtrlsObj;

    public GameObject m_CanCreateRoomCtrlsObj;
    public GameObject m_CreatedRoomCtrlsObj;
    public GameObject m_HideIfMatchBtnOnCtrlsObj;

    public UISprite m_MainIcon;
    public UISpriteAnimation m_AllStarMainIconAni;
    public UILabel m_TimeLabel;
    public UILabel m_CurJoinCntLabel;

    public UILabel m_TeamCntValLabel;
	
	public UIButton m_MatchBtn;
	public GameObject m_MatchStartEffCtrlsObj;
	
	/// <summary>
	/// When false, the match button and the start effect stay hidden.
	/// </summary>
	public bool m_IsGameListInfo;

	public override void Reset()
	{
        m_AllCtrlsObj.SetActive(false);
        // Everything stays hidden until the reply arrives and OnRecvData rebuilds the panel.
        Singleton<MatchManager>.Instance.Send_CS_MyAllStar(OnRecvData);
	}


    /**
	@brief	All Star Data 받아왔을 시.
	*/
    public void OnRecvData()
    {
        m_AllCtrlsObj.SetActive(true);

        bool bAppearPowerfulEnemy = Singleton<FlagManager>.Instance.IsAppearPowerfulEnemy;
        bool bMyAllStarRoomExist = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist;
        // The animated icon replaces the plain one when either a powerful enemy has appeared or
        // the player's own room exists.
        bool bShowSpecialIcon = bAppearPowerfulEnemy || bMyAllStarRoomExist;

        m_MainIcon.gameObject.SetActive(bShowSpecialIcon == false);
        m_AllStarMainIconAni.gameObject.SetActive(bShowSpecialIcon);
        if (bShowSpecialIcon)
            m_AllStarMainIconAni.Reset();

        // 강적 등장이 있는 경우.
        m_CanCreateRoomCtrlsObj.SetActive(bAppearPowerfulEnemy && bMyAllStarRoomExist == false);
        // The can-create controls appear only when an enemy has appeared and no room exists yet,
        // and they fade in from the start.
        if (m_CanCreateRoomCtrlsObj.activeSelf)
        {
            TweenAlpha tween = m_CanCreateRoomCtrlsObj.GetComponent<TweenAlpha>();
            tween.Play(true);
            tween.Reset();
        }

        // 내가 만든 팀이 있는 경우.
        m_CreatedRoomCtrlsObj.SetActive(bMyAllStarRoomExist);

        m_TimeLabel.gameObject.SetActive(bAppearPowerfulEnemy || bMyAllStarRoomExist);
        if (m_TimeLabel.gameObject.activeSelf)
            UpdateTime();
        if (bMyAllStarRoomExist)
        {
            m_CurJoinCntLabel.text = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.JoinCnt.ToString();
			
			// The start effect needs the game-list view and at least 10 joins. For example, 9
			// joins keeps it hidden and 10 shows it.
			m_MatchStartEffCtrlsObj.SetActive(m_IsGameListInfo && 10 <= Singleton<MatchManager>.Instance.MyAllStarRoomInfo.JoinCnt);
			if (m_MatchStartEffCtrlsObj.activeSelf)
			{
				TweenAlpha tween = m_MatchStartEffCtrlsObj.GetComponent<TweenAlpha>();
				tween.Play(true);
				tween.Reset();
			}
        }

        m_TeamCntValLabel.text = Singleton<MatchManager>.Instance.OtherAllStarRoomCnt.ToString();
        
        // With an own room the button label reads start; otherwise it reads team formation.
        m_MatchBtn.gameObject.SetActive(m_IsGameListInfo && (bAppearPowerfulEnemy || bMyAllStarRoomExist));
        // These controls are shown exactly when the match button is hidden.
        m_HideIfMatchBtnOnCtrlsObj.SetActive(m_MatchBtn.gameObject.activeSelf == false);
        if (m_MatchBtn.gameObject.activeSelf)
        {
            m_MatchBtn.GetComponentInChildren<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(
                bMyAllStarRoomExist ? "ui_rmatch_start" : "ui_rmatch_teamform");
        }
    }

    void FixedUpdate()
    {
        if (m_TimeLabel.gameObject.activeSelf)
            UpdateTime();
    }

    /// <summary>
    /// Formats the remaining time as hours:minutes:seconds. For example, 1 h 5 min 9 s shows
    /// "1:05:09".
    /// </summary>
    void UpdateTime()
    {
        TimeSpan diff = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.EndTime - DateTime.Now;
        // When the time has run out, the room and the enemy flag are cleared, and OnRecvData
        // redraws the panel from that cleared state.
        if (diff.TotalSeconds <= 0)
        {
            diff = TimeSpan.Zero;
            Singleton<MatchManager>.Instance.MyAllStarRoomInfo.Clear();
            Singleton<FlagManager>.Instance.ClearPowerfulEnemy();
            OnRecvData();
        }
        else
            m_TimeLabel.text = string.Format("{0}:{1:d2}:{2:d2}", diff.Hours, diff.Minutes, diff.Seconds);
    }

    void OnClickMatchBtn()
    {
        // Acts only when the current game list is the all-star one.
        GameListALLSTAR target = MenuMain.instance.CurGameList as GameListALLSTAR;
        if (target != null)
            target.OnClickMatchBtn();
    }
}

public class MatchButtonInfoCOLOSSEUM : MatchButtonInfo
{
    public GameObject m_RankObj;
    public UILabel m_RankLabel;

    public GameObject m_ClearObj;
    public UILabel m_ClearLabel;

	public override void Reset()
	{
        m_RankObj.SetActive(false);
        m_ClearObj.gameObject.SetActive(false);

        // Live manager data is preferred. The PlayerPrefs fallback defaults to -1, which leaves
        // the row hidden when nothing has been saved.
        int rankCache = 0;
        if (Singleton<ColosseumManager>.Instance.IsSetInfo)
        {
            m_RankObj.SetActive(true);
            rankCache = Singleton<ColosseumManager>.Instance.Rank;
            SetRank(rankCache);
        }
        else
        { // Load
            rankCache = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("ColosseumRank"), -1);
            if (0 <= rankCache)
            {
                m_RankObj.SetActive(true);
                SetRank(rankCache);
            }
        }

        int clearCntCache = 0;
        if (Singleton<ColosseumExtManager>.Instance.IsSetInfo)
        {
            m_ClearObj.SetActive(true);
            clearCntCache = Singleton<ColosseumExtManager>.Instance.ClearCount;
            SetClear(clearCntCache);
        }
        else
        { // Load
            clearCntCache = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("ColosseumExtClear"), -1);
            if (0 <= clearCntCache)
            {
                m_ClearObj.SetActive(true);
                SetClear(clearCntCache);
            }
        }
	}



    void SetRank(int rank)
    {
        // A rank of 0 or less shows the no-ranking text instead of a number.
        m_RankLabel.text = rank > 0 ? string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank)
                                    : SingletonBehaviour<DBManager>.Instance.GetText("ui_main_ranking_0");
    }

    void SetClear(int clearCnt)
    {
        m_ClearLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_clear_reward_count"), clearCnt);
    }

}




public class MatchButtonInfoLEAGUE : MatchButtonInfo
{
    public UILabel LabelLeague;
    public UILabel LabelScore;
    public UISprite SprLeague;

    public override void Reset()
    {
        // All three widgets derive from the same PVPScore, so they always show one league.
        LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName(Singleton<PVPManager>.Instance.PVPScore);
        LabelScore.text = Singleton<PVPManager>.Instance.PVPScore.ToString();
        SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore));
    }
}
