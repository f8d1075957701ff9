/*
 * Drives the colosseum screen: a title bar with spirit points, a card for the next challenge
 * match, a paged ranking list with world, friend and global tabs, the player's season record, and
 * buttons for the season reward, reset and BP purchase. Server data arrives through a fixed
 * pattern: a method registers this component with NetworkManager for a reply command, sends a CS
 * packet, and the matching OnRecv handler deregisters and redraws. OnRecv_SC_ColosseumInfo stores
 * the reply in ColosseumManager and calls ShowColosseumInfo, which resets the page and tab fields
 * and then fills each section from the manager. CurPage, TabPage and CurMaxList are shared by the
 * paging, tab and ranking methods. World and global pages are fetched from the server one page at
 * a time, while friend pages are cut locally from arFriendRankList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameListColosseumInfo : MonoBehaviour
{
    /// <summary>
    /// Used as the divisor in GetTotalPage and UpdatePageLabel and as the page stride in
    /// UpdateFriendRankPage.
    /// </summary>
    const int c_nMaxCountOnePage = 5;           // 한 페이지에 보여주는 갯수
    const int c_nMaxPage = 20;                  // 최대 페이지가 20의 배수
    /// <summary>
    /// GetTotalRankCount caps every tab's count at this value. In UpdateHighRankPage, a player
    /// ranked above it gets an own row inserted on the last page.
    /// </summary>
    const int c_nExceptionShowRank = 100;       // 안전하게 처리를 위해서 정의

    const int c_nHighFontSize = 30;
    const int c_nNorFontSize = 24;
    /// <summary>
    /// Each channel is divided by 255 to give Unity's 0..1 range. SetRankItemMe applies it to the
    /// player's name, and SetRankItem sets the name back to white on reused rows.
    /// </summary>
    static Color c_MyNameLabelColor = new Color(254/255f, 238/255f, 99/255f);

    /// <summary>
    /// 콜로세움 정보 표시 관련 멤버
    /// ParentBattleInfo : 다음 도전 경기 정보 표시에 관련된 오브젝트 Transform
    /// ParentRanking : 전체/친구 랭킹 정보 표시에 관련된 오브젝트 Transform
    /// ParentSeasonInfo : 나의 시즌 랭킹 정보 표시에 관련된 오브젝트 Transform
    /// ParentTitleBar : 최상단 타이틀 바 정보 표시에 관련된 오브젝트 Transform
    /// </summary>
    public Transform ParentBattleInfo;              
    public Transform ParentRanking;
    /// <summary>
    /// ShowColosseumInfo activates exactly one of these two button groups, depending on
    /// IsGlobalServer, and reads the tab backgrounds from it.
    /// </summary>
    public Transform ParentKrBtnsRank;
    public Transform ParentGlobalBtnsRank;
    public Transform ParentSeasonInfo;
    public Transform ParentTitleBar;

    public GameObject SprChampionBG;
    public TweenAlphaGroup BtnPrevSeasonRewardTw = null;    // 지난 시즌 보상 버튼 Tween Alpha

    /// <summary>
    /// Parents of the normal and discounted BP cost labels. SetBattleInfo restarts their TweenAlpha
    /// components when a discount applies.
    /// </summary>
    public Transform m_ParentBPNormal = null;
    public Transform m_ParentBPDec = null;
    public UILabel LabelBPNormal = null;
    public UILabel LabelBPDec = null;
    /// <summary>
    /// Strike line drawn over the normal BP cost. SetBattleInfo scales its width to the length of
    /// LabelBPNormal's text.
    /// </summary>
    public UILabel LabelBPLine = null;
    /// <summary>
    /// Awake binds its state change to OnStateChangeColo.
    /// </summary>
    public UICheckbox BtnColosseumCheck = null;

    /// <summary>
    /// Filled with the elapsed share of the season by SetRemainDate.
    /// </summary>
    public UISlider ResetRemain = null;
    public UILabel ResetRemainLabel = null;

    /// <summary>
    /// OnStateChangeColo disables this bar and enables SprColoExtGrayBar, then fades the latter in.
    /// </summary>
    public UISprite SprColoGrayBar = null;
    public UISprite SprColoExtGrayBar = null;

    /// <summary>
    /// Zero based; UpdatePageLabel shows it plus one, and the server page requests send it as is.
    /// </summary>
    int CurPage;                            // 현재 페이지 번호
    /// <summary>
    /// ShowColosseumInfo starts on 2 for the global server and on 0 otherwise; UnShow sets 0.
    /// </summary>
    int TabPage;                            // 세계 : 0, 친구 : 1,  Global : 2
    /// <summary>
    /// Copied from ColosseumManager.MaxList in ShowColosseumInfo and replaced by max_list from
    /// every rank page reply.
    /// </summary>
    int CurMaxList;                         // 현재 전체 리스트 수 (item 최대 인원 결정에 사용)

    /// <summary>
    /// Set by OkColosseumInfoReset and cleared at the end of OnRecv_SC_ColosseumInfo. IsValidStart
    /// returns false while it is set.
    /// </summary>
    bool RequestInfo = false;               // 정보 갱신을 위한 요청인지 확인하기 위한 멤버

    // 랭킹 텝 버튼 백그라운드 오브젝트
    GameObject BtnHighRankBackground;
    GameObject BtnFriendRankBackground;
    /// <summary>
    /// Null when the Korean button group is in use. SetRankBtn checks for null before touching it.
    /// </summary>
    GameObject BtnGlobalRankBackground;

    void Awake() 
    {
        // The handler must be in place before the checkbox changes state, otherwise the first
        // toggle sends no info request.
        BtnColosseumCheck.onStateChange = OnStateChangeColo;        
    }

    /// <summary>
    /// Rewinds the slide tweens. SetShowSlideAnim skips any tween whose tweenFactor is above zero,
    /// so after this rewind the panels slide in again the next time the screen is shown.
    /// </summary>
    void OnDisable()
    {
        foreach (Transform trBattleInfo in ParentBattleInfo)
        {
            TweenPosition tw = trBattleInfo.GetComponent<TweenPosition>();
            if (tw != null)
            {
                tw.Reset();
            }             
        }

        // ParentRanking and ParentSeasonInfo must carry a TweenPosition, because GetComponent's
        // result is used without a null check.
        ParentRanking.GetComponent<TweenPosition>().Reset();
        ParentSeasonInfo.GetComponent<TweenPosition>().Reset();
    }

    /// <summary>
    /// Acts only when the checkbox turns on; turning it off does nothing here. The receiver is
    /// registered before the packet is sent so that the reply reaches OnRecv_SC_ColosseumInfo,
    /// which redraws the whole screen.
    /// </summary>
    void OnStateChangeColo(bool state) 
    {
        if (state)
        {
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
            CS_ColosseumInfo packet = new CS_ColosseumInfo();
            NetworkManager.Instance.ReqSendMsg(packet, false);

            ColosseumManager.Instance.LastVisitType = eCOLOSSEUMTYPE.ORG;

            SprColoGrayBar.enabled = false;
            SprColoExtGrayBar.enabled = true;

            // Initialize before Play restarts the fade of the extended gray bar on every toggle.
            SprColoExtGrayBar.GetComponent<TweenAlpha>().Initialize();
            SprColoExtGrayBar.GetComponent<TweenAlpha>().Play(true);
        }
    }

    public void Show()                      // 상단 타이틀 바만 표시되도록 처리
    {
        ParentTitleBar.gameObject.SetActive(true);
        // Play followed by Reset starts the tween over from its beginning, so a title bar already
        // on screen animates in again.
        ParentTitleBar.GetComponent<TweenPosition>().Play(true);
        ParentTitleBar.GetComponent<TweenPosition>().Reset();

        // Hidden here. SetChampionBG may show it later, once the flag slide finishes.
        SprChampionBG.gameObject.SetActive(false);

        SetTitleBarInfo();
    }

    /// <summary>
    /// Shows current and maximum spirit as two labels; for example, 7 and 10 display as "7" next to
    /// "/10".
    /// </summary>
    void SetTitleBarInfo()                  // 상단 타이틀 관련 정보 표시
    {
        Transform trBP = ParentTitleBar.Find("BP");

        UILabel bpLabel = trBP.Find("Label").GetComponent<UILabel>();
        bpLabel.text = PlayerAssetManager.Instance.AssetInfo.Spirit.ToString();

        UILabel bpTotalLabel = trBP.Find("LabelTotal").GetComponent<UILabel>();
        bpTotalLabel.text = "/" + PlayerAssetManager.Instance.AssetInfo.MaxSpirit;
    }

    /// <summary>
    /// Resets the paging and tab state before drawing, so every info reply lands on the first page
    /// of the default tab. The tab background objects are cached here, before SetRankingInfo,
    /// because SetRankBtn reads them.
    /// </summary>
    public void ShowColosseumInfo()         // Colosseum 정보 표시
    {
        CurPage = 0;        
        // On the global server the default tab is 2 (Global). UnShow, however, resets TabPage to
        // 0.
        TabPage = Singleton<OptionManager>.Instance.IsGlobalServer ? 2 : 0;
        CurMaxList = ColosseumManager.Instance.MaxList;

        if (Singleton<OptionManager>.Instance.IsGlobalServer) 
        {
            ParentGlobalBtnsRank.gameObject.SetActive(true);
            ParentKrBtnsRank.gameObject.SetActive(false);

            BtnHighRankBackground = ParentGlobalBtnsRank.Find("BtnHighRank").Find("Background").gameObject;
            BtnFriendRankBackground = ParentGlobalBtnsRank.Find("BtnFriendRank").Find("Background").gameObject;
            BtnGlobalRankBackground = ParentGlobalBtnsRank.Find("BtnGlobalRank").Find("Background").gameObject;
        } else 
        {
            ParentGlobalBtnsRank.gameObject.SetActive(false);
            ParentKrBtnsRank.gameObject.SetActive(true);

            BtnHighRankBackground = ParentKrBtnsRank.Find("BtnHighRank").Find("Background").gameObject;
            BtnFriendRankBackground = ParentKrBtnsRank.Find("BtnFriendRank").Find("Background").gameObject;
            BtnGlobalRankBackground = null;
        }

        ParentBattleInfo.gameObject.SetActive(true);
        ParentRanking.gameObject.SetActive(true);
        ParentSeasonInfo.gameObject.SetActive(true);
                
        // Slide tweens start before the content is filled. The GroupFlag tween's onFinished is
        // hooked here, so the champion background waits for the flag to arrive.
        SetShowSlideAnim();

        SetBattleInfo();
        SetRankingInfo();
        SetSeasonInfo();
        SetTitleBarInfo();
        
        MatchManager.Instance.m_PlayStartChapterId = 0;     // 매치 시작 챕터 초기화
    }

    /// <summary>
    /// Hides the three content sections but leaves the title bar visible. Page and tab go back to
    /// 0.
    /// </summary>
    public void UnShow()                    // Colosseum 정보 숨기기
    {
        CurPage = 0;
        TabPage = 0;
        
        ParentBattleInfo.gameObject.SetActive(false);
        ParentRanking.gameObject.SetActive(false);
        ParentSeasonInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays each TweenPosition in ParentBattleInfo, and those of the ranking and season panels,
    /// from its start. Tweens that have already moved are skipped, so a repeat call does not
    /// restart panels already on screen.
    /// </summary>
    void SetShowSlideAnim()                 // ColosseumInfo List 표시 애니메이션 관련 처리
    {
        foreach (Transform trBattleInfo in ParentBattleInfo)
        {
            TweenPosition tw = trBattleInfo.GetComponent<TweenPosition>();
            if ( tw != null)
            {
                if ( tw.tweenFactor > 0.0f)
                    continue;

                tw.Play(true);
                tw.Reset();

                if (trBattleInfo.name == "GroupFlag")
                {
                    // The flag's tween calls SetChampionBG when it finishes, so the champion
                    // background appears only after the flag slides in.
                    tw.onFinished = SetChampionBG;                    
                }
            }                   
        }

        TweenPosition twRanking = ParentRanking.GetComponent<TweenPosition>();
        if (twRanking.tweenFactor <= 0.0f)
        {
            twRanking.Play(true);
            twRanking.Reset();
        }

        TweenPosition twSeason = ParentSeasonInfo.GetComponent<TweenPosition>();
        if (twSeason.tweenFactor <= 0.0f)
        {
            twSeason.Play(true);
            twSeason.Reset();
        }
    }

    /// <summary>
    /// Shows the flag variant named after ColosseumManager.ChampType, fills the round, team value
    /// and enemy ace for the CHAMPION or NORMAL type, shows the BP cost with any discount, and
    /// swaps to the end group once the current CMatch is closed. For any other ChampType the round,
    /// team and enemy fields keep their earlier text.
    /// </summary>
    void SetBattleInfo()                    // 다음 도전할 맞대결 정보 표시 
    {
        // 비활성화 상태로 변경
        Transform trFlag = ParentBattleInfo.Find("GroupFlag");
        // This relies on eCOLOSSEUM being contiguous from NORMAL to CHAMPION, and on GroupFlag
        // having one child named after each value.
        for (int i = (int)eCOLOSSEUM.NORMAL; i <= (int)eCOLOSSEUM.CHAMPION; ++i)
        {            
            trFlag.Find(((eCOLOSSEUM)i).ToString()).gameObject.SetActive(false);
        }

        // The child object is looked up by the enum name, so its name must match the value's
        // ToString.
        Transform trChampType = trFlag.Find(ColosseumManager.Instance.ChampType.ToString());
        trChampType.gameObject.SetActive(true);

        Match GameCMatch = DBManager.Instance.GetGameMatch(ColosseumManager.Instance.Match);
        // The current Match must be a CMatch: the 'as' cast yields null otherwise, and CMatchData
        // is dereferenced below without a check.
        CMatch CMatchData = GameCMatch as CMatch;

        if (ColosseumManager.Instance.ChampType == eCOLOSSEUM.CHAMPION)
        {
            Match NormalRMatchData = DBManager.Instance.GetGameMatch(ColosseumManager.Instance.ChampMatch);
            RMatch RMatchData = NormalRMatchData as RMatch;

            // 챔피언이 되기 위해선 일반 대전 1개 조건이 있으므로 경기수는 표시되는 CM 경기 0으로 설정
            UILabel LabelRound = trFlag.Find("LabelRound").GetComponent<UILabel>();
            LabelRound.text = string.Format(DBManager.Instance.GetText("ui_arena_order_game"), CMatchData.match_number);

            UILabel LabelTeamValue = trFlag.Find("LabelTeamValue").GetComponent<UILabel>();
            // Passing ChampMatchLv makes GetCMatchTeamCapacity use that one level for every
            // player, instead of the per-player levels stored in the RMatch.
            int nNumber = GetCMatchTeamCapacity(RMatchData, ColosseumManager.Instance.ChampMatchLv);
            LabelTeamValue.text = nNumber.ToString();
                        
            Character CharData = DBManager.Instance.GetCharacter(RMatchData.match_player_ace);
            UISprite SprEnemy = trFlag.Find("SprEnemy").GetComponent<UISprite>();                                 
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemy, CharData, 0);            
        }
        else if (ColosseumManager.Instance.ChampType == eCOLOSSEUM.NORMAL)
        {
            UILabel LabelRound = trFlag.Find("LabelRound").GetComponent<UILabel>();
            LabelRound.text = string.Format(DBManager.Instance.GetText("ui_arena_order_game"), CMatchData.match_number);

            UILabel LabelTeamValue = trFlag.Find("LabelTeamValue").GetComponent<UILabel>();
            // Level 0 selects the per-player levels stored in the CMatch.
            int nNumber = GetCMatchTeamCapacity(CMatchData);
            LabelTeamValue.text = nNumber.ToString();
        
            Character CharData = DBManager.Instance.GetCharacter(CMatchData.match_player_ace);
            UISprite SprEnemy = trFlag.Find("SprEnemy").GetComponent<UISprite>();                                 
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemy, CharData, 0);            
        }

        // 챔피언이 되기 위해선 CM은 무조건 0이므로 CM의 lv는 날릴 필요가 있음
        UILabel LabelChampLevel = trFlag.Find("LabelChampLevel").GetComponent<UILabel>();
        LabelChampLevel.text = string.Format(DBManager.Instance.GetText("ui_arena_next_challenge_champion_lv"), ColosseumManager.Instance.ChampMatchLv);
                
        Transform trBattleInfoBtn = ParentBattleInfo.Find("GroupBtn");       

        // The non-discount layout is restored on every call, so a discount shown earlier does not
        // remain when GetConsumeBP no longer lowers the cost.
        LabelBPNormal.gameObject.SetActive(true);
        LabelBPDec.gameObject.SetActive(false);
        LabelBPLine.gameObject.SetActive(false);

        m_ParentBPNormal.GetComponent<UIPanel>().alpha = 1.0f;

        m_ParentBPNormal.GetComponent<TweenAlpha>().Initialize();
        m_ParentBPDec.GetComponent<TweenAlpha>().Initialize();

        LabelBPNormal.text = CMatchData.match_req_bp.ToString();
        // The base cost goes through GetConsumeBP. A different result means a discount applies,
        // and both prices are then shown.
        int nReqBPDec = MatchManager.Instance.GetConsumeBP(CMatchData.match_req_bp);

        if (CMatchData.match_req_bp != nReqBPDec)
        {
            LabelBPDec.gameObject.SetActive(true);
            LabelBPLine.gameObject.SetActive(true);

            // Line width is the character count times the label's x scale times 2. For example,
            // "12" at scale 24 gives 2 × 24 × 2 = 96, and the y scale is kept.
            LabelBPLine.transform.localScale = new Vector3(LabelBPNormal.text.Length * LabelBPNormal.transform.localScale.x * 2.0f, LabelBPLine.transform.localScale.y, 1.0f);
            LabelBPDec.text = nReqBPDec.ToString();

            m_ParentBPNormal.GetComponent<TweenAlpha>().Play(true);
            m_ParentBPDec.GetComponent<TweenAlpha>().Play(true);
        }
        bool bEnd = IsEnd(CMatchData);

        ParentBattleInfo.Find("GroupEnd").gameObject.SetActive(bEnd);
        ParentBattleInfo.Find("GroupDeco").gameObject.SetActive(!bEnd);
        ParentBattleInfo.Find("GroupFlag").gameObject.SetActive(!bEnd);
        // The button is re-enabled before the end check, so an earlier closed state does not carry
        // over once a new match opens.
        trBattleInfoBtn.GetComponent<UIPanel>().alpha = 1.0f;
        trBattleInfoBtn.Find("BtnBattleStart").GetComponent<BoxCollider>().enabled = true;

        // 모든 경기가 접수 완료가 되도록 CM 오픈 경우, RM 종료시점 문제로 매번 최초에만 CM 오픈을...
        if (bEnd)                                                                        
        {            
            // A closed match dims the button group to 0.6 and disables the start button's
            // collider, so it no longer receives taps.
            trBattleInfoBtn.GetComponent<UIPanel>().alpha = 0.6f;
            trBattleInfoBtn.Find("BtnBattleStart").GetComponent<BoxCollider>().enabled = false;

            ParentBattleInfo.Find("GroupEnd").GetComponent<TweenAlpha>().Play(true);
            ParentBattleInfo.Find("GroupEnd").GetComponent<TweenAlpha>().Reset();
        }                   
    }

    /// <summary>
    /// A CMatch with match_open equal to 0 counts as the end of the run.
    /// </summary>
    bool IsEnd(CMatch CMatchData)
    {        
        return CMatchData.match_open == 0;
    }

    /// <summary>
    /// Redraws from data already held in ColosseumManager; no request is sent.
    /// </summary>
    void SetRankingInfo()                   // 랭킹 정보 셋팅
    {
        SetRankBtn(TabPage);
        UpdateRankPage(CurPage);
    }

    /// <summary>
    /// Fills the season number, nickname (on the Korean server; the global label replaces it on the
    /// global server), rank, the ace of the selected team, battle and score records, the reward
    /// button and the remaining time.
    /// </summary>
    void SetSeasonInfo()                    // 나의 시즌 기록 정보 셋팅
    {
        UILabel LabelSeason = ParentSeasonInfo.Find("LabelSeason").GetComponent<UILabel>();
        LabelSeason.text = string.Format(DBManager.Instance.GetText("ui_arena_season_number"), ColosseumManager.Instance.Season);

        UILabel LabelName = ParentSeasonInfo.Find("LabelName").GetComponent<UILabel>();
        LabelName.text = Util.GetStringTrimNull(PlayerAssetManager.Instance.AssetInfo.NickName);
        LabelName.gameObject.SetActive(!Singleton<OptionManager>.Instance.IsGlobalServer);

        UILabel LabelGlobalRank = ParentSeasonInfo.Find("LabelGlobalRank").GetComponent<UILabel>();
        LabelGlobalRank.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer);

        UILabel LabelRank = ParentSeasonInfo.Find("LabelRank").GetComponent<UILabel>();
        UILabel LabelRank1 = ParentSeasonInfo.Find("LabelRank1").GetComponent<UILabel>();

        // High ranks get a larger label (scale 30) without a percentage. Others get scale 24,
        // followed by the percentage label.
        bool bHigh = ColosseumManager.Instance.IsRateHighRank(ColosseumManager.Instance.Rank); 
        if (bHigh)
        {
            LabelRank.transform.localScale = new Vector3(30f, 30f, 1f);
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), ColosseumManager.Instance.Rank);            
            LabelRank1.gameObject.SetActive(false);            

        }
        else
        {
            LabelRank.transform.localScale = new Vector3(24f, 24f, 1f);
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), ColosseumManager.Instance.Rank);
            LabelRank1.gameObject.SetActive(true);                       

            // Percent position among players below rank 50. For example, Rank 151 with MaxList
            // 1050 gives (151 - 51) / (1050 - 50) × 100 = 10, shown as "(10.000%)".
            float rate = (ColosseumManager.Instance.Rank - 50 - 1) / (float)(ColosseumManager.Instance.MaxList - 50) * 100f;
            // Places LabelRank1 right after the rendered width of LabelRank: relativeSize.x ×
            // scale.x + local x, at the same y and z.
            float fLabelRankLocalPosX = (LabelRank.relativeSize.x * LabelRank.transform.localScale.x) + LabelRank.transform.localPosition.x;
            LabelRank1.transform.localPosition = new Vector3(fLabelRankLocalPosX, LabelRank.transform.localPosition.y, LabelRank.transform.localPosition.z);
            LabelRank1.text = string.Format("({0:0.000}%)", rate);
        }

        Match GameCMatch = DBManager.Instance.GetGameMatch(ColosseumManager.Instance.Match);
        CMatch CMatchData = GameCMatch as CMatch;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a team index that was never saved
        // falls back to team 1.
        int TeamIdx = PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey("PlayTeamIdx"));
        if (TeamIdx == 0) TeamIdx = 1;

        TeamFormation TeamData = TeamFormationManager.Instance.GetFormation(TeamIdx);
        UISprite SprCard = ParentSeasonInfo.Find("SprCard").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, TeamData.Ace, true);

        // 전투 전적 정보 표시        
        Transform trGroupBattle = ParentSeasonInfo.Find("GroupBattle");

        UILabel LabelBattleCountValue = trGroupBattle.Find("LabelCountValue").GetComponent<UILabel>();
        // Treats match_number minus one as the number of battles played, floored at 0; for
        // example, match number 1 shows 0.
        LabelBattleCountValue.text = Mathf.Max(0, CMatchData.match_number - 1).ToString();

        UILabel LabelBattleBestValue = trGroupBattle.Find("LabelBestValue").GetComponent<UILabel>();
        LabelBattleBestValue.text = Mathf.Max(0, ColosseumManager.Instance.HighMatch).ToString();

        // 득점 페널티 정보 표시
        Transform trGroupScore = ParentSeasonInfo.Find("GroupScore");
        
        UILabel LabelScoreValue = trGroupScore.Find("LabelScoreValue").GetComponent<UILabel>();
        LabelScoreValue.text = Mathf.Max(0, ColosseumManager.Instance.Score).ToString();

        UILabel LabelScoreBestValue = trGroupScore.Find("LabelBestValue").GetComponent<UILabel>();
        LabelScoreBestValue.text = Mathf.Max(0, ColosseumManager.Instance.HighScore).ToString();

        SetRewardStateType();
        SetRemainDate();
    }

    /// <summary>
    /// Slider = 1 − remaining/total. For example, 1440 of 10080 minutes left fills about 0.857 of
    /// the bar; the label is built from the remaining minutes.
    /// </summary>
    public void SetRemainDate()             // 시즌 종료 시점의 남은 일자 표시
    {
        // 최대 기간 대비 정규화
        float rate = (float)ColosseumManager.Instance.RemainMinutes / (float)ColosseumManager.Instance.TotalRemainMinutes;

        // 최대 기간 대비 현재 기간 만큼 표시
        ResetRemain.sliderValue = 1.0f - rate;

        // 시즌 종료 몇일 몇시간 후 표시
        ResetRemainLabel.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", ColosseumManager.Instance.RemainMinutes);
    }

    /// <summary>
    /// RewardType 1 restarts the button's alpha tween. Any other value stops the tween and pins the
    /// alpha at 0.5. OnRecv_SC_ColosseumReward calls this again after a claim succeeds.
    /// </summary>
    void SetRewardStateType()               // 지난 시즌 보상 버튼 상태 표시
    {        
        if (ColosseumManager.Instance.RewardType == 1)      // 받기 가능
        {
            BtnPrevSeasonRewardTw.Play(true);
            BtnPrevSeasonRewardTw.Reset();
        }
        else                                                // 받기 불가
        {
            BtnPrevSeasonRewardTw.enabled = false;
            BtnPrevSeasonRewardTw.alpha = 0.5f;                                    
        }
    }
    
    /// <summary>
    /// Enables only the background of the selected tab; values outside 0..2 leave the backgrounds
    /// as they are. The global background is touched only when it exists.
    /// </summary>
    void SetRankBtn(int nTabPage)           // 세계 / 국내 랭킹 탭 버튼 표시
    {
        if( nTabPage == 0 )
        {
            BtnHighRankBackground.SetActive(true);
            BtnFriendRankBackground.SetActive(false);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(false);
            }
        }
        else if( nTabPage == 1 )
        {
            BtnHighRankBackground.SetActive(false);
            BtnFriendRankBackground.SetActive(true);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(false);
            }
        }
        else if( nTabPage == 2 )
        {
            BtnHighRankBackground.SetActive(false);
            BtnFriendRankBackground.SetActive(false);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Draws one ranking row for another player. It clears the High, Normal and Mine overlays, then
    /// picks High or Normal through IsHighRank, and fills the card, battle count, country, name,
    /// club and score. index picks the High child named "Rank{index}", so High needs a child for
    /// every index a caller passes.
    /// </summary>
    void SetRankItem(Transform ParentRankItem , BasicColosseumRank ColoRank, int nRank , int index)
    {
        ParentRankItem.Find("High").gameObject.SetActive(false);
        ParentRankItem.Find("Normal").gameObject.SetActive(false);
        ParentRankItem.Find("Mine").gameObject.SetActive(false);

        bool bRateHighRank = ColosseumManager.Instance.IsHighRank(nRank);
        if (bRateHighRank)
        {
            Transform trHigh = ParentRankItem.Find("High");
            trHigh.gameObject.SetActive(true);  
            foreach(Transform child in trHigh)
            {
                child.gameObject.SetActive(false);
            }

            Transform trChildRank = trHigh.Find(string.Format("Rank{0}", index));
            trChildRank.gameObject.SetActive(true);
          
            UILabel LabelRank = trChildRank.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = nRank.ToString();            
        }
        else
        {
            Transform trNormal = ParentRankItem.Find("Normal");
            trNormal.gameObject.SetActive(true);

            UILabel LabelRank = trNormal.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), nRank);
        }
               
        Character CharData = DBManager.Instance.GetCharacter(ColoRank.card_id);
        UISprite SprCard = ParentRankItem.Find("SprCard").GetComponent<UISprite>();
        // If the character is not found, the sprite is left untouched and keeps the image this
        // reused row showed before.
        if (CharData != null)
        {
            // 특훈 단계와 스킨 장착 정보가 반영된 카드 이미지 출력
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, CharData, ColoRank.special_lv, true, null, ColoRank.basic_skin_equip, ColoRank.special_skin_equip);
        }

        UILabel LabelBattle = ParentRankItem.Find("LabelBattle").GetComponent<UILabel>();
        LabelBattle.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_game"), ColoRank.match);

        // 국가 표시 관련
        UISprite CountryIcon = ParentRankItem.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
        string Country = Util.GetStringTrimNull(ColoRank.country);
        // The flag is shown only on the global server and only when the trimmed country string is
        // non-empty.
        CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(Country));
        if (CountryIcon.gameObject.activeSelf)
        {
            CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(Country);
            CountryIcon.MakePixelPerfect();
        }

        UILabel LabelName = ParentRankItem.Find("NameParent").Find("LabelName").GetComponent<UILabel>();
        LabelScroller lbScrollName = LabelName.GetComponent<LabelScroller>();
        // Scrolling is stopped before the text changes. Init(true) then re-measures the new text,
        // and scrolling resumes only if Init returns true.
        if (lbScrollName != null)
        {
            lbScrollName.Stop();
        }
        LabelName.text = Util.GetStringTrimNull(ColoRank.strNickName);
        // Resets the color, because this row may earlier have been drawn by SetRankItemMe in the
        // player's yellow.
        LabelName.color = Color.white;
        if (lbScrollName != null && lbScrollName.Init(true))
        {
            lbScrollName.Play();
        }

        UILabel LabelClubName = ParentRankItem.Find("NameParent").Find("ClubName").GetComponent<UILabel>();
        LabelScroller lbScrollClubName = LabelClubName.GetComponent<LabelScroller>();
        if (lbScrollClubName != null)
        {
            lbScrollClubName.Stop();
        }
        LabelClubName.text = Util.GetStringTrimNull(ColoRank.club_name);
        if (lbScrollClubName != null && lbScrollClubName.Init(true))
        {
            lbScrollClubName.Play();
        }

        UILabel LabelPoint = ParentRankItem.Find("LabelPoint").GetComponent<UILabel>();
        LabelPoint.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_score"), ColoRank.score);
    }

    /// <summary>
    /// Draws the player's own row from local data rather than from a rank entry: the Mine overlay,
    /// the selected team's ace, HighMatch, HighScore, the country from NetworkManager, the club
    /// from ClubManager, and the name in c_MyNameLabelColor.
    /// </summary>
    void SetRankItemMe(Transform ParentRankItem , int index, int Rank)
    {               
        ParentRankItem.Find("High").gameObject.SetActive(false);
        ParentRankItem.Find("Normal").gameObject.SetActive(false);
        ParentRankItem.Find("Mine").gameObject.SetActive(true);

        bool bRateHighRank = ColosseumManager.Instance.IsHighRank(Rank);
        if (bRateHighRank)
        {
            Transform trHigh = ParentRankItem.Find("High");
            trHigh.gameObject.SetActive(true);
            foreach(Transform child in trHigh)
            {
                child.gameObject.SetActive(false);
            }

            // High children are picked by rank − 1, so rank 1 shows Rank0.
            Transform trChildRank = trHigh.Find(string.Format("Rank{0}", Rank - 1));
            trChildRank.gameObject.SetActive(true);

            UILabel LabelRank = trChildRank.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = Rank.ToString();
        }
        else
        {
            Transform trNormal = ParentRankItem.Find("Normal");
            trNormal.gameObject.SetActive(true);

            UILabel LabelRank = trNormal.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), Rank);
        }

        Match GameCMatch = DBManager.Instance.GetGameMatch(ColosseumManager.Instance.HighMatch);
        CMatch CMatchData = GameCMatch as CMatch;

        int TeamIdx = PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey("PlayTeamIdx"));
        if (TeamIdx == 0) TeamIdx = 1;

        TeamFormation TeamData = TeamFormationManager.Instance.GetFormation(TeamIdx);
        UISprite SprCard = ParentRankItem.Find("SprCard").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, TeamData.Ace, true);

        UILabel LabelBattle = ParentRankItem.Find("LabelBattle").GetComponent<UILabel>();
        // A negative HighMatch displays as 0.
        LabelBattle.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_game"), Mathf.Max(0, ColosseumManager.Instance.HighMatch));

        // 국가 표시 관련
        UISprite CountryIcon = ParentRankItem.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
        string Country = SingletonBehaviour<NetworkManager>.Instance.Country;
        CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(Country));
        if (CountryIcon.gameObject.activeSelf)
        {
            CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(Country);
            CountryIcon.MakePixelPerfect();
        }

        UILabel LabelName = ParentRankItem.Find("NameParent").Find("LabelName").GetComponent<UILabel>();
        LabelScroller lbScrollName = LabelName.GetComponent<LabelScroller>();
        if (lbScrollName != null)
        {
            lbScrollName.Stop();
        }
        LabelName.text = Util.GetStringTrimNull(PlayerAssetManager.Instance.AssetInfo.NickName);
        LabelName.color = c_MyNameLabelColor;
        if (lbScrollName != null && lbScrollName.Init(true))
        {
            lbScrollName.Play();
        }

        UILabel LabelClubName = ParentRankItem.Find("NameParent").Find("ClubName").GetComponent<UILabel>();
        LabelScroller lbScrollClubName = LabelClubName.GetComponent<LabelScroller>();
        if (lbScrollClubName != null)
        {
            lbScrollClubName.Stop();
        }
        LabelClubName.text = ClubManager.Instance.GetClubName();
        if (lbScrollClubName != null && lbScrollClubName.Init(true))
        {
            lbScrollClubName.Play();
        }

        UILabel LabelPoint = ParentRankItem.Find("LabelPoint").GetComponent<UILabel>();
        LabelPoint.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_score"), Mathf.Max(0, ColosseumManager.Instance.HighScore));
    }
    
    /// <summary>
    /// Tabs 0 and 2 count CurMaxList and tab 1 counts FriendCount, each capped at 100. For example,
    /// a MaxList of 3500 yields 100.
    /// </summary>
    int GetTotalRankCount()                 // 보여져야하는 랭킹에 대한 갯수
    {        
        int TotalCount = 0;
        if (TabPage == 0 || TabPage == 2)   // 세계
        {
            TotalCount = Mathf.Min(CurMaxList, c_nExceptionShowRank);
        }
        else                                // 친구
        {           
            TotalCount = Mathf.Min(ColosseumManager.Instance.FriendCount, c_nExceptionShowRank);
        }

        return TotalCount;        
    }

    /// <summary>
    /// Returns the zero-based index of the last page, (count − 1) / 5. For example, 100 gives 19
    /// (twenty pages), 6 gives 1, and 1 gives 0. A count of 0 gives −1 / 5 = 0 under C# truncation,
    /// and Max keeps the result at zero or above.
    /// </summary>
    int GetTotalPage()                      // Page를 5단위로 나눌때 총 페이지 수
    {
        int nTotalPage = 0;

        if (GetTotalRankCount() - 1 == 0)   // 몇 등인지 상태에 따라서 달라짐
        {
            nTotalPage = 0;
        }
        else                                // 1등이 아닌 나머지 팀 정보와 empty data 인 경우에 대한 처리
        {
            nTotalPage = Mathf.Max(0, (GetTotalRankCount() - 1) / c_nMaxCountOnePage);
        }
        
        return nTotalPage;        
    }

    /// <summary>
    /// Ignores a click on the tab that is already active. The tab highlight changes at once, while
    /// the rows change only when OnRecv_SC_ColosseumChangeRankPage handles the page 0 reply.
    /// </summary>
    void HighRankBtnClick()                 // 세계 랭킹 버튼 클릭
    {
        if (TabPage == 0)
        {
            return;
        }
        CurPage = 0;
        TabPage = 0;

        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

        CS_ColosseumChangeRankPage packet = new CS_ColosseumChangeRankPage();
        packet.page = CurPage;
        // On the global server this tab requests type 1; otherwise it requests type 0. The Global
        // tab always sends 0.
        packet.type = (byte)(Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0);
        NetworkManager.Instance.ReqSendMsg(packet, false);

        SetRankBtn(TabPage);
    }

    /// <summary>
    /// Friend rankings are held locally, so switching to this tab redraws at once without a
    /// request.
    /// </summary>
    void FriendRankBtnClick()               // 친구 랭킹 버튼 클릭
    {
        if (TabPage == 1)
        {
            return;
        }

        CurPage = 0;
        TabPage = 1;

        UpdateRankPage(CurPage);

        SetRankBtn(TabPage);
    }

    /// <summary>
    /// Same flow as HighRankBtnClick, except that the request type is always 0.
    /// </summary>
    void GlobalRankBtnClick()               // Global 랭킹 버튼 클릭
    {
        if (TabPage == 2)
        {
            return;
        }

        CurPage = 0;
        TabPage = 2;

        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

        CS_ColosseumChangeRankPage packet = new CS_ColosseumChangeRankPage();
        packet.page = CurPage;
        packet.type = 0;
        NetworkManager.Instance.ReqSendMsg(packet, false);

        SetRankBtn(TabPage);
    }

    /// <summary>
    /// A click on the first page restores 0 and returns without redrawing. World and global tabs
    /// fetch the new page from the server; the friend tab redraws locally.
    /// </summary>
    void LeftPageBtnClick()                 // 현재 페이지 이전 페이지 이동
    {
        CurPage--;
        if (CurPage < 0)
        {
            CurPage = 0;
            return;
        }

        if (TabPage == 0 || TabPage == 2)
        {
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

            CS_ColosseumChangeRankPage packet = new CS_ColosseumChangeRankPage();
            packet.page = CurPage;
            // Same type rule as the tab buttons: tab 0 on the global server sends 1; all other
            // cases send 0.
            packet.type = (byte)(TabPage == 0 ? (Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0) : 0);
            NetworkManager.Instance.ReqSendMsg(packet, false);            
        }
        else
        {
            UpdateRankPage(CurPage);
        }     
    }

    /// <summary>
    /// Clamps against GetTotalPage. For example, with 12 ranks the last page is 2, so a click on
    /// page 2 restores 2 and returns.
    /// </summary>
    void RightPageBtnClick()                // 현재 페이지 다음 페이지 이동
    {
        CurPage++;
        if (CurPage > GetTotalPage())
        {
            CurPage = GetTotalPage();
            return;
        }

        if (TabPage == 0 || TabPage == 2)
        {
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

            CS_ColosseumChangeRankPage packet = new CS_ColosseumChangeRankPage();
            packet.page = CurPage;
            packet.type = (byte)(TabPage == 0 ? (Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0) : 0);
            NetworkManager.Instance.ReqSendMsg(packet, false);            
        }
        else
        {
            UpdateRankPage(CurPage);
        }
    }

    /// <summary>
    /// Shows a one-based position. The total repeats GetTotalPage's formula plus one; for example,
    /// 12 ranks display as page "1" of "3".
    /// </summary>
    void UpdatePageLabel()                  // 현재 페이지 정보를 라벨에 전달
    {
        UILabel LabelPageCur = ParentRanking.Find("LabelPageCur").GetComponent<UILabel>();
        LabelPageCur.text = (CurPage + 1).ToString();

        int TotalPage = 0;
        if (GetTotalRankCount() - 1 == 0)       // 몇 등인지 상태에 따라서 달라짐
        {
            TotalPage = 0;
        }
        else                                    // 1등이 아닌 나머지 팀 정보와 empty data 인 경우에 대한 처리
        {
            TotalPage = Mathf.Max(0, (GetTotalRankCount() - 1) / c_nMaxCountOnePage);       
        }

        UILabel LabelPageTotal = ParentRanking.Find("LabelPageTotal").GetComponent<UILabel>();
        LabelPageTotal.text = (TotalPage + 1).ToString();
    }

    /// <summary>
    /// Tabs 0 and 2 draw from the server page already in arRankList, tab 1 from the local friend
    /// list. The page label is updated after either.
    /// </summary>
    void UpdateRankPage(int nPage)          // nPage 에 맞게 item 들 정보 표시
    {
        // 국내 / 해외 (실시간) + friend rank
        if (TabPage == 0 || TabPage == 2)
        {
            UpdateHighRankPage(nPage);
        }
        else if (TabPage == 1)     
        {
            UpdateFriendRankPage(nPage);
        }

        UpdatePageLabel();
    }

    /// <summary>
    /// Fills slot i from arRankList[i], which holds the page that OnRecv_SC_ColosseumChangeRankPage
    /// copied in most recently; arRankList needs at least as many entries as RankingItems has
    /// children. Entries with sid 0 are hidden, and an entry whose sid matches the player's
    /// UserHandle is drawn by SetRankItemMe.
    /// </summary>
    void UpdateHighRankPage(int nPage)      // nPage 맞게 세계 (Global) 랭킹 표시
    {
        bool BeforeRefreshCharData = false;     // 나의 순위가 표시 범위 밖일 때 나의 순위를 전달했는지 확인하기 위한 멤버

        // On the world tab of the global server the player's own row is never inserted, even
        // beyond rank 100.
        bool bIsGlobalRankTab = Singleton<OptionManager>.Instance.IsGlobalServer && TabPage == 0;
        Transform trRankingItems = ParentRanking.Find("RankingItems");        
        for (int i = 0; i < trRankingItems.childCount; ++i)
        {
            Transform ParentRankItem = trRankingItems.Find(string.Format("Item{0}", i)).Find("ColosseumRankItem");
            ParentRankItem.gameObject.SetActive(true);
            BasicColosseumRank ColoRank = ColosseumManager.Instance.arRankList[i];
            
            // 본 가이드 항목 하단에 Global 서버의 경우 숨진 내 순위에는 나오지 않도록 추가 
            if (!bIsGlobalRankTab && CurPage == GetTotalPage() && !BeforeRefreshCharData && ColosseumManager.Instance.Rank > c_nExceptionShowRank)
            {
                // The own row goes into the first empty slot or, on a full page, into slot 4. For
                // example, three ranked rows followed by sid 0 put the player in slot 3 and hide
                // slot 4.
                if ((i == 4) || (ColoRank.sid == 0))
                {                    
                    SetRankItemMe(ParentRankItem, i, ColosseumManager.Instance.Rank);                    
                    BeforeRefreshCharData = true;
                    continue;
                }
            }
            
            // After the own row has been inserted, every later slot on the page is hidden.
            if (BeforeRefreshCharData || ColoRank.sid == 0 )        // 세계 대전 랭킹이 없을 경우 안보일수도
            {
                ParentRankItem.gameObject.SetActive(false);
            }
            // 랭킹 목록에 내가 있는 경우 나의 정보 출력
            else if (ColoRank.sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)      
            {                
                SetRankItemMe(ParentRankItem, i, ColoRank.rank);
            }
            else                                                    // 랭킹 정보 출력
            {
                SetRankItem(ParentRankItem, ColoRank, ColoRank.rank, i);
            }
        }
    }

    /// <summary>
    /// Page 0 puts the player in slot 0 and fills the other slots from arFriendRankList, skipping
    /// the player's own entry so it appears once. Later pages shift their start index to make up
    /// for that. For example, with a zero-based own friend rank of 6, page 0 shows list[0..3], page
    /// 1 starts at list[4] and skips list[6], and page 2 starts at list[10].
    /// </summary>
    void UpdateFriendRankPage(int nPage)    // nPag 맞게 친구 랭킹 표시
    {
        bool BeforeRefreshCharData = false;

        Transform trRankingItems = ParentRanking.Find("RankingItems");        
        // Starting index into arFriendRankList, before the adjustments below.
        int nBasicIndex = nPage * c_nMaxCountOnePage;                       // 페이지 단위를 고려한 기본 Index        
        int nMaxFriendCount = ColosseumManager.Instance.arFriendRankList.Count;
        int nMyRank = ColosseumManager.Instance.GetMyFriendRank();
        int nProcessCount = 0;
        
        // 하단은 두 가지 정보를 고려해서 처리       
        if (nPage != 0 && nMyRank > 4)
        {
            nBasicIndex--;
        }

        // Pages past the own entry have already skipped it once, so the start moves forward again
        // to stay aligned.
        if (nBasicIndex > nMyRank && nMyRank >= 5)      // 중간에 본인 정보가 들어간 경우에 대한 처리
        {
            nBasicIndex++;
        }

        for (int i = 0; i < trRankingItems.childCount; ++i)
        {
            // 컴포넌트 처리
            Transform ParentRankItem = trRankingItems.Find(string.Format("Item{0}", i)).Find("ColosseumRankItem");
            ParentRankItem.gameObject.SetActive(true);

            // 페이지 1에서는 상단에 본인 정보가 들어감
            if (nBasicIndex == 0 && i == 0 && !BeforeRefreshCharData)
            {
                // nMyRank is zero based, so one is added for display.
                SetRankItemMe(ParentRankItem, i, nMyRank + 1);
                BeforeRefreshCharData = true;
                continue;
            }

            // 본인 정보가 있는 ColosseumManager.Instance.arFriendRankList[i] 와 중복을 처리하기 위해서 추가
            // 본인 정보가 들어가지 않아야 하므로 하나 증가
            BasicColosseumRank ColoFriendRank;
            ColoFriendRank = new BasicColosseumRank();

            // Past the end of the list, a new BasicColosseumRank is used, and a sid of 0 then
            // hides the slot.
            if (nProcessCount + nBasicIndex < nMaxFriendCount)
            {
                ColoFriendRank = ColosseumManager.Instance.arFriendRankList[nProcessCount + nBasicIndex];
            }

            if (ColoFriendRank.sid != 0)
            {
                if (ColoFriendRank.sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)  // 본인 정보 처리와 redundant 처리 방지를 위한 -1
                {
                    // Stepping i back retries the same slot with the next list entry, so skipping
                    // the own entry leaves no gap.
                    i = i - 1;
                    nProcessCount += 1;
                }
                else
                {
                    // Rank and High index both use the absolute list position, so list[k] is shown
                    // as rank k + 1.
                    SetRankItem(ParentRankItem, ColoFriendRank, nProcessCount + nBasicIndex + 1, nProcessCount + nBasicIndex);
                    nProcessCount += 1;
                }
            }
            else
            {
                ParentRankItem.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// The reply is handled by OnRecv_SC_ColosseumReward.
    /// </summary>
    void PrevSeasonRewardBtnClick()         // 지난 시즌 보상 버튼 클릭
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_REWARD, this);

        CS_ColosseumReward packet = new CS_ColosseumReward();
        NetworkManager.Instance.ReqSendMsg(packet, false);
    }

    /// <summary>
    /// Stores reward_type before anything else. Type 0 with value 0 and type −1 each open a notice
    /// and return without redrawing the button. Other types open the reward popup and refresh the
    /// button state. Popups open only while MenuMain.instance exists.
    /// </summary>
    void OnRecv_SC_ColosseumReward(SC_ColosseumReward msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_REWARD, this);
        
        ColosseumManager.Instance.RewardType = msg.reward_type;

        if (msg.type == 0 && msg.value == 0)                                                                                // 보상 데이터 None 인 경우
        {
            if (MenuMain.instance != null)
            {                
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_arena_reward_fail_title", "ui_arena_reward_fail");                
            }
            return;
        }
        else if (msg.type == -1)                                                                                            // 이벤트 정보는 있으나 종료 시간이 되면 또 열리지 않는 다는 범위 체크에 걸리는 경우
        {
            if (MenuMain.instance != null)
            {                
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_arena_reward_fail_title", "ui_arena_reward_standby");                
            }            
            return;
        }
        
        // The server type is one higher than eMissionRewardType; for example, type 1 maps to enum
        // value 0.
        eMissionRewardType eType = (eMissionRewardType)(msg.type - 1);
        if (MenuMain.instance != null)
        {                        
            MsgBoxManager.Instance.MsgBoxReward.OpenColosseumReward(eType, msg.value, msg.chawonsuk);
        }       
        
        SetRewardStateType();
    }

    /// <summary>
    /// The prompt text depends on whether FreeReset is above zero. Choosing yes runs
    /// OkColosseumInfoReset. Nothing opens without MenuMain.instance.
    /// </summary>
    void ResetBtnClick()                    // 리셋 버튼 클릭
    {
        if (MenuMain.instance != null)
        {
            if (ColosseumManager.Instance.FreeReset > 0)
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(delegate { OkColosseumInfoReset(); }, "ui_arena_reset", "ui_arena_reset_popup_free");                                
            }
            else
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(delegate { OkColosseumInfoReset(); }, "ui_arena_reset", "ui_arena_reset_popup_pay");
            }
        }
    }

    /// <summary>
    /// RequestInfo stays set until the info reply that OnRecv_SC_ColosseumReset requests has been
    /// handled.
    /// </summary>
    void OkColosseumInfoReset()             // 리셋 버튼 기준으로 실제 리셋 기능 구현
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_RESET, this);
            
        CS_ColosseumReset packet = new CS_ColosseumReset();
        NetworkManager.Instance.ReqSendMsg(packet, false);

        RequestInfo = true;
    }
    
    /// <summary>
    /// Sums UIUtil.GetCardCapacity over the thirteen fielded players (four each in f, m and d, plus
    /// g); the three trailing zero slots are skipped. Each player is loaded into one reused
    /// InvenCard at either the forced nLevel or its own stored level. Characters that are not found
    /// or that match IsExtraCardID add nothing.
    /// </summary>
    int GetCMatchTeamCapacity(Match MatchData, int nLevel = 0)
    {
        int[] itemIDArray = new int[16]{  MatchData.match_player_f1                                                 // 필드 0
                                        , MatchData.match_player_f2                                                 // 필드 1
                                        , MatchData.match_player_f3                                                 // 필드 2
                                        , MatchData.match_player_f4                                                 // 필드 3
                                        , MatchData.match_player_m1                                                 // 미드 0
                                        , MatchData.match_player_m2                                                 // 미드 1
                                        , MatchData.match_player_m3                                                 // 미드 2
                                        , MatchData.match_player_m4                                                 // 미드 3
                                        , MatchData.match_player_d1                                                 // 수비 0
                                        , MatchData.match_player_d2                                                 // 수비 1
                                        , MatchData.match_player_d3                                                 // 수비 2
                                        , MatchData.match_player_d4                                                 // 수비 3
                                        , MatchData.match_player_g                                                  // 골키퍼
                                        , 0, 0, 0 };                                                                // 예비 멤버
        int[] idLvArray = new int[16]{    MatchData.match_player_f1_lv                                              // 선수별 레벨
                                        , MatchData.match_player_f2_lv
                                        , MatchData.match_player_f3_lv
                                        , MatchData.match_player_f4_lv
                                        , MatchData.match_player_m1_lv
                                        , MatchData.match_player_m2_lv
                                        , MatchData.match_player_m3_lv
                                        , MatchData.match_player_m4_lv
                                        , MatchData.match_player_d1_lv
                                        , MatchData.match_player_d2_lv
                                        , MatchData.match_player_d3_lv
                                        , MatchData.match_player_d4_lv
                                        , MatchData.match_player_g_lv
                                        , 0, 0, 0 };
        // Skill levels for each card; the default has one 1 followed by zeros.
        byte[] byteArray = new byte[]{ 1, 0, 0, 0 };
        // A positive match_skill_lv replaces all four entries; for example, 3 gives {3, 3, 3, 3}.
        if (MatchData != null && MatchData.match_skill_lv > 0)
        {
            for (int i = 0; i < byteArray.Length; i++)
                byteArray[i] = (byte)MatchData.match_skill_lv;
        }

        InvenCard invenCard = new InvenCard();
        int nCapacity = 0;
        for (int i = 0; i < itemIDArray.Length; ++i)
        {
            if (itemIDArray[i] == 0)
                continue;
            // A nonzero nLevel overrides the per-player levels in idLvArray.
            if (nLevel != 0)
                invenCard.SetData(itemIDArray[i], (ushort)nLevel, 0, 0, 0, 0, 0, 0, 0, byteArray);
            else
                invenCard.SetData(itemIDArray[i], (ushort)idLvArray[i], 0, 0, 0, 0, 0, 0, 0, byteArray);

            // The character is looked up through the number that SetData stored in CharInfo, not
            // through the raw id.
            Character entireData = DBManager.Instance.GetCharacter(invenCard.CharInfo.Ch_Number);
            if (entireData != null && !InvenCard.IsExtraCardID(entireData.Ch_ID, entireData.Ch_Position, entireData.Ch_Element))
            {                                
                nCapacity += UIUtil.GetCardCapacity(invenCard);
            }
        }
        invenCard = null;

        return nCapacity;
    }
    #region msg functions
    /// <summary>
    /// Copies the reply field by field into the existing arRankList elements; strings are copied
    /// into their existing buffers with ArrayMemCopy. arRankList must have at least msg.Rank.Length
    /// entries, and slots beyond that count keep their earlier contents.
    /// </summary>
    void OnRecv_SC_ColosseumChangeRankPage(SC_ColosseumChangeRankPage msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

        for (int i = 0; i < msg.Rank.Length; ++i )
        {
            ColosseumManager.Instance.arRankList[i].card_id = msg.Rank[i].card_id;
            ColosseumManager.Instance.arRankList[i].special_lv = msg.Rank[i].special_lv;
            ColosseumManager.Instance.arRankList[i].match = msg.Rank[i].match;
            ColosseumManager.Instance.arRankList[i].rank = msg.Rank[i].rank;
            ColosseumManager.Instance.arRankList[i].score = msg.Rank[i].score;
            ColosseumManager.Instance.arRankList[i].sid = msg.Rank[i].sid;
            ColosseumManager.Instance.arRankList[i].basic_skin_equip = msg.Rank[i].basic_skin_equip;
            ColosseumManager.Instance.arRankList[i].special_skin_equip = msg.Rank[i].special_skin_equip;
            
            CNetConverter.ArrayMemCopy(msg.Rank[i].country, ColosseumManager.Instance.arRankList[i].country);
            CNetConverter.ArrayMemCopy(msg.Rank[i].strNickName, ColosseumManager.Instance.arRankList[i].strNickName);
            CNetConverter.ArrayMemCopy(msg.Rank[i].club_name, ColosseumManager.Instance.arRankList[i].club_name);
        }

        if (msg.type == 0)      // type 0 : 세계 대전 랭킹 Max List
        {
            // Only type 0 replies update the manager's MaxList, while CurMaxList below takes every
            // reply's max_list.
            ColosseumManager.Instance.MaxList = msg.max_list;
        }

        CurMaxList = msg.max_list;        
        // The page comes from the reply, so the displayed page follows what the server actually
        // returned.
        CurPage = msg.page;
        
        UpdateRankPage(CurPage);
    }

    /// <summary>
    /// Result 0 shows a completion notice whose callback runs RefreshInfo; result 1 shows a failure
    /// notice. An info request goes out in every case, and its reply redraws the screen and clears
    /// RequestInfo.
    /// </summary>
    void OnRecv_SC_ColosseumReset(SC_ColosseumReset msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_RESET, this);

        if (MenuMain.instance != null && msg.result == 0)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(delegate() { RefreshInfo(); }, "ui_arena_reset", "ui_arena_reset_complete");            
        }
        else if (MenuMain.instance != null && msg.result == 1)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_arena_reset", "ui_arena_reset_fail");    
        }
        
        CS_ColosseumInfo ColoInfo = new CS_ColosseumInfo();
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        NetworkManager.Instance.ReqSendMsg(ColoInfo, false);
    }      

    /// <summary>
    /// ColosseumExtListPanel must be on the same GameObject, since its result is used directly.
    /// RequestInfo is cleared only after the screen has been redrawn.
    /// </summary>
    void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);

        // receive
        ColosseumManager.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
        gameObject.GetComponent<ColosseumExtListPanel>().UnShow();
        gameObject.GetComponent<ColosseumExtListPanel>().SetRemainDate();

        // 콜로세움 정보 셋팅이 완료되면 통합형 콜로세움 List 표시 갱신
        ShowColosseumInfo();

        RequestInfo = false;
    }

    /// <summary>
    /// Redraws every section from cached manager data. Unlike ShowColosseumInfo, it keeps the tab,
    /// page and slide tweens as they are.
    /// </summary>
    void RefreshInfo()                      // SC_ColosseumInfo 수신을 통한 정보 갱신
    {
        SetBattleInfo();
        SetRankingInfo();
        SetSeasonInfo();
        SetTitleBarInfo();
    }

    /// <summary>
    /// Called as the GroupFlag tween's onFinished. The background is shown and its tween replayed
    /// only for the CHAMPION type; otherwise it is hidden.
    /// </summary>
    void SetChampionBG(UITweener tween)     // 챔피언 도전 BG 활성화 
    {        
        if( ColosseumManager.Instance.ChampType == eCOLOSSEUM.CHAMPION )    // 트로피 활성화
        {
            SprChampionBG.gameObject.SetActive(true);

            // Fade Out 효과
            TweenAlpha tw = SprChampionBG.GetComponent<TweenAlpha>();
            tw.Play(true);
            tw.Reset();
        }
        else
        {
            SprChampionBG.gameObject.SetActive(false);
        }
    }

    void RestoreLPBtnClick()                // 회복 버튼
    {        
        // Opens the shop purchase prompt for the BP category.
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP, 1);
    }

    /// <summary>
    /// Returns false while a reset is waiting for its info reply, and true otherwise.
    /// </summary>
    public bool IsValidStart()              // 현재 도전자 정보를 갱신할 수 있는지 여부
    {
        if (RequestInfo)
        {
            return false;
        }

        return true;
    }
    #endregion
}
