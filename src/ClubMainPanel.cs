/*
 * Runs the club screen. Three radio-button tabs (club list, my club, club match) choose which
 * content group is shown. Opening a tab either shows the data already held or first asks the
 * server for the player's club info. Server replies for three registered message types update the
 * ClubManager singleton and then call Show, which fills the visible tab and sends follow-up list
 * requests; their results come back through the public Set/Open list methods. After club info
 * arrives, a chain of popups may run: season points for members, then last season's ranking, each
 * waited on by a polling coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

public class ClubMainPanel : MonoBehaviour {

    /// <summary>
    /// Tab identifiers. MAX is not a tab: it is the starting value of m_CurType and the default of
    /// Open, where it means the tab is picked from club membership.
    /// </summary>
    public enum eClubTabType {
        LIST = 0,
        MYCLUB,
        MATCH,
        MAX
    }

    /// <summary>
    /// PlayerPrefs key name, passed through OptionManager.GetPlayerPrefsKey before use, holding the
    /// club rank last seen in the my-club tab. Zero means nothing is recorded; it is reset to zero
    /// when the player has no club.
    /// </summary>
    public const string c_strSaveClubRank = "SaveClubRank";
    /// <summary>
    /// PlayerPrefs key name holding the before_season_id whose ranking popup has already been shown
    /// and closed, so the same season is not shown twice.
    /// </summary>
    public const string c_strPrevClubSeason = "PrevClubSeason";

	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before the first Start and after
	/// teardown.
	/// </summary>
	public static ClubMainPanel Instance { get; private set; }

    /// <summary>
    /// Panels slid in by Show and out by Open(false). Init attaches the sub-scene unload to element
    /// 0, so this list must have at least one entry before the first Open.
    /// </summary>
    public List<SimpleComeOutBehaviour> m_ComeOutObjList;

    // btn
    public UICheckbox m_ClubListRadioBtn;
    public UICheckbox m_MyClubRadioBtn;
    public UICheckbox m_ClubMatchRadioBtn;

    // listcontents
    public GameObject m_ClubListContentsObj;
    public GameObject m_MyClubCntsObj;
    public GameObject m_ClubMatchContentsObj;
    public UISprite m_SprClubListBarGray;
    public UISprite m_SprMyClubBarGray;
    public UISprite m_SprClubMatch;
    public GameObject m_GoldCnt;

    // info
    public ClubMainInfoBehaviour m_ClubMainInfo;

    // list
    public GameObject m_SearchList;
    public GameObject m_EmptyList;
    public UICheckbox m_JoiningCheck;
    public UILabel m_JoiningCheckable;
    public UIInput m_SearchInput;
    public UILabel m_SearchResult;
    /// <summary>
    /// Gray tab-bar sizes. The wide scale at zero position is used when one other tab is grayed
    /// (list or my-club selected). The narrower scale, offset by m_posBarNonewide, is used when
    /// both are grayed for the match tab.
    /// </summary>
    private readonly Vector3 m_ScaleBarWide = new Vector3(382, 59, 1);
    private readonly Vector3 m_ScaleBarNonewide = new Vector3(364, 59, 1);
    private readonly Vector3 m_posBarNonewide = new Vector3(8 , 0, 0);

    // my club
    public ClubBuildPanel m_ClubBuildPanel;
    public MyInClub m_MyInClubPanel;
    public ClubCreate m_ClubCreate;
    public MsgBoxYN_ClubMsgBehaviour m_ClubMsg;
    public ClubInfoBehaviour m_MyClubNotice;
    public ClubNoticePopup m_ClubNoticePopup;
    public ClubMemeberHisPanel m_ClubMemberHisPanel;
    public ClubBoardPanel m_ClubBoardPanel;
	public ClubRankUpEffect m_ClubRankUpEffect;

    // chatting
    public GameObject m_ChatBrokenState;

    // club match
    public ClubMatchContents m_ClubMatch;

    // item use popup
    public GameObject m_PrefabMsgBoxClubItemUse = null;
    public Transform m_MsgBoxClubItemUseParent = null;
    /// <summary>
    /// Created lazily by CreateMsgBoxClubItemUse and then reused.
    /// </summary>
    private MsgBoxClubItemUse m_MsgBoxClubItemUse = null;

    public GameObject m_ClubMemGet;
    public UILabel m_ClubMemGetPoint;
    public GameObject m_ClubPrevSeason;
    /// <summary>
    /// One helper per ranking slot; slot i shows the club whose rank is i + 1.
    /// </summary>
    public ClubRankingHelper[] m_ClubPrevSeasonRank;

    public List<ClubListItem> m_ClubListItems = new List<ClubListItem>();

    /// <summary>
    /// Guards Init so it runs once.
    /// </summary>
    private bool m_IsInit = false;
    /// <summary>
    /// Together with m_CurType, lets Open ignore a request for the state that is already showing.
    /// </summary>
    private bool m_IsOpen = false;
    /// <summary>
    /// Set only when a club info reply shows a changed club, so the next Open calls Show directly
    /// instead of requesting club info again.
    /// </summary>
    private bool m_IsReady = false;
    /// <summary>
    /// Club sid seen last, zero for no club. A reply with a different sid means membership changed
    /// and triggers ReOpen.
    /// </summary>
    private int m_ClubSid = 0;

    private eClubTabType m_CurType = eClubTabType.MAX;
    /// <summary>
    /// Set by ReloadJoinList so that the next join-list reply checks the joining checkbox and so
    /// shows the refreshed list.
    /// </summary>
    private bool m_JoinWaiting = false;

    /// <summary>
    /// Text put into the search result label. It is set before the request is sent.
    /// </summary>
    private string m_SearchTxt;
    private List<BasicClub> m_RecClubList;
    private List<BasicClub> m_JoiningClubList;
    private List<BasicClub> m_SearchClubList;
    private BasicClub m_JoinReqClub;
    private Color HasJoin = new Color((float)191/255, (float)254/255, 0, 1); // 초록색
    private Color HasJoinEff = new Color((float)50/255, (float)77/255, (float)3/255, 1);
    private Color NoJoin = new Color((float)192/255, (float)192/255, (float)192/255, 1); // 연회색
    private Color NoJoinEff = new Color((float)60/255, (float)60/255, (float)60/255, 1);

    /// <summary>
    /// Show casts element 0 to the club sid (int) and element 1 to the search text (string).
    /// </summary>
    private List<object> m_tempSearch;        // 게시판에서 클릭으로 길드원 찾기 요청 시 임시 저장 변수 (전송 전까지만 이용)

    /// <summary>
    /// Registers with the back-button manager only while enabled, paired with the removal in
    /// OnDisable.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Runs once, on the first Open. Radio buttons stop allowing the all-unchecked state only now,
    /// after Awake used it to uncheck them. The change handlers are attached after that, so Awake's
    /// unchecking opened no tab.
    /// </summary>
    void Init() {
        if (m_IsInit == false) {
            m_MyClubRadioBtn.optionCanBeNone = false;
            m_ClubListRadioBtn.optionCanBeNone = false;
            m_ClubMatchRadioBtn.optionCanBeNone = false;
            // Unloading the club sub-scene waits for the first panel's close animation to finish.
            m_ComeOutObjList[0].OnEndCloseFunc = delegate () {
                SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.CLUB);
            };
            // event
            m_ClubListRadioBtn.onStateChange = OnStateChangeClubList;
            m_MyClubRadioBtn.onStateChange = OnStateChangeMyClub;
            m_ClubMatchRadioBtn.onStateChange = OnStateChangeClubMatch;
            m_JoiningCheck.onStateChange = OnStateJoinClubList;
            m_SearchInput.text = string.Empty;
            m_SearchInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_information_popup_name_input");
            m_IsInit = true;
        }
    }

    /// <summary>
    /// optionCanBeNone is switched on for a moment so all three tabs can start unchecked. Init
    /// switches it off, so afterwards one tab always stays checked.
    /// </summary>
    private void Awake()
    {
        m_SearchInput.onSubmit = OnSubmitName;

        // radio btn init
        m_MyClubRadioBtn.optionCanBeNone = true;
        m_ClubListRadioBtn.optionCanBeNone = true;
        m_ClubMatchRadioBtn.optionCanBeNone = true;
        m_MyClubRadioBtn.isChecked = false;
        m_ClubListRadioBtn.isChecked = false;
        m_ClubMatchRadioBtn.isChecked = false;
    }

    /// <summary>
    /// Checks search text in three steps before sending a search by name. It rejects text that is
    /// empty after symbols are stripped. It rejects text holding prohibited words, writing a
    /// cleaned version back to the input and showing a notice. It rejects text that is empty once
    /// asterisks are removed, for example " * * ". Every path except the prohibited one resets the
    /// input to empty with the hint text.
    /// </summary>
    private void OnSubmitName(string name)
    {
        name = NGUITools.StripSymbols(name);
        if (string.IsNullOrEmpty(name.Trim()))
        {
            m_SearchInput.text = string.Empty;
            m_SearchInput.defaultText =  SingletonBehaviour<DBManager>.Instance.GetText("ui_club_information_popup_input");
            return;
        }

        if (SingletonBehaviour<DBManager>.Instance.IsProhibited(name, true) == true)
        {
            name = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(name, true);
            m_SearchInput.text = name;

            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_forum_popup_impossible");
            }

            return;
        }

        if (string.IsNullOrEmpty(name.Replace("*", string.Empty).Trim()))
        {
            m_SearchInput.text = string.Empty;
            m_SearchInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_information_popup_input");
            return;
        }

        // The untrimmed name is kept for the result label, while the request gets a trimmed copy.
        m_SearchTxt = name;
        m_SearchInput.text = string.Empty;
        m_SearchInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_information_popup_input");

        CS_Club_Search_List req = new CS_Club_Search_List ();
        CNetConverter.ByteCopy(name.Trim(), req.name);
        NetworkManager.Instance.ReqSendMsg (req);
    }

    /// <summary>
    /// Registers for the three club replies. It also records the current club sid as the baseline
    /// that OnRecv_SC_Club_Mem_ClubInfo compares against.
    /// </summary>
    void Start () {
		Instance = this;

        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_BEFORE_RANK, this);
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_GETPOINT, this);

        m_ClubSid = Singleton<ClubManager>.Instance.IsMyClubExist ? Singleton<ClubManager>.Instance.MyClub.Club.club_sid : 0;
    }

    /// <summary>
    /// Deregisters the same three commands registered in Start.
    /// </summary>
    void OnDestroy()
	{
		Instance = null;

        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_BEFORE_RANK, this);
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_GETPOINT, this);
    }

    /// <summary>
    /// Club info reply; a club_sid of zero means no club. It updates ClubManager, then compares the
    /// sid with m_ClubSid. If the sid changed (for example 0 to 15 after joining), the panel
    /// reopens with m_IsReady set so no second request is sent; otherwise the current tab is
    /// redrawn. Members then request season points, which leads on to the ranking popup;
    /// non-members go straight to the ranking check.
    /// </summary>
    void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
    {
        Debug.Log("ClubMain SC_Club_Mem_ClubInfo ");

        bool isMyClub = !(msg.club_info.club_sid == 0);
        Singleton<ClubManager>.Instance.IsMyClubExist = isMyClub;

        if (isMyClub == true)
        {
            Singleton<ClubManager>.Instance.MyClub.Club = msg.club_info;
            Singleton<ClubManager>.Instance.MyClub.ClubMyInfo = msg.my_info;
        }
        else
        {
            // With no club the saved rank is cleared. Show skips the rank-up effect while the
            // saved value is 0, so a later club starts without one.
            PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveClubRank), 0);
        }

        // The old sid must be read before m_ClubSid is overwritten below.
        int clubSid = m_ClubSid;
        m_ClubSid = Singleton<ClubManager>.Instance.IsMyClubExist ? Singleton<ClubManager>.Instance.MyClub.Club.club_sid : 0;

        if (clubSid != m_ClubSid)
        {
            m_IsReady = true;
            ReOpen();
        }
        else
        {
            Show();
        }

        if (Singleton<ClubManager>.Instance.IsMyClubExist)
        {
            SendClubMemGetPoint();
        }
        else
        {
            ShowPrevSeasonRankPopup();
        }
    }

    /// <summary>
    /// Stores when the cached ranking expires: now plus vaild_second seconds. A before_season_id of
    /// 0 leaves the cached ranking as it was and shows nothing.
    /// </summary>
    void OnRecv_SC_Club_Pvp_Before_Rank(SC_Club_Pvp_Before_Rank msg)
    {
        Singleton<ClubManager>.Instance.ClubRankDueTime = DateTime.Now + (new TimeSpan(0, 0, msg.vaild_second));

        if (msg.before_season_id != 0)
        {
            Singleton<ClubManager>.Instance.PrevSeasonRank = msg;
            ShowPrevSeasonRankPopup();
        }
    }

    /// <summary>
    /// Shows last season's top-club ranking at most once per season. If the cached ranking has
    /// expired, a new request is sent; its reply calls back here when it carries a season.
    /// Otherwise the popup opens only when the cached season differs from the one saved in
    /// PlayerPrefs and the current season is a pre-season or a different season.
    /// </summary>
    void ShowPrevSeasonRankPopup()
    {
        if (Singleton<ClubManager>.Instance.ClubRankDueTime < DateTime.Now)
        {
            CS_Club_Pvp_Before_Rank req = new CS_Club_Pvp_Before_Rank();
            req.type = 2;
            NetworkManager.Instance.ReqSendMsg(req);
            return;
        }

        int prevRank = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strPrevClubSeason), 0);
        Debug.Log(" showed " + prevRank);
        Debug.Log(" before_season_id " + Singleton<ClubManager>.Instance.PrevSeasonRank.before_season_id);

        if (Singleton<ClubManager>.Instance.PrevSeasonRank.before_season_id != prevRank)
        {
            if (Singleton<ClubManager>.Instance.IsPreSeason ||
                Singleton<ClubManager>.Instance.SeasonId != Singleton<ClubManager>.Instance.PrevSeasonRank.before_season_id)
            {
                ClubPvp_Rank[] ranks = Singleton<ClubManager>.Instance.PrevSeasonRank.rank;
                if (ranks == null)
                    return;

                bool show = false;

                // Each slot i is filled from the entry whose rank is i + 1; for example rank 3
                // goes to slot 2. Entries with rank 0 or club_sid 0 are skipped. A slot with no
                // entry is set with sid 0 and i + 1. show turns true if any slot received a club.
                for (int i = 0; i < m_ClubPrevSeasonRank.Length; ++i)
                {
                    bool existMyClub = false;
                    foreach (ClubPvp_Rank rank in ranks)
                    {
                        if (rank.rank == 0 || rank.club_sid == 0)
                            continue;

                        if (rank.rank - 1 == i)
                        {
                            show = true;
                            existMyClub = true;
                            m_ClubPrevSeasonRank[i].SetData(string.Empty, rank.club_sid, 0);
                        }
                    }

                    if (!existMyClub)
                    {
                        m_ClubPrevSeasonRank[i].SetData(string.Empty, 0, i + 1);
                    }
                }
                
                m_ClubPrevSeason.SetActive(show);

                // The season id is saved by the coroutine only after the popup closes, so closing
                // the app while it is open shows it again next time.
                if (show)
                {
                    // popup wait
                    StartCoroutine(WaitClosePrevSeasonRank());
                }
            }
        }
    }

    /// <summary>
    /// Skips one frame, then polls every 0.2 seconds until the ranking popup is deactivated. It
    /// then saves that season id so the popup is not shown again.
    /// </summary>
    IEnumerator WaitClosePrevSeasonRank()
    {
        yield return null;

        while (m_ClubPrevSeason.activeSelf)
        {
            yield return new WaitForSeconds(0.2f);
        }
        
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strPrevClubSeason), Singleton<ClubManager>.Instance.PrevSeasonRank.before_season_id);
    }

    /// <summary>
    /// Same polling for the points popup. When it closes, the ranking check runs, so the ranking
    /// follows the points popup instead of overlapping it.
    /// </summary>
    IEnumerator WaitCloseMemGetPoint()
    {
        yield return null;

        while (m_ClubMemGet.activeSelf)
        {
            yield return new WaitForSeconds(0.2f);
        }

        ShowPrevSeasonRankPopup();
    }
    
    /// <summary>
    /// Its reply arrives in OnRecv_SC_ClubPvp_GetPoint.
    /// </summary>
    void SendClubMemGetPoint()
    {
        CS_ClubPvp_GetPoint req = new CS_ClubPvp_GetPoint();
        NetworkManager.Instance.ReqSendMsg(req);
    }

    /// <summary>
    /// Season points reply; season_type 0 marks a pre-season, which ShowPrevSeasonRankPopup reads.
    /// A positive get_point shows the points popup and puts the ranking check off until it closes.
    /// Zero or less goes straight to the ranking check.
    /// </summary>
    void OnRecv_SC_ClubPvp_GetPoint(SC_ClubPvp_GetPoint msg)
    {
        Singleton<ClubManager>.Instance.SeasonId = msg.season_id;
        Singleton<ClubManager>.Instance.IsPreSeason = (msg.season_type == 0);
        
        if (msg.get_point > 0)
        {
            m_ClubMemGetPoint.text = msg.get_point.ToString();
            m_ClubMemGet.SetActive(true);

            // popup wait
            StartCoroutine(WaitCloseMemGetPoint());
        }
        else
        {
            ShowPrevSeasonRankPopup();
        }
    }

    /// <summary>
    /// Only the checked transition acts; the unchecked side of a radio switch is ignored. The
    /// selected tab's gray bar is hidden, and the other two are shown with their alpha tween
    /// restarted.
    /// </summary>
    void OnStateChangeClubList(bool state)
    { 
        if (state == true)
        {
            // open contents
            Open(true, eClubTabType.LIST, null, isByRadioBtn: true);

            // sprite
            m_SprMyClubBarGray.transform.localPosition = Vector3.zero;
            // Resets scale and position in case the match tab had narrowed this bar.
            m_SprMyClubBarGray.transform.localScale = m_ScaleBarWide;
            m_SprClubListBarGray.enabled = false;
            m_SprMyClubBarGray.enabled = true;
            m_SprClubMatch.enabled = true;
            m_SprMyClubBarGray.GetComponent<TweenAlpha>().Initialize();
            m_SprMyClubBarGray.GetComponent<TweenAlpha>().Play(true);
            m_SprClubMatch.GetComponent<TweenAlpha>().Initialize();
            m_SprClubMatch.GetComponent<TweenAlpha>().Play(true);
        }
    }
    void OnStateChangeMyClub(bool state)
    { 
        if (state == true)
        {
            // open contents
            Open(true, eClubTabType.MYCLUB, null, isByRadioBtn: true);

            // sprite
            m_SprClubListBarGray.transform.localPosition = Vector3.zero;
            m_SprClubListBarGray.transform.localScale = m_ScaleBarWide;
            m_SprClubListBarGray.enabled = true;
            m_SprMyClubBarGray.enabled = false;
            m_SprClubMatch.enabled = true;
            m_SprClubListBarGray.GetComponent<TweenAlpha>().Initialize();
            m_SprClubListBarGray.GetComponent<TweenAlpha>().Play(true);
            m_SprClubMatch.GetComponent<TweenAlpha>().Initialize();
            m_SprClubMatch.GetComponent<TweenAlpha>().Play(true);
        }
    }

    /// <summary>
    /// The match tab grays both other tabs, so both bars take the narrower scale and offset
    /// position.
    /// </summary>
    void OnStateChangeClubMatch(bool state)
    {
        if (state == true)
        { 
            // open contents
            Open(true, eClubTabType.MATCH, null, isByRadioBtn: true);

            // sprite
            m_SprClubListBarGray.enabled = true;
            m_SprMyClubBarGray.enabled = true;
            m_SprClubMatch.enabled = false;
            m_SprClubListBarGray.transform.localPosition = m_posBarNonewide;
            m_SprClubListBarGray.transform.localScale = m_ScaleBarNonewide;
            m_SprMyClubBarGray.transform.localPosition = m_posBarNonewide;
            m_SprMyClubBarGray.transform.localScale = m_ScaleBarNonewide;
            m_SprClubListBarGray.GetComponent<TweenAlpha>().Initialize();
            m_SprClubListBarGray.GetComponent<TweenAlpha>().Play(true);
            m_SprMyClubBarGray.GetComponent<TweenAlpha>().Initialize();
            m_SprMyClubBarGray.GetComponent<TweenAlpha>().Play(true);
        }
    }

    /// <summary>
    /// Single entry point for showing, switching and closing the panel. With tabType MAX the tab
    /// follows membership: my club when the player has a club and no board search is pending,
    /// otherwise the list. When called from outside the radio handlers and the matching radio
    /// button is unchecked, checking it fires its handler. That handler calls Open again with
    /// isByRadioBtn set, and this call returns. If the button is already checked, this call carries
    /// on itself.
    /// </summary>
    public void Open(bool flag, eClubTabType tabType = eClubTabType.MAX, List<object> clubSearch = null, bool isByRadioBtn = false) {
        Init();

        // Example: with the list tab open, Open(true, LIST) returns here, while Open(true) passes
        // because MAX is never stored once a tab has been shown.
        if (m_IsOpen == flag && m_CurType == tabType)
            return;
        // m_IsOpen is set before the radio redirections return. The handler's nested call
        // therefore passes the guard only because its tab differs from m_CurType.
        m_IsOpen = flag;
        if (flag == true) {
            // 클럽 리그전 아이템 초기화 시 ui 처리를 위하여 메뉴 오픈 시 매번 호출
            SetTitleClubMatch();

            if (tabType == eClubTabType.MAX) {
                if (clubSearch != null) {
                    // A board search is kept until Show uses it. A pending search sends even club
                    // members to the list tab.
                    m_tempSearch = clubSearch;
                }

                if (Singleton<ClubManager>.Instance.IsMyClubExist && clubSearch == null) {
                    if (!m_MyClubRadioBtn.isChecked) {
                        m_MyClubRadioBtn.isChecked = true;
                        return;
                    } else {
                        tabType = eClubTabType.MYCLUB;
                    }
                } else {
                    if (!m_ClubListRadioBtn.isChecked) {
                        m_ClubListRadioBtn.isChecked = true;
                        return;
                    } else {
                        tabType = eClubTabType.LIST;
                    }
                }
            } else if (isByRadioBtn == false) {
                if (tabType == eClubTabType.LIST) {
                    if (!m_ClubListRadioBtn.isChecked) {
                        m_ClubListRadioBtn.isChecked = true;
                        return;
                    }
                } else if (tabType == eClubTabType.MYCLUB) {
                    if (!m_MyClubRadioBtn.isChecked) {
                        m_MyClubRadioBtn.isChecked = true;
                        return;
                    }
                } else if (tabType == eClubTabType.MATCH) {
                    if (!m_ClubMatchRadioBtn.isChecked) {
                        m_ClubMatchRadioBtn.isChecked = true;
                        return;
                    }
                }
            }
            m_CurType = tabType;

            // m_IsReady means club info was just received, so Show runs at once. Otherwise club
            // info is requested, and its reply calls Show or ReOpen.
            if (m_IsReady) {
                m_IsReady = false;
                Show();
            } else {
                CS_Club_Mem_ClubInfo req = new CS_Club_Mem_ClubInfo ();
                NetworkManager.Instance.ReqSendMsg (req);
            }
        } else {
            // The first panel's close callback, set in Init, unloads the sub-scene once it has
            // slid out.
            foreach(SimpleComeOutBehaviour obj in m_ComeOutObjList) {
                obj.setClose();
            }
        }
    }

    /// <summary>
    /// Non-members get the match tab disabled (collider off, empty label) and the gold counter
    /// shown; members get the reverse.
    /// </summary>
    void SetTitleClubMatch() {
        if (Singleton<ClubManager>.Instance.IsMyClubExist) {
            m_ClubMatchRadioBtn.collider.enabled = true;
            m_ClubMatchRadioBtn.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_war_button");
            m_GoldCnt.SetActive(false);
        } else {
            m_ClubMatchRadioBtn.collider.enabled = false;
            m_ClubMatchRadioBtn.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
            m_GoldCnt.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the tab in m_CurType from what ClubManager already holds, after sliding in any closed
    /// panels. The list tab hides its rows and sends requests whose replies refill them. The
    /// my-club tab fills member panels and may play the rank-up effect. The match tab hides the
    /// info and build panels and opens the match contents.
    /// </summary>
    void Show() {
        SetDefaultClubMainInfo();

        foreach(SimpleComeOutBehaviour obj in m_ComeOutObjList)
        {
            if (obj.IsOpen == false)
            {
                obj.setOpen();
            }
        }

        if (m_CurType == eClubTabType.LIST) {
            // club info & build info
            SetClubInfoVisible(true);

            // contents
            m_ClubListContentsObj.SetActive(true);
            ShowInoutClub(m_ClubListContentsObj);
            m_MyClubCntsObj.SetActive(false);
            m_ClubMatchContentsObj.SetActive(false);

            // reset list
            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                m_ClubListItems[i].gameObject.SetActive(false);
            }

            // search from board
            if (m_tempSearch != null) {
                // Passing null resets the joining checkbox to its gray, unchecked look before any
                // join list arrives. Only non-members request the join list.
                SetJoinClubList(null);
                if (!Singleton<ClubManager>.Instance.IsMyClubExist) {
                    SendReqJoinList();
                }

                m_SearchTxt = (string)m_tempSearch[1];
                CS_Club_Search_List search = new CS_Club_Search_List();
                search.club_sid = (int)m_tempSearch[0];
                NetworkManager.Instance.ReqSendMsg(search);

                m_tempSearch = null;
            } else if (!Singleton<ClubManager>.Instance.IsMyClubExist) {
                // no club
                SetJoinClubList(null);
                SendReqRecommendList();
                SendReqJoinList();
            } else {
                // joined club
                SetJoinClubList(null);
                SendReqRecommendList();
            }
        } else if (m_CurType == eClubTabType.MYCLUB) {

            // club info & build info
            SetClubInfoVisible(true);

            // contents
            m_ClubListContentsObj.SetActive(false);
            m_MyClubCntsObj.SetActive(true);
            m_ClubMatchContentsObj.SetActive(false);

            if (Singleton<ClubManager>.Instance.IsMyClubExist) {
                m_MyClubNotice.SetData(Singleton<ClubManager>.Instance.MyClub.Club);

                // The rank-up effect plays only when a saved rank exists and differs from the
                // current one: saved 3 and now 4 plays it. A saved 0 just records the rank.
                int clubRank = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveClubRank), 0);
                if(clubRank != Singleton<ClubManager>.Instance.MyClub.Club.club_rank)
                {
                    if (clubRank != 0)
                    {
                        m_ClubRankUpEffect.StartClubLevelupEffect(Singleton<ClubManager>.Instance.MyClub.Club.club_rank);
                    }

                    PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveClubRank), Singleton<ClubManager>.Instance.MyClub.Club.club_rank);
                }

                m_MyInClubPanel.SetMyInClub();
                m_ClubBuildPanel.SetBuildItemList();
            }
            // Runs for members and non-members alike, switching between the INCLUB and OUTCLUB
            // children.
            ShowInoutClub(m_MyClubCntsObj);
        } else if (m_CurType == eClubTabType.MATCH) {

            SetClubInfoVisible(false);

            // contents
            m_ClubListContentsObj.SetActive(false);
            m_MyClubCntsObj.SetActive(false);
            m_ClubMatchContentsObj.SetActive(true);

            if (Singleton<ClubManager>.Instance.IsMyClubExist) {
                m_MyClubNotice.SetData(Singleton<ClubManager>.Instance.MyClub.Club);
            }

            m_ClubMatch.Open();
        }
    }

    /// <summary>
    /// Opens the info and build panels only when closed, so an open panel does not replay its
    /// slide-in. Closing is not conditional.
    /// </summary>
    private void SetClubInfoVisible(bool showF)
    {
        SimpleComeOutBehaviour tComeOut = m_ClubMainInfo.GetComponent<SimpleComeOutBehaviour>();
        if (showF)
        {
            if (tComeOut.IsOpen == false)
            {
                tComeOut.setOpen();
            }
        }
        else
        {
            tComeOut.setClose();
        }

        tComeOut = m_ClubBuildPanel.GetComponent<SimpleComeOutBehaviour>();
        if (showF)
        {
            if (tComeOut.IsOpen == false)
            {
                tComeOut.setOpen();
            }
        }
        else
        {
            tComeOut.setClose();
        }
    }

    private void SetDefaultClubMainInfo() {
        if (Singleton<ClubManager>.Instance.IsMyClubExist) {
            m_ClubMainInfo.SetClubData(Singleton<ClubManager>.Instance.MyClub.Club);
        } else {
            m_ClubMainInfo.SetClubData(null);
        }
    }

    /// <summary>
    /// Expects children named INCLUB and OUTCLUB under obj; exactly one is left active, chosen by
    /// membership.
    /// </summary>
    private void ShowInoutClub(GameObject obj) {
        obj.transform.Find("INCLUB").gameObject.SetActive(Singleton<ClubManager>.Instance.IsMyClubExist);
        obj.transform.Find("OUTCLUB").gameObject.SetActive(!Singleton<ClubManager>.Instance.IsMyClubExist);
    }

    // ript event
    void OnClickRecommendRefresh() {
        if (m_JoiningCheck.enabled) {
            m_JoiningCheck.isChecked = false;
        }

        SendReqRecommendList();
    }

    /// <summary>
    /// Also unchecks the joining box, then gives the search input focus so typing and submitting
    /// reach OnSubmitName.
    /// </summary>
    void OnClickSearch() {
        if (m_JoiningCheck.enabled) {
            m_JoiningCheck.isChecked = false;
        }
        m_SearchInput.selected = true;
    }

    /// <summary>
    /// Restores the cached recommended list without a new request.
    /// </summary>
    void OnClickSearchClose() {
        SetRecClubList();
    }

    void SendReqRecommendList() {
        CS_Club_Recommend_List req = new CS_Club_Recommend_List ();
        NetworkManager.Instance.ReqSendMsg (req);
    }

    void SendReqJoinList() {
        CS_Club_Join_List req = new CS_Club_Join_List ();
        NetworkManager.Instance.ReqSendMsg (req);
    }

    /// <summary>
    /// Caches the recommended clubs so that unchecking the joining box or closing search can redraw
    /// them without a request.
    /// </summary>
    public void OpenClubList(List<BasicClub> recClubList) {
        m_RecClubList = recClubList;

        SetRecClubList();
    }

    /// <summary>
    /// Rows map one to one onto clubs from index 0. Rows beyond the club count are hidden, and
    /// clubs beyond the row count are not shown. The first row is then selected, which also fills
    /// the info panel. An empty list shows the create-club notice and resets the info panel to the
    /// player's own club, or none.
    /// </summary>
    private void SetRecClubList() {
        m_SearchList.SetActive(false);

        if (m_RecClubList == null || m_RecClubList.Count == 0) {
            m_EmptyList.SetActive(true);
            m_EmptyList.transform.Find("Notice").GetComponent<UIStaticLabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_create_content3");
            SetDefaultClubMainInfo();

            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                m_ClubListItems[i].gameObject.SetActive(false);
            }
        } else {
            m_EmptyList.SetActive(false);
            bool haveClub = Singleton<ClubManager>.Instance.IsMyClubExist;
            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                if (i < m_RecClubList.Count) {
                    m_ClubListItems[i].gameObject.SetActive(true);
                    m_ClubListItems[i].SetData(m_RecClubList[i], !haveClub, false, haveClub);
                } else {
                    m_ClubListItems[i].gameObject.SetActive(false);
                }
            }
            SelectItemList(m_ClubListItems[0].gameObject);
        }
    }
    
    /// <summary>
    /// Leaves one selection marker showing. The info panel takes the club stored on the row's
    /// ClubInfoBehaviour, so obj needs both components.
    /// </summary>
    public void SelectItemList(GameObject obj) {
        foreach (ClubListItem item in m_ClubListItems)
        {
            item.m_Selected.SetActive(false);
        }
        obj.GetComponent<ClubListItem>().m_Selected.SetActive(true);
        m_ClubMainInfo.SetClubData(obj.GetComponent<ClubInfoBehaviour>().ClubInfo);
    }

    /// <summary>
    /// Join-list reply handler; null resets. Either way the checkbox is left enabled and unchecked,
    /// and only the label colors differ: green when applications exist, gray otherwise. A pending
    /// reload then checks the box, which runs OnStateJoinClubList(true) and shows the new list, or
    /// a notice if it is now empty.
    /// </summary>
    public void SetJoinClubList(List<BasicClub> joinClubList) {
        m_JoiningClubList = joinClubList;

        if (m_JoiningClubList != null && m_JoiningClubList.Count > 0) {
            m_JoiningCheck.enabled = true;
            m_JoiningCheck.isChecked = false;
            m_JoiningCheckable.color = HasJoin;
            m_JoiningCheckable.effectColor = HasJoinEff;
        } else {
            m_JoiningCheck.enabled = true;
            m_JoiningCheck.isChecked = false;
            m_JoiningCheckable.color = NoJoin;
            m_JoiningCheckable.effectColor = NoJoinEff;
        }

        if (m_JoinWaiting == true) {
            m_JoinWaiting = false;
            m_JoiningCheck.isChecked = true;
        }
    }

    // '가입 현황' 체크 박스 클릭 시 이벤트
    void OnStateJoinClubList(bool state) {

        if (state == false) {
            SetRecClubList();
        } else {
            if (m_JoiningClubList == null || m_JoiningClubList.Count == 0) {
                m_JoiningCheck.isChecked = false;
                // 체크 박스 체크가 활성화 되는 시점과 요청 응답을 받는 시점에 차이가 발생 할 수 있기에
                // if 문 으로 처리.
                if (MsgBoxManager.Instance != null)
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_apply_fail_title", "ui_club_join_apply_fail_content");
                }

                return;
            }

            SetJoinClubList();
        }
    }

    /// <summary>
    /// Same row filling as SetRecClubList, but for the player's pending applications and with
    /// different SetData flags, again selecting the first row.
    /// </summary>
    void SetJoinClubList() {
        m_SearchList.SetActive(false);

        if (m_JoiningClubList == null || m_JoiningClubList.Count == 0) {
            m_EmptyList.SetActive(true);
            m_EmptyList.transform.Find("Notice").GetComponent<UIStaticLabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_search_result_content");
            SetDefaultClubMainInfo();

            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                m_ClubListItems[i].gameObject.SetActive(false);
            }
        } else {
            m_EmptyList.SetActive(false);

            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                if (i < m_JoiningClubList.Count) {
                    m_ClubListItems[i].gameObject.SetActive(true);
                    m_ClubListItems[i].SetData(m_JoiningClubList[i], false, true, false);
                } else {
                    m_ClubListItems[i].gameObject.SetActive(false);
                }
            }
            SelectItemList(m_ClubListItems[0].gameObject);
        }
    }

    /// <summary>
    /// Search reply handler. No results opens a notice whose callback requests the recommended list
    /// again. Otherwise the search text is formatted into the localized result template before the
    /// rows are filled.
    /// </summary>
    public void SetSearchClubList(List<BasicClub> searchClubList) {
        m_SearchClubList = searchClubList;

        if (m_SearchClubList == null || m_SearchClubList.Count == 0) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(SendReqRecommendList, "ui_club_list_title", "ui_club_join_search_result_content", null, null, true);
            return;
        }

        m_SearchResult.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_search_result"), m_SearchTxt);

        SetSearchClubList();
    }

    /// <summary>
    /// Search results start at row 1 and row 0 is hidden. For example, 3 clubs fill rows 1 to 3,
    /// the rest are hidden, and row 1 is selected. m_SearchList is shown even on the empty branch.
    /// </summary>
    private void SetSearchClubList() {
        m_SearchList.SetActive(true);

        if (m_SearchClubList == null || m_SearchClubList.Count == 0) {
            m_EmptyList.SetActive(true);
            m_EmptyList.transform.Find("Notice").GetComponent<UIStaticLabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_search_result_content");
            SetDefaultClubMainInfo();

            for (int i = 0; i < m_ClubListItems.Count; ++i) {
                m_ClubListItems[i].gameObject.SetActive(false);
            }
        } else {
            m_EmptyList.SetActive(false);
            m_ClubListItems[0].gameObject.SetActive(false);

            bool haveClub = Singleton<ClubManager>.Instance.IsMyClubExist;

            for (int i = 1; i < m_ClubListItems.Count; ++i) {
                if (i - 1 < m_SearchClubList.Count) {
                    m_ClubListItems[i].gameObject.SetActive(true);
                    m_ClubListItems[i].SetData(m_SearchClubList[i - 1], !haveClub, false, haveClub);
                } else {
                    m_ClubListItems[i].gameObject.SetActive(false);
                }
            }
            SelectItemList(m_ClubListItems[1].gameObject);
        }
    }

    /// <summary>
    /// Remembers the club so RecvJoinMsg can match the reply, then opens a confirmation whose
    /// callback sends the join request.
    /// </summary>
    public void ReqJoinClub(GameObject obj) {
        SelectItemList(obj);
        m_JoinReqClub = obj.GetComponent<ClubInfoBehaviour>().ClubInfo;

        m_ClubMsg.OpenClubMsg(delegate() {
            SendJoinMsg(m_JoinReqClub.club_sid);
        }, m_JoinReqClub, "ui_club_join_popup_title", SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_popup_content"), null, true, null);
    }

    void SendJoinMsg(int sid) {
        CS_Club_Join req = new CS_Club_Join ();
        req.club_sid = sid;
        NetworkManager.Instance.ReqSendMsg (req);
    }

    /// <summary>
    /// Ignores replies for any club other than the one remembered in ReqJoinClub. With invite false
    /// the player joined directly: club info is requested again, and its reply sees the new sid and
    /// reopens, along with a club ball update. Otherwise an application was filed, and the
    /// message's callback reloads the join list.
    /// </summary>
    public void RecvJoinMsg(int sid, bool invite) {
        if (m_JoinReqClub.club_sid == sid) {
            if (!invite) {
                CS_Club_Mem_ClubInfo req = new CS_Club_Mem_ClubInfo();
                NetworkManager.Instance.ReqSendMsg(req);

                NetworkManager.Instance.ReqSendMsg(new CS_Update_ClubBall());

                m_ClubMsg.OpenClubMsg(null, m_JoinReqClub, "ui_club_join_complete_popup_title", SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_complete_popup_content"), null, false, null);
            } else {
                m_ClubMsg.OpenClubMsg(ReloadJoinList, m_JoinReqClub, "ui_club_join_apply_complete_popup_title", SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_apply_complete_popup_content"), null, false, null);
            }
        }
    }

    /// <summary>
    /// The reply is handled by RecvJoinCancelMsg, which reloads the join list.
    /// </summary>
    public void ReqCancelJoinClub(GameObject obj) {
        CS_Club_Join_Cancel req = new CS_Club_Join_Cancel();
        req.club_sid = obj.GetComponent<ClubInfoBehaviour>().ClubInfo.club_sid;
        NetworkManager.Instance.ReqSendMsg(req);
    }
    
    public void RecvJoinCancelMsg() {
        ReloadJoinList();
    }

    /// <summary>
    /// The flag makes the reply check the joining box so the refreshed list is shown.
    /// </summary>
    void ReloadJoinList() {
        m_JoinWaiting = true;
        CS_Club_Join_List req = new CS_Club_Join_List ();
        NetworkManager.Instance.ReqSendMsg (req);
    }

    // my club
    void OnClickCreateClub() {
        // Both limits are read as localized text and parsed with Int32.Parse, which throws unless
        // the entry is a plain integer. Example: a limit of 10 and home level 9 shows error5 and
        // stops before the gold check.
        int homeLvLimit = Int32.Parse(SingletonBehaviour<DBManager>.Instance.GetText("ui_club_create_rank"));
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv < homeLvLimit) {
            if (MsgBoxManager.Instance != null) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_creation_popup_title", "ui_club_creation_popup_error5");
            }
            return;
        }

        int goldLimit = Int32.Parse(SingletonBehaviour<DBManager>.Instance.GetText("ui_club_creation_popup_gold"));
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold < goldLimit) {
            if (MsgBoxManager.Instance != null) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_creation_popup_title", "ui_club_creation_popup_error2");
            }
            return;
        }

        // ReOpen is handed over as the callback so the panel rebuilds from current membership.
        m_ClubCreate.Open(ReOpen);
    }

    /// <summary>
    /// Clearing m_IsOpen gets past Open's repeat guard, so the panel redraws with the tab chosen
    /// from current membership.
    /// </summary>
    public void ReOpen() {
        m_IsOpen = false;
        Open(true);
    }

    void OnClickClubNotice() {
        m_ClubNoticePopup.Open(true);
    }

    public void OnClickClubMemberHis(BasicClub club) {
        m_ClubMemberHisPanel.Open(true, club);
    }

    public void OnClickClubBoard(BasicClub club) {
        m_ClubBoardPanel.Open(true, club);
	}

	public void AppBackButtonClick()
	{
		MenuMain.instance.ShowClub(false);
	}

	// chatting
	void OnClickChat(){
        // The chat popup opens only from InitChat's callback.
        SingletonBehaviour<ChatNetworkManager>.Instance.InitChat(
            delegate () {
                MsgBoxManager.Instance.ChatPopup.Open(true);
            });
    }

    /// <summary>
    /// Creates the popup once under m_MsgBoxClubItemUseParent, with unit scale and zero local
    /// position; later calls return the same instance.
    /// </summary>
    public MsgBoxClubItemUse CreateMsgBoxClubItemUse()
    {
        if (m_MsgBoxClubItemUse == null)
        {
            GameObject go = Instantiate(m_PrefabMsgBoxClubItemUse) as GameObject;
            Transform t = go.transform;
            t.parent = m_MsgBoxClubItemUseParent;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;

            m_MsgBoxClubItemUse = go.GetComponent<MsgBoxClubItemUse>();
        }

        return m_MsgBoxClubItemUse;
    }
}
