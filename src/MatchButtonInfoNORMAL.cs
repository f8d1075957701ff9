/*
 * Drives the match-mode button for the normal, challenge and hell story modes. It shows either the
 * mission and best-score summary or a mode selector with chapter progress, chosen by
 * m_IsGameListInfo. Reset fills the labels and, in selector mode, enables, greys and checks the
 * three mode checkboxes from MatchManager. Checking a box sets MatchManager's current mode, saves
 * it, and redraws the progress label and the child panel for that mode. MatchManager.CurrentMode
 * is the selector state shared by Reset, the check handlers and RefreshGameListInfo.
 */
using UnityEngine;

/// <summary>
/// 일반모드, 챌린지모드
/// </summary>
public class MatchButtonInfoNORMAL : MatchButtonInfo
{
    public UILabel m_SubTitleLabel;
    public UILabel m_BestScoreValLabel;
    public UILabel m_MissionClearValLabel;
    /// <summary>
    /// Index order is fixed: Awake wires 0 to normal, 1 to challenge and 2 to hell, and Reset casts
    /// each index to eSTORYMODE, so the array must hold exactly those three checkboxes in enum
    /// order.
    /// </summary>
    public UICheckbox[] m_arModeRadioBtns = new UICheckbox[3];
    public Transform m_ParentGameListInfoCtrls;
    public GameObject m_GameContentCtrlsObj;
    public GameObject m_GameListInfoCtrlsObj;

    /// <summary>
    /// Chooses which control group Reset shows; while it is false the mode handlers ignore every
    /// check change.
    /// </summary>
    public bool m_IsGameListInfo = false;

    /// <summary>
    /// Stays false until the first mode activation in selector mode, so that activation only
    /// refreshes labels and does not rebuild the game list through MenuMain; each later activation
    /// rebuilds it.
    /// </summary>
    bool m_IsInit = false;

    #region EVENTS
    /// <summary>
    /// All three array slots must be assigned in the inspector, because the array created in the
    /// field initializer starts with null entries.
    /// </summary>
    void Awake()
    {
        m_arModeRadioBtns[0].onStateChange = new UICheckbox.OnStateChange(OnActivateNormalMode);
        m_arModeRadioBtns[1].onStateChange = new UICheckbox.OnStateChange(OnActivateChallengeMode);
        m_arModeRadioBtns[2].onStateChange = new UICheckbox.OnStateChange(OnActivateHellMode);
    }

    /// <summary>
    /// Acts only when the box becomes checked; the unchecked event of the previously selected box
    /// is ignored, so only the newly selected mode is saved.
    /// </summary>
    void OnActivateNormalMode(bool isActive)
    {
        if (!m_IsGameListInfo)
            return;

        if (isActive)
        {
            Singleton<MatchManager>.Instance.CurrentMode = eSTORYMODE.NORMAL;
            Singleton<MatchManager>.Instance.SaveLastPlayStoryMode(Singleton<MatchManager>.Instance.CurrentMode);
            RefreshGameListInfo();

            if (m_IsInit)
                MenuMain.instance.SetGameList(eCONTENT.NORMAL, null, eCHAPTER.NOTHING, false);
            else
                m_IsInit = true;
        }
    }
    /// <summary>
    /// Same flow as the normal handler, selecting CHALLENGE.
    /// </summary>
    void OnActivateChallengeMode(bool isActive)
    {
        if (!m_IsGameListInfo)
            return;

        if (isActive)
        {
            Singleton<MatchManager>.Instance.CurrentMode = eSTORYMODE.CHALLENGE;
            Singleton<MatchManager>.Instance.SaveLastPlayStoryMode(Singleton<MatchManager>.Instance.CurrentMode);
            RefreshGameListInfo();

            if (m_IsInit)
                MenuMain.instance.SetGameList(eCONTENT.NORMAL, null, eCHAPTER.NOTHING, false);
            else
                m_IsInit = true;
        }
    }
    /// <summary>
    /// Same flow as the normal handler, selecting HELL.
    /// </summary>
    void OnActivateHellMode(bool isActive)
    {
        if (!m_IsGameListInfo)
            return;

        if (isActive)
        {
            Singleton<MatchManager>.Instance.CurrentMode = eSTORYMODE.HELL;
            Singleton<MatchManager>.Instance.SaveLastPlayStoryMode(Singleton<MatchManager>.Instance.CurrentMode);
            RefreshGameListInfo();

            if (m_IsInit)
                MenuMain.instance.SetGameList(eCONTENT.NORMAL, null, eCHAPTER.NOTHING, false);
            else
                m_IsInit = true;
        }
    }
    /// <summary>
    /// Shows a notice built from the challenge title and shortage text keys.
    /// </summary>
    void InvaildChallengeBtnClick()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_profile_challenge_title", "ui_match_ui_challenge_shortage", null, null, false);
    }
    void InvaildHellBtnClick()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_ui_hell_title", "ui_match_ui_hell_shortage", null, null, false);
    }
    #endregion


    public override void Reset()
    {
        int clearCnt = 0, allCount = 0;
        Singleton<MatchManager>.Instance.GetNormalMatchMissionCnt(out clearCnt, out allCount);

        // Shows cleared over total normal-match missions, for example 7 of 20 as "7/20".
        m_MissionClearValLabel.text = string.Format("{0}/{1}", clearCnt, allCount);
        m_BestScoreValLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.BestScore.ToString();

        // Exactly one of the two control groups is active at a time.
        m_GameContentCtrlsObj.SetActive(!m_IsGameListInfo);
        m_GameListInfoCtrlsObj.SetActive(m_IsGameListInfo);
        
        if (m_IsGameListInfo)
        {
            for (int i = 0; i < 3; i++)
            {
                eSTORYMODE mode = (eSTORYMODE)i;
                bool enable = Singleton<MatchManager>.Instance.IsPossibleOpenStoryMode(mode);

                // A locked mode gets a disabled checkbox, a visible BackgroundCtrls child and an
                // enabled UIButtonMessage, so its button can still send a click message; an open
                // mode gets the reverse.
                m_arModeRadioBtns[i].enabled = enable;
                m_arModeRadioBtns[i].transform.Find("BackgroundCtrls").gameObject.SetActive(!enable);
                // Only the box matching CurrentMode is checked.
                m_arModeRadioBtns[i].isChecked = (mode == Singleton<MatchManager>.Instance.CurrentMode);

                UIButtonMessage btnMsg = m_arModeRadioBtns[i].GetComponent<UIButtonMessage>();
                if (btnMsg != null)
                    btnMsg.enabled = !enable;
            }

            RefreshGameListInfo();
        }
        else
        {
            m_SubTitleLabel.text = string.Empty;
        }
    }

    private void RefreshGameListInfo()
    {
        eSTORYMODE current = Singleton<MatchManager>.Instance.CurrentMode;

        string encodeColor = UIUtil.GetEncodeColor(Singleton<ResourceManager>.Instance.GetStoryModeColor(current, eCHAPTER.NOTHING));
        // The total shown is the stored chapter count minus one, and the current index is capped
        // at it; with 11 chapters and an index of 12, the label reads 10/10.
        int allCount = SingletonBehaviour<DBManager>.Instance.GetGameChapterCount(eCONTENT.NORMAL, current) - 1;
        int nowCount = Singleton<MatchManager>.Instance.GetLeagueChapterIndex(current);

        nowCount = (nowCount >= allCount) ? allCount : nowCount;
        // The current number takes the mode's color code, and the slash and total follow in a
        // fixed NGUI color tag.
        m_SubTitleLabel.text = string.Format("{0}{1}[B4B4B4]/{2}",encodeColor, nowCount, allCount);

        for (int i = 0; i < 3; i++)
        {
            eSTORYMODE mode = (eSTORYMODE)i;
            bool open = (mode == Singleton<MatchManager>.Instance.CurrentMode);
            // Shows only the child of m_ParentGameListInfoCtrls named after the current mode's
            // enum name and hides the other two, so a child with each of the three mode names is
            // required.
            m_ParentGameListInfoCtrls.Find(mode.ToString()).gameObject.SetActive(open);
        }
    }
}
