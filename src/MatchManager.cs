/*
 * MatchManager is a singleton that holds the player's match progress: normal and special matches
 * keyed by match id, end times for the listed special chapters, and all-star room data. It also
 * holds the play-start fields that the battle flow sets and later reads to decide which page to
 * open next. Chapter and league queries classify chapters by match status, find the current league
 * chapter from the highest owned match id of a story mode, and rank the player against rival
 * league results. Small values are kept in PlayerPrefs: last played chapters and modes, new-league
 * and quest markers, and a hex-encoded match-complete message that can be rebuilt and sent again
 * later. Entry restriction checks with popups, weather skill tables, lose-bonus skill levels and
 * stamina/BP cost rounding make up the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region Basic Match
/// <summary>
/// Several methods reach their state through Singleton&lt;MatchManager&gt;.Instance rather than
/// this; both see the same dictionaries and fields only when the method is called on the singleton
/// instance.
/// </summary>
public class MatchManager : Singleton<MatchManager>
{
    #region MatchList Variable
  
    public const int c_nEndPlayCount = 3; // 최대 3회 플레이
    public const int c_nSuccessRank = 0; // 순위 0 는 승리
    public const int c_nSpecialValidEnterLevel = 5; // 입장 가능 레벨
    /// <summary>
    /// Compared with the chapter_num of the current normal league chapter in
    /// IsPossibleOpenStoryMode, so challenge mode opens once that number reaches this value.
    /// </summary>
    public const int c_cOpenChallengeModeChapterIndex = 30; // 챌린지가 오픈될 챕터 
    public const int c_cOpenHellModeChapterIndex = 76; // 헬모드가 오픈될 챕터
    /// <summary>
    /// The following strings are PlayerPrefs key names; every use passes them through
    /// OptionManager.GetPlayerPrefsKey first, so the stored key is whatever that method derives
    /// from them.
    /// </summary>
    public const string c_SaveNewQuest = "NewQuest";
    public const string c_SaveQuestCnt = "QuestCnt";
    /// <summary>
    /// Format string whose {0} is filled with the eSTORYMODE name, so each story mode gets its own
    /// new-league key, e.g. "NORMAL_MCNewLeague" for a mode named NORMAL.
    /// </summary>
    public const string c_SaveStoryNewLeague = "{0}_MCNewLeague";
    public const string c_SaveLastPlayStoryMode = "LastPlayStoryMode";
    public const string c_SaveLastPlaySpecialChapter = "LastPlaySpecialChapter";
    public const string c_SaveLastPlaySpecialChapterSt = "LastPlaySpecialChapterStatus";
    public const string c_SaveSendFailMatch = "SendFailMatchComplete";
    public const string c_SaveSendFailMatchType = "SendFailMatchType";
    public const string c_SaveSendFailGalaxyEarnMatchReward = "SendFailGalaxyEarnMatchReward";

    #endregion

    #region Member Variable

    /// <summary>
    /// Indexed by (int)eSTORYMODE; the three-item initializer only compiles if
    /// ConstValue.MaxStoryModeCount is a constant equal to three, and the constructor writes the
    /// same strings again by enum value.
    /// </summary>
    public string[] m_arSaveLastPlayKey = new string[ConstValue.MaxStoryModeCount]
    { "LastNormalPlayerChapter", "LastChallengePlayerChapter", "LastHellPlayerChapter"};

    /// <summary>
    /// Normal match progress keyed by match id; GetMatchInfo checks this dictionary before the
    /// special one, and FilterAndSortMatchList reads only its keys.
    /// </summary>
    private Dictionary<int, BasicMatch> m_dicBasicMatch = new Dictionary<int, BasicMatch>();
    public Dictionary<int, BasicMatch> dicMatch { get { return m_dicBasicMatch; } }

    /// <summary>
    /// Special match entries keyed by match id; GetMatchInfo returns their nested match when the id
    /// is not found among the normal matches.
    /// </summary>
    private Dictionary<int, BasicSpecialMatch> m_dicBasicSpecialMatch = new Dictionary<int, BasicSpecialMatch>();
    public Dictionary<int, BasicSpecialMatch> dicSpecialMatch { get { return m_dicBasicSpecialMatch; } }

    public Action OnRecvSpecialMatchFunc { get; set; }

    /// <summary>
    /// Besides end times, the key set serves as the list of currently listed special chapters for
    /// SpecialMatchChapterCnt, IsExistGuerrilla and GetQuestCount.
    /// </summary>
    private Dictionary<int, DateTime> m_dicChapterEndTimes = new Dictionary<int, DateTime>();
    public Dictionary<int, DateTime> dicChapterEndTimes { get { return m_dicChapterEndTimes; } }

    private HashSet<int> m_setQuestMatchs = new HashSet<int>();
    public HashSet<int> setQuestMatchs { get { return m_setQuestMatchs; } }

    private Dictionary<long, BasicAllStarRoomInfo> m_dicAllStarRoomInfo = new Dictionary<long, BasicAllStarRoomInfo>();
    public Dictionary<long, BasicAllStarRoomInfo> dicAllStarRoomInfo { get { return m_dicAllStarRoomInfo; } }

    /// <summary>
    /// Play-start state: InitializePlayStart and InitializePrevPlayMatchInfo reset it, and the
    /// IsDirect*Page checks read it after a battle to choose the page to open.
    /// </summary>
    public eCONTENT m_PlayStartContent { get; set; }
    public eCHAPTER m_PlayStartChapterType { get; set; }
    public int m_PlayStartChapterId { get; set; }
    public bool m_PlayBattle { get; set; }
    public int PlayMatchId { get; set; }
    public bool PlayPVP { get; set; }
    public eSTORYMODE CurrentMode { get; set; }
    public eMOVEPAGE_INFO eMovePageInfo { get; set; }

    #endregion

    #region Player Revision Variable

    /// <summary>
    /// Indexed by (int)eSTORYMODE; SortMatchRank uses the value as the player's score, and
    /// IsValidPlayMCNewLeague requires the start chapter to be complete whenever the value is
    /// nonzero.
    /// </summary>
    public int[] PlayerStoryModeLeagueResult = new int[ConstValue.MaxStoryModeCount]; // 0이면 진행하지 않은 리그
    /// <summary>
    /// Outer index is the story mode, inner index is the position of a match in the chapter's
    /// matchs array; the constructor allocates the inner arrays with MaxMatchInLeague entries each.
    /// </summary>
    public int[][] RivalTeamLeagueResult = new int[ConstValue.MaxStoryModeCount][];

    #endregion Player Revision Variable

    #region Weather Variable

    /// <summary>
    /// Both tables are indexed by (int)eWEATHER and read through GetWeatherSkillId and
    /// GetWeatherImmunitySkillId, which return 0 for indexes past the end.
    /// </summary>
    public int[] m_arWeatherSkillList = new int[ConstValue.MaxWeatherCount];
    public int[] m_arWeatherImmunitySkillList = new int[ConstValue.MaxWeatherCount];

    public MatchManager()
    {
        for (int i = 0; i < ConstValue.MaxStoryModeCount; ++i)
        {
            // Without these allocations every inner array would be null, and InitLeagueResult and
            // SortMatchRank would throw when they index into them.
            RivalTeamLeagueResult[i] = new int[ConstValue.MaxMatchInLeague];
        }

        // Every weather, NONE included, gets an ordinary skill id here, while the immunity table
        // below gives NONE the id 0.
        m_arWeatherSkillList[(int)eWEATHER.NONE] = 1000000;
        m_arWeatherSkillList[(int)eWEATHER.HOT] = 1000001;
        m_arWeatherSkillList[(int)eWEATHER.RAIN] = 1000002;
        m_arWeatherSkillList[(int)eWEATHER.GRAVITY] = 1000003;
        m_arWeatherSkillList[(int)eWEATHER.WIND] = 1000004;
        m_arWeatherSkillList[(int)eWEATHER.GRAVE] = 1000005;

        // A 0 entry makes GetWeatherImmunitySkillId return 0 for NONE, the same value it returns
        // for an out-of-range weather.
        m_arWeatherImmunitySkillList[(int)eWEATHER.NONE] = 0;
        m_arWeatherImmunitySkillList[(int)eWEATHER.HOT] = 1100001;
        m_arWeatherImmunitySkillList[(int)eWEATHER.RAIN] = 1100002;
        m_arWeatherImmunitySkillList[(int)eWEATHER.GRAVITY] = 1100003;
        m_arWeatherImmunitySkillList[(int)eWEATHER.WIND] = 1100004;
        m_arWeatherImmunitySkillList[(int)eWEATHER.GRAVE] = 1100005;

        // Writes the same strings as the field initializer, this time placed by enum value, so
        // each key sits at its mode's index whatever order the enum values have.
        m_arSaveLastPlayKey[(int)eSTORYMODE.NORMAL] = "LastNormalPlayerChapter";
        m_arSaveLastPlayKey[(int)eSTORYMODE.CHALLENGE] = "LastChallengePlayerChapter";
        m_arSaveLastPlayKey[(int)eSTORYMODE.HELL] = "LastHellPlayerChapter";
    }

    #endregion Weather Variable

    #region Normal Match Function

    #region Open Check
    /// <summary>
    /// NORMAL is always open and CHALLENGE depends on progress; HELL and any other value return
    /// false. Example: a current normal chapter_num of 29 keeps challenge closed, and 30 opens it.
    /// </summary>
    public bool IsPossibleOpenStoryMode(eSTORYMODE eMode)
    {
        if (eMode == eSTORYMODE.NORMAL)
            return true;

        if (eMode == eSTORYMODE.CHALLENGE)
        {
            // GetLeagueChapterIndex returns 0 when no normal match is owned or its chapter is not
            // found, so a new player sees challenge as closed.
            return GetLeagueChapterIndex(eSTORYMODE.NORMAL) >= c_cOpenChallengeModeChapterIndex;
        }
        else if (eMode == eSTORYMODE.HELL)
        {
            return false;
        }

        return false;
    }
    #endregion Open Check

    #region Player Match Complete Get Function

    #region Mission Data Function
    /// <summary>
    /// Counts mission flags over cleared normal matches only. Matches with no DB entry, the
    /// tutorial event match and matches with match_open 0 are skipped. Each byte of MissionStatus
    /// adds one to the total, and each nonzero byte also adds one to the clear count. Example:
    /// statuses [1,0,1] add 3 to the total and 2 to the clear count.
    /// </summary>
    public void GetNormalMatchMissionCnt(out int outClearCnt, out int outTotalCnt)
    {
        outClearCnt = 0;
        outTotalCnt = 0;

        foreach (BasicMatch MatchInfo in dicMatch.Values)
        {
            if (MatchInfo.MatchStatus == (byte)eMATCHSTATUS.CLEAR)
            {
                // A DB lookup runs for each cleared match, so the cost grows with the size of
                // dicMatch.
                Match MatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchInfo.MatchId);

                if (null == MatchData || MatchData.Key == TutorialManager.st_nEventMatchId || MatchData.match_open == 0)
                    continue;

                foreach (Byte RewardStatus in MatchInfo.sMission.MissionStatus)
                {
                    outTotalCnt++;

                    if (RewardStatus != 0)
                        outClearCnt++;
                }
            }
        }
    }

    /// <summary>
    /// Returns false, with both counts at 0, when the chapter is not found or is not FREE. For a
    /// FREE chapter it counts the mission bytes of each chapter match present in dicMatch; chapter
    /// matches the player doesn't have add nothing.
    /// </summary>
    public bool GetChapterMissionCnt(int chapterID, out int outClearCnt, out int outTotalCnt)
    {
        outClearCnt = 0;
        outTotalCnt = 0;

        Chapter result = SingletonBehaviour<DBManager>.Instance.GetAllNormalGameChapter(chapterID);
        if (result != null)
        {
            // GetChapterType(Chapter, NORMAL) is decided by the first owned chapter match whose
            // status maps to a type, so a CLEAR first match is enough to make the chapter FREE.
            if (GetChapterType(result, eCONTENT.NORMAL) != eCHAPTER.FREE)
                return false;
            foreach (int nMatchID in result.matchs)
            {
                BasicMatch outValue;
                if (dicMatch.TryGetValue(nMatchID, out outValue))
                {
                    foreach (Byte RewardStatus in outValue.sMission.MissionStatus)
                    {
                        outTotalCnt++;
                        if (RewardStatus != 0)
                            outClearCnt++;
                    }
                }
            }
            return true;
        }

        return false;
    }
    #endregion Mission Data Function
    #endregion Player Match Complete Get Function

    #region Get Match Data Function

    #region Guerrilla/Quest Get Function

    /// <summary>
    /// The number of special chapters that currently have an end time, counted whatever their type.
    /// </summary>
    public int SpecialMatchChapterCnt { get { return m_dicChapterEndTimes.Count; } }
    public bool IsExistGuerrilla
    {
        get
        {
            // Chapter ids that don't resolve to an SChapter, or that resolve to a chapter that is
            // not a guerrilla chapter, are skipped; true as soon as one guerrilla chapter is
            // found.
            foreach (int chapterKey in m_dicChapterEndTimes.Keys)
            {
                SChapter guerrillaChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(chapterKey, eCONTENT.SPECIAL, eSTORYMODE.NORMAL) as SChapter;

                if(null != guerrillaChapter && guerrillaChapter.IsGuerrilla)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// With no end times known it returns the last count cached in PlayerPrefs (0 if none was
    /// saved). Otherwise it counts the QUEST chapters and writes that count back, so reading this
    /// getter also updates the cache.
    /// </summary>
    public int GetQuestCount
    {
        get
        {
            if (m_dicChapterEndTimes.Count == 0)
            {
                return PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveQuestCnt), 0);
            }
            else
            {
                int nCnt = 0;
                foreach (int chapterKey in m_dicChapterEndTimes.Keys)
                {
                    SChapter questChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(chapterKey, eCONTENT.SPECIAL, eSTORYMODE.NORMAL) as SChapter;

                    if (null != questChapter && questChapter.chapter_type == eSPECIALCHAPTER.QUEST)
                        nCnt += 1;
                }

                PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveQuestCnt), nCnt);
                return nCnt;
            }
        }
    }
    #endregion Guerrilla/Quest Get Function

    #region Match Function
    /// <summary>
    /// Normal matches win over special matches that share an id; null means the id is in neither
    /// dictionary.
    /// </summary>
    public BasicMatch? GetMatchInfo(int MatchId)
    {
        BasicMatch matchInfo;
        if (dicMatch.TryGetValue(MatchId, out matchInfo))
        {
            return matchInfo;
        }

        BasicSpecialMatch matchSpecialInfo;
        if (dicSpecialMatch.TryGetValue(MatchId, out matchSpecialInfo))
        {
            return matchSpecialInfo.match;
        }
        return null;
    }

    /// <summary>
    /// Looks only at special matches; callers use remain_count from the result, as
    /// IsValidPlayAgainMatch does.
    /// </summary>
    public BasicSpecialMatch? GetSpecialMatchInfo(int MatchId)
    {
        BasicSpecialMatch matchSpecialInfo;
        if (dicSpecialMatch.TryGetValue(MatchId, out matchSpecialInfo))
        {
            return matchSpecialInfo;
        }
        return null;
    }

    #endregion Match Function

    #region Chapter Type Function
    /// <summary>
    /// SPECIAL and ALLSTAR content return at once. Otherwise the statuses are scanned in order and
    /// the first recognized one decides: CLEAR gives FREE, and the other listed statuses give
    /// NORMAL. Unrecognized values are skipped, and if none is recognized the result is NOTHING.
    /// Example: [CLEAR, LOSE, ...] gives FREE. The array must hold at least MaxMatchInLeague
    /// entries.
    /// </summary>
    public eCHAPTER GetChapterType(int[] arStatus, eCONTENT ContentType)
    {
        if (ContentType == eCONTENT.SPECIAL)
            return eCHAPTER.SPECIAL;
        else if (ContentType == eCONTENT.ALLSTAR)
            return eCHAPTER.ALLSTAR;

        for (int i = 0; i < ConstValue.MaxMatchInLeague; ++i)
        {
            if (arStatus[i] == (int)eMATCHSTATUS.NONE ||
                arStatus[i] == (int)eMATCHSTATUS.POSSIBLE ||
                arStatus[i] == (int)eMATCHSTATUS.IMPOSSIBLE ||
                arStatus[i] == (int)eMATCHSTATUS.LOSE ||
                arStatus[i] == (int)eMATCHSTATUS.MatchDetailStrategy ||
                arStatus[i] == (int)eMATCHSTATUS.MatchAllOutAttack)
            {
                return eCHAPTER.NORMAL;
            }
            else if (arStatus[i] == (int)eMATCHSTATUS.CLEAR)
            {
                return eCHAPTER.FREE;
            }
        }

        return eCHAPTER.NOTHING;
    }

    /// <summary>
    /// Unlike the array overload this has no ALLSTAR shortcut; ALLSTAR content falls through to the
    /// status switch.
    /// </summary>
    public eCHAPTER GetChapterType(BasicMatch MatchInfo, eCONTENT ContentType)
    {
        if (ContentType == eCONTENT.SPECIAL)
            return eCHAPTER.SPECIAL;

        switch (MatchInfo.MatchStatus)
        {
            case (int)eMATCHSTATUS.CLEAR: return eCHAPTER.FREE;
            case (int)eMATCHSTATUS.NONE:
            case (int)eMATCHSTATUS.POSSIBLE:
            case (int)eMATCHSTATUS.LOSE:
            case (int)eMATCHSTATUS.IMPOSSIBLE:
            case (int)eMATCHSTATUS.MatchDetailStrategy:
            case (int)eMATCHSTATUS.MatchAllOutAttack:
                return eCHAPTER.NORMAL;
            default: return eCHAPTER.NOTHING;
        }
    }

    /// <summary>
    /// Only CLEAR gives FREE; every other status, unknown values included, gives NORMAL, so this
    /// overload never returns NOTHING.
    /// </summary>
    public eCHAPTER GetStoryChapterType(BasicMatch MatchInfo)
    {
        if (MatchInfo.MatchStatus == (int)eMATCHSTATUS.CLEAR)
            return eCHAPTER.FREE;

        return eCHAPTER.NORMAL;
    }

    /// <summary>
    /// Every chapter match is looked up, but eType is assigned only while it is still NOTHING. The
    /// first owned match whose status maps to a type therefore decides, and a chapter with no owned
    /// matches stays NOTHING.
    /// </summary>
    public eCHAPTER GetChapterType(Chapter ChapterData, eCONTENT ContentType)
    {
        if (ContentType == eCONTENT.SPECIAL)
            return eCHAPTER.SPECIAL;

        eCHAPTER eType = eCHAPTER.NOTHING;
        int[] arMatchList = ChapterData.matchs;
        foreach (int MatchId in arMatchList)
        {
            BasicMatch? MatchInfo = GetMatchInfo(MatchId);

            if (MatchInfo != null && eType == eCHAPTER.NOTHING)
                eType = GetChapterType(MatchInfo.Value, ContentType);
        }

        return eType;
    }
    #endregion Chapter Type Function

    #region Normal Match Type Function
    /// <summary>
    /// NONE, MatchDetailStrategy and MatchAllOutAttack count as COMPLETE just like CLEAR, LOSE
    /// stays PROGRESS next to POSSIBLE, and unknown statuses give NOTHING.
    /// </summary>
    public eNORMALMATCH GetNorMatchType(BasicMatch MatchInfo)
    {
        switch (MatchInfo.MatchStatus)
        {
            case (int)eMATCHSTATUS.POSSIBLE: return eNORMALMATCH.PROGRESS;
            case (int)eMATCHSTATUS.CLEAR: return eNORMALMATCH.COMPLETE;
            case (int)eMATCHSTATUS.LOSE: return eNORMALMATCH.PROGRESS;
            case (int)eMATCHSTATUS.IMPOSSIBLE: return eNORMALMATCH.DISABLE;
            case (int)eMATCHSTATUS.MatchDetailStrategy: return eNORMALMATCH.COMPLETE;
            case (int)eMATCHSTATUS.MatchAllOutAttack: return eNORMALMATCH.COMPLETE;
            case (int)eMATCHSTATUS.NONE: return eNORMALMATCH.COMPLETE;
            default: return eNORMALMATCH.NOTHING;
        }
    }
    #endregion Normal Match Type Function
    #endregion Get Match Data Function

    #endregion Normal Match Function

    #region AllStar Function

    #region AllStar Member Variable

    /// <summary>
    /// One-shot callback: Send_CS_MyAllStar stores it and OnRev_SC_MyAllStar runs it once and then
    /// clears it.
    /// </summary>
    private Action OnRecvMyAllStarMsgFunc { get; set; }
    private MyAllStarRoomInfo m_MyAllStarRoomInfo = new MyAllStarRoomInfo();
    public int OtherAllStarRoomCnt { get; private set; }

    #endregion AllStar Member Variable

    #region AllStar Network Function

    /// <summary>
    /// The callback is stored before the request goes out; a second call before the reply replaces
    /// the first callback, so only the latest one runs.
    /// </summary>
    public void Send_CS_MyAllStar(Action onRecvFunc)
    {
        OnRecvMyAllStarMsgFunc = onRecvFunc;

        CS_MyAllStar msg = new CS_MyAllStar();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
    }

    /// <summary>
    /// Room info and the other-room count are updated before the callback runs, so the callback
    /// sees the new data. Clearing it afterwards keeps a later reply from running it again.
    /// </summary>
    public void OnRev_SC_MyAllStar(SC_MyAllStar msg)
    {
        this.MyAllStarRoomInfo.FromServerData(msg);

        OtherAllStarRoomCnt = msg.total_other_room_cnt;

        if (OnRecvMyAllStarMsgFunc != null)
        {
            OnRecvMyAllStarMsgFunc();
            OnRecvMyAllStarMsgFunc = null;
        }
    }

    /// <summary>
    /// A create reply refreshes only the room info; OtherAllStarRoomCnt and the pending callback
    /// are left as they are.
    /// </summary>
    public void OnRecv_SC_AllStarCreate(SC_AllStarCreate msg)
    {
        this.MyAllStarRoomInfo.FromServerData(msg.my_room_info);
    }

    public MyAllStarRoomInfo MyAllStarRoomInfo { get { return m_MyAllStarRoomInfo; } }

    #endregion AllStar Network Function

    #endregion AllStar Function

    #region League Function

    #region Complete Check Function
    /// <summary>
    /// Starts true and turns false for any owned chapter match that is not CLEAR. Zero ids and
    /// matches in neither dictionary are skipped, so a chapter with no owned matches counts as
    /// complete.
    /// </summary>
    public bool IsCompleteLeague(Chapter ChapterData)
    {
        bool bComplete = true;

        int[] arMatchList = ChapterData.matchs;

        for (int i = 0; i < arMatchList.Length; ++i)
        {
            if (arMatchList[i] == 0)
                continue;

            BasicMatch? MatchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchList[i]);

            if (MatchInfo != null)
            {
                if (MatchInfo.Value.MatchStatus != (int)eMATCHSTATUS.CLEAR)
                    bComplete = false;
            }
        }

        return bComplete;
    }

    /// <summary>
    /// True if any owned chapter match has LOSE status; zero ids and unknown matches are ignored in
    /// the same way as in IsCompleteLeague.
    /// </summary>
    public bool IsFailCompleteLeague(Chapter ChapterData)
    {
        bool bComplete = false;

        int[] arMatchList = ChapterData.matchs;

        for (int i = 0; i < arMatchList.Length; ++i)
        {
            if (arMatchList[i] == 0)
                continue;

            BasicMatch? MatchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchList[i]);

            if (MatchInfo != null)
            {
                if (MatchInfo.Value.MatchStatus == (int)eMATCHSTATUS.LOSE)
                    bComplete = true;
            }
        }

        return bComplete;
    }
    #endregion Complete Check Function

    #region Chapter Access Function
    /// <summary>
    /// Resets the player and rival league results only for the story mode of the current battle
    /// match; it does nothing when there is no battle match or its match_id is 0.
    /// </summary>
    public void InitLeagueResult()
    {
        if (Singleton<BattleInfo>.Instance.BattleMatch != null && Singleton<BattleInfo>.Instance.BattleMatch.match_id != 0)
        {
            eSTORYMODE eMode = Singleton<BattleInfo>.Instance.BattleMatch.GetMatchStoryMode();

            PlayerStoryModeLeagueResult[(int)eMode] = 0;
            for (int i = 0; i < RivalTeamLeagueResult[(int)eMode].Length; i++)
            {
                RivalTeamLeagueResult[(int)eMode][i] = 0;
            }
        }
    }
    #endregion Chapter Access Function

    #region PlayStart Setting Function

    /// <summary>
    /// During the normal tutorial only the tutorial step decides. Otherwise every listed condition
    /// must hold, and the start chapter must resolve either as a normal chapter of CurrentMode or
    /// as a special chapter in NORMAL mode.
    /// </summary>
    public bool IsDirectBattlePageByNormalMatch()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            if (IsDirectBattlePageTutorialStep())
                return true;
            else
                return false;
        }
        else
        {
            if (m_PlayStartChapterId == 0 || !m_PlayBattle)
                return false;

            // The check fails only when both the content and the chapter type are NOTHING; one of
            // them being set is enough to pass this step.
            if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
                return false;

            if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
                return false;

            // Any card or spirit stone inventory over capacity blocks a direct jump to battle, in
            // this method and in the three that follow.
            if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
                return false;

            if (Singleton<MatchManager>.Instance.m_PlayStartContent != eCONTENT.NORMAL &&
                Singleton<MatchManager>.Instance.m_PlayStartContent != eCONTENT.SPECIAL)
                return false;

            eSTORYMODE eMode = Singleton<MatchManager>.Instance.CurrentMode;
            Chapter LeagueChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(m_PlayStartChapterId, eCONTENT.NORMAL, eMode);

            if (LeagueChapter != null)
                return true;

            LeagueChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(m_PlayStartChapterId, eCONTENT.SPECIAL, eSTORYMODE.NORMAL);
            if (LeagueChapter != null)
                return true;

            return false;
        }

    }

    /// <summary>
    /// True only when m_NormalCurrentStep is at least 10000 and below the MatchList_Normal step.
    /// </summary>
    public bool IsDirectBattlePageTutorialStep()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep < 10000)
            return false;

        if (SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep >= (int)eTutorialStep.MatchList_Normal)
            return false;

        return true;
    }

    /// <summary>
    /// Unlike the normal-match check, this one doesn't test m_PlayBattle or a zero chapter id; it
    /// needs COLOSSEUM content and a PlayMatchId that resolves to a CMatch or RMatch.
    /// </summary>
    public bool IsDirectBattlePageByColosseum()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
            return false;

        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

        if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
            return false;

        if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
            return false;

        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<MatchManager>.Instance.PlayMatchId);

        if (match == null)
            return false;

        if (Singleton<MatchManager>.Instance.m_PlayStartContent != eCONTENT.COLOSSEUM)
            return false;

        if (match is CMatch || match is RMatch)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires PVP content with PlayPVP set; the chapter type is not looked at, so a PVP club
    /// start can pass this check as well as IsDirectClubPageByPVPClub.
    /// </summary>
    public bool IsDirectBattlePageByLeague()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
            return false;

        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

        if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
            return false;

        if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
            return false;

        if (Singleton<MatchManager>.Instance.m_PlayStartContent != eCONTENT.PVP)
            return false;

        if (Singleton<MatchManager>.Instance.PlayPVP)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires PVP content with the chapter type CLUB; PlayPVP is not looked at.
    /// </summary>
    public bool IsDirectClubPageByPVPClub()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
            return false;

        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

        if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
            return false;

        if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
            return false;

        if (m_PlayStartContent != eCONTENT.PVP)
            return false;

        if (m_PlayStartChapterType == eCHAPTER.CLUB)
        {
            return true;
        }

        return false;
    }

    #endregion PlayStart Setting Function

    #region Sorting Function
    /// <summary>
    /// Comparison for List.Sort: a higher m_nResult sorts first, and on a tie the player's entry
    /// goes ahead of the rival. Example: results 3 and 7 put 7 first; a player 5 and a rival 5 put
    /// the player first; two rivals at 5 compare as 0.
    /// </summary>
    public static int RankSort(CMatchRank A, CMatchRank B)
    {
        if (A.m_nResult > B.m_nResult)
            return -1;
        else if (B.m_nResult > A.m_nResult)
            return 1;
        else if (A.m_nResult == B.m_nResult)
        {
            if (A.m_bIsPlayer && B.m_bIsPlayer)
                return 0;
            else if (A.m_bIsPlayer)
                return -1;
            else if (B.m_bIsPlayer)
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// Rebuilds the list: the player's entry is built with 1 as its first argument from
    /// PlayerStoryModeLeagueResult, then one rival entry is added for each chapter match found in
    /// the DB, and the list is sorted. The rival score comes from index i, the match's position in
    /// matchs, so skipped ids leave their slot unused, and i must stay below MaxMatchInLeague.
    /// </summary>
    public void SortMatchRank(ref List<CMatchRank> MatchRankList, Chapter ChapterData)
    {
        MatchRankList.Clear();
        eSTORYMODE eMode = ChapterData.GetChapterStoryMode();

        CMatchRank PlayerRank = new CMatchRank(1, Singleton<MatchManager>.Instance.PlayerStoryModeLeagueResult[(int)eMode], true);
        MatchRankList.Add(PlayerRank);

        int[] arMatchList = ChapterData.matchs;
        for (int i = 0; i < arMatchList.Length; ++i)
        {
            Match TempMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(arMatchList[i]);
            if (TempMatch == null)
                continue;

            PlayerRank = new CMatchRank(arMatchList[i], Singleton<MatchManager>.Instance.RivalTeamLeagueResult[(int)eMode][i], false);
            MatchRankList.Add(PlayerRank);
        }

        MatchRankList.Sort(RankSort);
    }
    #endregion Sorting Function

    #region Message function

    #region Save Function

    /// <summary>
    /// Stores the chapter id under the mode-specific new-league key; GetSaveShowNewLeagueMCId reads
    /// it back for the comparison in IsValidPlayMCNewLeague.
    /// </summary>
    public void SetSaveShowNewLeagueMC(eSTORYMODE eMode, int nChapterId)
    {
        string strPrefs = string.Format(c_SaveStoryNewLeague, eMode.ToString());
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(strPrefs), nChapterId);
    }

    /// <summary>
    /// Returns 0 when nothing was saved for the mode, because PlayerPrefs.GetInt falls back to 0.
    /// </summary>
    public int GetSaveShowNewLeagueMCId(eSTORYMODE eMode)
    {
        string strPrefs = string.Format(c_SaveStoryNewLeague, eMode.ToString());
        return PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(strPrefs));
    }

    public void SetShowNewQuest(int cnt)
    {
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveNewQuest), cnt);
    }

    #endregion Save Function

    /// <summary>
    /// True when the stored new-quest count is above 0; a missing key reads as 0 and gives false.
    /// </summary>
    public bool IsValidPlayNewQuest()
    {
        return 0 < PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveNewQuest));
    }

    /// <summary>
    /// If the player has a league result in the current mode, the start chapter must exist and be
    /// complete. The chapter holding the highest owned match id of the mode is then found while
    /// walking the chapter list. True is returned at the first chapter, from that one on, that is
    /// not listed in arLastChapterId, provided that chapter's key is above the saved id. Example:
    /// saved 5, highest match in chapter 12, which is not a last chapter: true when the loop
    /// reaches chapter 12.
    /// </summary>
    public bool IsValidPlayMCNewLeague()
    {
        if (Singleton<MatchManager>.Instance.PlayerStoryModeLeagueResult[(int)Singleton<MatchManager>.Instance.CurrentMode] != 0)
        {
            Chapter NormalChapter
                = SingletonBehaviour<DBManager>.Instance.GetGameChapter(m_PlayStartChapterId, eCONTENT.NORMAL, this.CurrentMode);

            if (null != NormalChapter)
            {
                if (!IsCompleteLeague(NormalChapter))
                    return false;
            }
            else
                return false;
        }

        int nSaveChapterId = Singleton<MatchManager>.Instance.GetSaveShowNewLeagueMCId(Singleton<MatchManager>.Instance.CurrentMode);

        // With no owned normal matches there is no current league position, so nothing is new.
        if (this.dicMatch.Count == 0)
            return false;

        List<int> RetugnList = FilterAndSortMatchList(Singleton<MatchManager>.Instance.CurrentMode);

        if (RetugnList.Count == 0)
            return false;

        int nMaxStoryChapterId = 0;

        List<Chapter> ChapterData
            = SingletonBehaviour<DBManager>.Instance.GetGameChapterList(eCONTENT.NORMAL, Singleton<MatchManager>.Instance.CurrentMode);

        foreach (Chapter iter in ChapterData)
        {
            int[] arMatchList = iter.matchs;
            for (int i = 0; i < arMatchList.Length; ++i)
            {
                // RetugnList[0] is the highest owned match id because FilterAndSortMatchList sorts
                // in descending order.
                if (RetugnList[0] == arMatchList[i])
                {
                    nMaxStoryChapterId = iter.Key;
                }
            }

            bool bIsStory = false;

            // iter.chapter_id is checked against the DB list of last chapters; a match skips the
            // key comparison for that chapter.
            foreach (int it in SingletonBehaviour<DBManager>.Instance.arLastChapterId)
            {
                if (iter.chapter_id == it)
                    bIsStory = true;
            }

            if (bIsStory)
                continue;

            if (nMaxStoryChapterId > nSaveChapterId)
            {
                return true;
            }
        }

        return false;
    }

    #region League Access Function

    /// <summary>
    /// Removal predicate: `is` binds tighter than `==`, so this is true when bChallenge differs
    /// from whether the match is an HMatch.
    /// </summary>
    private bool FilterMatchFunc(int matchID, bool bChallenge)
    {
        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchID);

        return !(bChallenge == match is HMatch);
    }
    /// <summary>
    /// Removal predicate for RemoveAll: true, so removed, when the match's story mode differs from
    /// eMode.
    /// </summary>
    private bool FilterMatchFunc(int matchID, eSTORYMODE eMode)
    {
        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchID);

        return !(eMode == match.GetMatchStoryMode());
    }

    /// <summary>
    /// Copies the owned normal match ids, keeps those of eMode and sorts them with
    /// DescendingChapter, so index 0 is the highest id. The result can be empty.
    /// </summary>
    private List<int> FilterAndSortMatchList(eSTORYMODE eMode = eSTORYMODE.NORMAL)
    {
        List<int> matchIDList = dicMatch.Keys.ToList();
        matchIDList.RemoveAll((id) => { return FilterMatchFunc(id, eMode); });
        matchIDList.Sort(DescendingChapter);
        return matchIDList;
    }

    /// <summary>
    /// if return 0, cur chapter didn't match
    /// </summary>
    /// <returns></returns>
    public int GetLeagueChapterId(eSTORYMODE eMode = eSTORYMODE.NORMAL)
    {
        // The highest owned match id of the mode stands for the player's league position. Each
        // chapter's match list is searched for it, and if more than one chapter lists it, the last
        // one in GetGameChapterList order is kept.
        List<int> matchIDList = FilterAndSortMatchList(eMode);

        if (matchIDList.Count == 0)
            return 0;

        int ChapterID = 0;
        List<Chapter> chapters
            = SingletonBehaviour<DBManager>.Instance.GetGameChapterList(eCONTENT.NORMAL, eMode);

        foreach (Chapter chapter in chapters)
        {
            int[] arMatchList = chapter.matchs;

            for (int i = 0; i < arMatchList.Length; ++i)
            {
                if (matchIDList[0] == arMatchList[i])
                {
                    ChapterID = chapter.Key;
                }
            }
        }

        return ChapterID;
    }

    /// <summary>
    /// Returns the chapter_num of the current league chapter, or 0 when the id is 0 or the DB
    /// lookup fails; IsPossibleOpenStoryMode compares this number with the challenge threshold.
    /// </summary>
    public int GetLeagueChapterIndex(eSTORYMODE eMode)
    {
        int ChapterID = GetLeagueChapterId(eMode);

        Chapter chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(ChapterID, eCONTENT.NORMAL, eMode);

        return chapter == null ? 0 : chapter.chapter_num;
    }

    #endregion

    #region Play Start Setting Function
    /// <summary>
    /// Returns -1 when a is larger and 1 otherwise, so larger ids sort first.
    /// </summary>
    private int DescendingChapter(int a, int b)
    {
        return a > b ? -1 : 1;
    }

    /// <summary>
    /// Full reset of the play-start state, including the chapter id and eMovePageInfo; after it,
    /// every IsDirect*Page check fails at the NOTHING/NOTHING test.
    /// </summary>
    public void InitializePlayStart()
    {
        m_PlayStartContent = eCONTENT.NOTHING;
        m_PlayStartChapterType = eCHAPTER.NOTHING;
        m_PlayStartChapterId = 0;
        PlayMatchId = 0;
        m_PlayBattle = false;
        eMovePageInfo = eMOVEPAGE_INFO.NOTHING;
    }

    /// <summary>
    /// Unlike InitializePlayStart, this keeps m_PlayStartChapterId and eMovePageInfo, so later code
    /// can still read the last chapter and the page target.
    /// </summary>
    public void InitializePrevPlayMatchInfo()
    {
        m_PlayStartContent = eCONTENT.NOTHING;
        m_PlayStartChapterType = eCHAPTER.NOTHING;
        PlayMatchId = 0;
        m_PlayBattle = false;
    }
    #endregion

    /// <summary>
    /// The rank is the zero-based position of the player's entry after sorting, so 0 is first and
    /// equals c_nSuccessRank. Example: player 4, rivals 6 and 2 sort as 6, 4, 2, giving rank 1.
    /// </summary>
    public int GetLeagueMyRank(Chapter ChapterData)
    {
        List<CMatchRank> MatchRankList = new List<CMatchRank>();
        Singleton<MatchManager>.Instance.SortMatchRank(ref MatchRankList, ChapterData);

        int nMyRank = 0;

        for (int i = 0; i < MatchRankList.Count; ++i)
        {
            if (MatchRankList[i].m_bIsPlayer)
                nMyRank = i;
        }

        MatchRankList = null;

        return nMyRank;
    }

    #endregion

    #region Last Play Setting Function
    /// <summary>
    /// The key is taken from m_arSaveLastPlayKey by mode index, so a mode value past the array
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void SaveLastPlayChapter(eSTORYMODE eMode, int PlayChapterId)
    {
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(m_arSaveLastPlayKey[(int)eMode]), PlayChapterId);
    }

    /// <summary>
    /// Returns 0 when nothing was saved for the mode.
    /// </summary>
    public int GetLastPlayChapter(eSTORYMODE eMode)
    {
        return PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(m_arSaveLastPlayKey[(int)eMode]));
    }

    public void SaveLastPlayStoryMode(eSTORYMODE eMode)
    {
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlayStoryMode), (int)eMode);
    }

    /// <summary>
    /// With nothing saved, GetInt returns 0 and the cast gives the eSTORYMODE whose value is 0.
    /// </summary>
    public eSTORYMODE GetLastPlayStoryMode()
    {
        return (eSTORYMODE)PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlayStoryMode));
    }

    public void SaveLastPlaySpecialChapter(int ChapterId)
    {
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlaySpecialChapter), ChapterId);
    }

    public int GetLastPlaySpecialChapter()
    {
        return PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlaySpecialChapter));
    }

    /// <summary>
    /// Stored as 1 or 0; the getter treats only 1 as true.
    /// </summary>
    public void SaveLastPlaySpecialChapterSt(bool status)
    {
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlaySpecialChapterSt), status ? 1 : 0);
    }

    public bool GetLastPlaySpecialChapterSt()
    {
        return PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveLastPlaySpecialChapterSt)) == 1;
    }
    #endregion

    #region Send Complete Fail Match Result Message Function

    /// <summary>
    /// An empty string makes all three Send* methods return early, so calling this stops any
    /// resend.
    /// </summary>
    public void InitSendFailCompleteMsg()
    {
        PlayerPrefs.SetString(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatch), string.Empty);
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatchType), 0);
    }

    /// <summary>
    /// Does nothing until the tutorial is at its complete step or when no message is saved. For
    /// PVPARENA a new CS_ArenaDummyLoad with checksum 0 is sent instead of the saved bytes. For
    /// other types the hex string is turned back into bytes, the MsgBase header gives the message
    /// id, NetworkManager maps it to a type, and the full message is rebuilt as that type and sent.
    /// The saved data is not cleared here.
    /// </summary>
    public void SendCompleteFailMsg()
    {
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Tutorial != TutorialManager.c_nCompleteStep)
            return;

        string strFailMsg = PlayerPrefs.GetString(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatch));
        if (string.IsNullOrEmpty(strFailMsg))
            return;

        eFAILMATCH eFailMatchType = (eFAILMATCH)PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatchType));

        if (eFailMatchType == eFAILMATCH.PVPARENA)
        {
            CS_ArenaDummyLoad msg = new CS_ArenaDummyLoad();
            msg.client_checksum = 0;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
        }
        else
        {
            // Two hex characters make one byte, and integer division drops a trailing odd
            // character. Example: "0A1F" splits into "0A" and "1F", which become bytes 10 and 31.
            string[] arStr = new string[strFailMsg.Length / 2];

            for (int i = 0; i < arStr.Length; ++i)
            {
                arStr[i] = strFailMsg.Substring(i * 2, 2);
            }

            byte[] arByteArray = new byte[arStr.Length];

            for (int i = 0; i < arStr.Length; ++i)
            {
                // Convert.ToByte with base 16 throws FormatException if a pair is not valid hex.
                arByteArray[i] = Convert.ToByte(arStr[i], 16);
            }

            // Only the common header is read first, to learn the message id; the second call
            // rebuilds the whole message with the concrete type.
            MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(arByteArray, 0);
            Type reqType = SingletonBehaviour<NetworkManager>.Instance.GetMsgType(msgBase.msg);

            object send = CNetConverter.ByteArrayToObject(arByteArray, reqType, 0);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send, false);
        }
    }

    /// <summary>
    /// Serializes the message; BitConverter.ToString gives pairs such as "0A-1F", and dropping the
    /// dashes gives "0A1F", the form the Send* methods decode. Any earlier saved message and type
    /// are overwritten.
    /// </summary>
    public void SaveFailMatchComplete(eFAILMATCH eMatchType, object FailMsg)
    {
        byte[] arByteArray = CNetConverter.ObjectToByteArray(FailMsg);

        string strData = BitConverter.ToString(arByteArray);
        string strHex = strData.Replace("-", string.Empty);

        PlayerPrefs.SetString(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatch), strHex);
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatchType), (int)eMatchType);
    }

    /// <summary>
    /// The same decoding and send as SendCompleteFailMsg, but with no tutorial check and no
    /// PVPARENA branch, whatever type was saved.
    /// </summary>
    public void SendCompleteFailMsgGalaxyArena()
    {
        string strFailMsg = PlayerPrefs.GetString(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatch));
        if (string.IsNullOrEmpty(strFailMsg))
            return;

        string[] arStr = new string[strFailMsg.Length / 2];

        for (int i = 0; i < arStr.Length; ++i)
            arStr[i] = strFailMsg.Substring(i * 2, 2);

        byte[] arByteArray = new byte[arStr.Length];

        for (int i = 0; i < arStr.Length; ++i)
            arByteArray[i] = Convert.ToByte(arStr[i], 16);

        MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(arByteArray, 0);
        Type reqType = SingletonBehaviour<NetworkManager>.Instance.GetMsgType(msgBase.msg);

        object send = CNetConverter.ByteArrayToObject(arByteArray, reqType, 0);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send, false);
    }

    /// <summary>
    /// The same decoding, but the rebuilt message is cast to CS_ArenaMatchComplete and LOSE is
    /// written to its result before the send. A saved message of any other type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public void SendCompleteFailMsgGalaxyArenaLose()
    {
        string strFailMsg = PlayerPrefs.GetString(OptionManager.Instance.GetPlayerPrefsKey(c_SaveSendFailMatch));
        if (string.IsNullOrEmpty(strFailMsg))
            return;

        string[] arStr = new string[strFailMsg.Length / 2];

        for (int i = 0; i < arStr.Length; ++i)
            arStr[i] = strFailMsg.Substring(i * 2, 2);

        byte[] arByteArray = new byte[arStr.Length];

        for (int i = 0; i < arStr.Length; ++i)
            arByteArray[i] = Convert.ToByte(arStr[i], 16);

        MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(arByteArray, 0);
        Type reqType = SingletonBehaviour<NetworkManager>.Instance.GetMsgType(msgBase.msg);

        object send = CNetConverter.ByteArrayToObject(arByteArray, reqType, 0);
        CS_ArenaMatchComplete msgArenaLose = (CS_ArenaMatchComplete)send;
        msgArenaLose.result = (int)eBattleResult.LOSE;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send, false);
    }

    #endregion Send Complete Fail Match Result Message Function

    #endregion Message function

    #region Weather Function
    /// <summary>
    /// Only the upper bound is checked; indexes past the table return 0.
    /// </summary>
    public int GetWeatherSkillId(eWEATHER eWeather)
    {
        if ((int)eWeather >= m_arWeatherSkillList.Length)
            return 0;

        return m_arWeatherSkillList[(int)eWeather];
    }

    public int GetWeatherImmunitySkillId(eWEATHER eWeather)
    {
        if ((int)eWeather >= m_arWeatherImmunitySkillList.Length)
            return 0;

        return m_arWeatherImmunitySkillList[(int)eWeather];
    }

    /// <summary>
    /// NONE never counts as immune; for other weathers, true if any entry of Ch_Weather_immunes,
    /// cast to eWEATHER, equals the weather.
    /// </summary>
    public bool IsWeatherImmunity(Character CharacterData, eWEATHER eWeather)
    {
        if (eWeather == eWEATHER.NONE)
            return false;

        foreach (int nType in CharacterData.Ch_Weather_immunes)
        {
            if (eWeather == (eWEATHER)nType)
                return true;
        }

        return false;
    }
    #endregion Weather Function

    #region Revision Function
    /// <summary>
    /// Only an SMatch has a lose-bonus skill; any other match type, or null, gives null.
    /// </summary>
    public Skill GetRevisionMatchSkill(Match MatchData)
    {
        SMatch st_Match = MatchData as SMatch;

        if (null != st_Match)
        {
            return SingletonBehaviour<DBManager>.Instance.GetSkill(st_Match.match_lose_bonus_skill);
        }

        return null;
    }

    /// <summary>
    /// Level is the loss count divided by match_lose_bonus_number, clamped to 0 through
    /// match_lose_bonus_accumulate. Example: bonus number 3 and cap 2 give level 0 for 2 losses, 1
    /// for 4 and 2 for 7. Zero losses return 0 before any division, but for nonzero losses the
    /// bonus number must not be 0.
    /// </summary>
    public int GetRevisionMatchSkillLevel(Match MatchData, int nLoseCount)
    {
        SMatch st_Match = MatchData as SMatch;

        if (null != st_Match && nLoseCount != 0)
        {
            int Level = nLoseCount / st_Match.match_lose_bonus_number;
            return Mathf.Clamp(Level, 0, st_Match.match_lose_bonus_accumulate);
        }

        return 0;
    }

    /// <summary>
    /// The lose-count line comes from the ui_match_buff_lose text template; the skill description
    /// follows after a newline, with nLevel passed for both level arguments.
    /// </summary>
    public string GetRevisionMatchDesc(Skill SkillData, int nLoseCount, int nLevel)
    {
        string Desc
            = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_buff_lose"), nLoseCount)
            + "\n" + SkillData.GetDescStr(nLevel, nLevel);

        return Desc;
    }
    #endregion Revision Function

    #region Restrict Function
    /// <summary>
    /// MatchData must be an SMatch, otherwise st_Match is null and the next line throws. Each limit
    /// family goes to its check with over true for the _OVER variants, which act as minimums;
    /// unknown limit types allow entry.
    /// </summary>
    public bool IsValidEnterRestrictMatch(Match MatchData, ArrayList UserCardList, Action ActionOkBtn = null)
    {
        SMatch st_Match = MatchData as SMatch;
        eRESTRICTMATCH eMatch = (eRESTRICTMATCH)st_Match.match_limit_type;

        switch (eMatch)
        {
            case eRESTRICTMATCH.VALUE_OVER: return IsValidRestrictMatchValue(st_Match.match_limit_value, true, UserCardList, ActionOkBtn);
            case eRESTRICTMATCH.VALUE_UNDER: return IsValidRestrictMatchValue(st_Match.match_limit_value, false, UserCardList, ActionOkBtn);
            case eRESTRICTMATCH.CAPACITY_OVER: return IsValidRestrictMatchCapacity(st_Match.match_limit_value, true, UserCardList, ActionOkBtn);
            case eRESTRICTMATCH.CAPACITY_UNDER: return IsValidRestrictMatchCapacity(st_Match.match_limit_value, false, UserCardList, ActionOkBtn);
            case eRESTRICTMATCH.RANK_OVER: return IsValidRestrictMatchRank(st_Match.match_limit_value, true, UserCardList, ActionOkBtn);
            case eRESTRICTMATCH.RANK_UNDER: return IsValidRestrictMatchRank(st_Match.match_limit_value, false, UserCardList, ActionOkBtn);
            default: return true;
        }
    }

    /// <summary>
    /// Every card that is not an extra card must have a character Ch_Value at or above the limit
    /// (over) or at or below it (under). The first card that fails shows a popup and returns false.
    /// In the battle scene the popup goes through PopupPanelManager with ActionOkBtn; elsewhere it
    /// goes through MsgBoxManager, when one exists, with no callback. Example: limit 4 with over
    /// and values 5 then 3 fails on the second card.
    /// </summary>
    private bool IsValidRestrictMatchValue(int nValue, bool over, ArrayList UserCardList, Action ActionOkBtn = null)
    {
        int nLimitValue = nValue;

        for (int i = 0; i < UserCardList.Count; ++i)
        {
            Card CardData = (Card)UserCardList[i];
            Character CharacterData = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardData.data.CharInfo.Ch_Number);

            bool IsExtraCharacterID = InvenCard.IsExtraCardID(CharacterData.Ch_ID, CharacterData.Ch_Position, CharacterData.Ch_Element);
            if (IsExtraCharacterID)
                continue;


            if (over)
            {
                if (CharacterData.Ch_Value < nLimitValue)
                {
                    if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                        PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_grade_low", null, null, false);
                    else if (MsgBoxManager.Instance != null)
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_grade_low", null, null, false);
                    return false;
                }
            }
            else
            {
                if (CharacterData.Ch_Value > nLimitValue)
                {
                    if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                        PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_grade_high", null, null, false);
                    else if (MsgBoxManager.Instance != null)
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_grade_high", null, null, false);
                    return false;
                }
            }
        }

        // success
        return true;
    }

    /// <summary>
    /// Extra cards are left out of the summed capacity. The total is turned into an eTEAMRANK and
    /// compared with the limit cast to that enum, so the check depends on the enum's numeric order.
    /// The popup rules are the same as in the value check.
    /// </summary>
    private bool IsValidRestrictMatchCapacity(int nValue, bool over, ArrayList UserCardList, Action ActionOkBtn = null)
    {
        int nLimitValue = nValue;
        int nCapacity = 0;

        for (int i = 0; i < UserCardList.Count; ++i)
        {
            Card CardData = (Card)UserCardList[i];
            Character CharacterData = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardData.data.CharInfo.Ch_Number);

            bool IsExtraCharacterID = InvenCard.IsExtraCardID(CharacterData.Ch_ID, CharacterData.Ch_Position, CharacterData.Ch_Element);
            if (IsExtraCharacterID)
                continue;

            nCapacity += UIUtil.GetCardCapacity(CardData.data);
        }

        eTEAMRANK eRank = Singleton<ResourceManager>.Instance.GetTeamRank(nCapacity);

        if (over)
        {
            if (eRank < (eTEAMRANK)nLimitValue)
            {
                if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                    PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_ability_low", null, null, false);
                else if (MsgBoxManager.Instance != null)
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_ability_low", null, null, false);
                return false;
            }
        }
        else
        {
            if (eRank > (eTEAMRANK)nLimitValue)
            {                
                if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                    PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_ability_high", null, null, false);
                else if (MsgBoxManager.Instance != null)
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_ability_high", null, null, false);
                return false;
            }
        }

        // success
        return true;
    }

    /// <summary>
    /// Compares the player's HomeLv with the limit; the card list isn't used.
    /// </summary>
    private bool IsValidRestrictMatchRank(int nValue, bool over, ArrayList UserCardList, Action ActionOkBtn = null)
    {
        int nLimitValue = nValue;

        if (over)
        {
            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv < nLimitValue)
            {                
                if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                    PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_rank_low", null, null, false);
                else if (MsgBoxManager.Instance != null)
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_rank_low", null, null, false);
                return false;
            }
        }
        else
        {
            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv > nLimitValue)
            {
                if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
                    PopupPanelManager.Instance.MsgBoxNotice.Open(ActionOkBtn, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_rank_high", null, null, false);
                else if (MsgBoxManager.Instance != null)
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", "ui_match_enter_limit_fail_rank_high", null, null, false);
                return false;
            }
        }

        // success
        return true;
    }

    private void MsgboxRestrictRank()
    {
    }

    /// <summary>
    /// Picks a title template by limit family; capacity limits show the eTEAMRANK name, and other
    /// limits show the plain number. Unknown types give an empty string.
    /// </summary>
    public string GetRestrictMatchTitle(int type, int value)
    {
        eRESTRICTMATCH eMatch = (eRESTRICTMATCH)type;

        if (eMatch == eRESTRICTMATCH.VALUE_OVER || eMatch == eRESTRICTMATCH.VALUE_UNDER)
        {
            return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_grade_title"), value);
        }
        else if (eMatch == eRESTRICTMATCH.CAPACITY_OVER || eMatch == eRESTRICTMATCH.CAPACITY_UNDER)
        {
            return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_ability_title"), ((eTEAMRANK)value).ToString());
        }
        else if (eMatch == eRESTRICTMATCH.RANK_OVER || eMatch == eRESTRICTMATCH.RANK_UNDER)
        {
            return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_rank_title"), value);
        }

        return string.Empty;
    }

    /// <summary>
    /// Each of the six limit types has its own text key; capacity values are passed as eTEAMRANK,
    /// so string.Format writes the enum's name.
    /// </summary>
    public string GetRestrictMatchStartTitle(int type, int value)
    {
        switch ((eRESTRICTMATCH)type)
        {
            case eRESTRICTMATCH.VALUE_OVER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_grade_high"), value);
            case eRESTRICTMATCH.VALUE_UNDER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_grade_low"), value);
            case eRESTRICTMATCH.CAPACITY_OVER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_ability_high"), (eTEAMRANK)value);
            case eRESTRICTMATCH.CAPACITY_UNDER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_ability_low"), (eTEAMRANK)value);
            case eRESTRICTMATCH.RANK_OVER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_rank_high"), value);
            case eRESTRICTMATCH.RANK_UNDER: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_enter_limit_rank_low"), value);
            default: return string.Empty;
        }
    }

    /// <summary>
    /// True for the three _OVER limit types; callers pass the result to RestrictMatchColor and
    /// RestrictMatchOutColor.
    /// </summary>
    public bool IsOverRestrictMatch(int type)
    {
        switch ((eRESTRICTMATCH)type)
        {
            case eRESTRICTMATCH.VALUE_OVER:
            case eRESTRICTMATCH.CAPACITY_OVER:
            case eRESTRICTMATCH.RANK_OVER: return true;
            default: return false;
        }
    }

    public Color RestrictMatchColor(bool over)
    {
        return over ? new Color(1, 0.32f, 0.12f) : new Color(0.17f, 0.87f, 0.88f);
    }

    public Color RestrictMatchOutColor(bool over)
    {
        return over ? new Color(0.29f, 0.04f, 0.02f) : new Color(0.10f, 0.21f, 0.23f);
    }

    #endregion Restrict Function

    #region PlayAgain & NextNoraml
    /// <summary>
    /// For NORMAL or SPECIAL content, replay is refused on a NORMAL chapter or during the normal
    /// tutorial. A special chapter of QUEST or LIMIT type, or with a positive reset count, also
    /// needs remaining plays. COLOSSEUMEXT always allows replay. A non-win COLOSSEUM allows it
    /// unless in champion mode, and every other case is refused.
    /// </summary>
    public bool IsValidPlayAgainMatch(eSTAGERESULT eResult, Match MatchData, Chapter ChapterData, eCONTENT eContent, eCHAPTER eChapterType)
    {
        if (eContent == eCONTENT.NORMAL || eContent == eCONTENT.SPECIAL)
        {
            if (eChapterType == eCHAPTER.NORMAL) return false;
            if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL)) return false;
            // ChapterData must be an SChapter here, otherwise st_Chapter is null and reading
            // chapter_type throws.
            if (eContent == eCONTENT.SPECIAL && eChapterType == eCHAPTER.SPECIAL)
            {
                // 다시하기에서 남은 플레이 횟수 체크
                SChapter st_Chapter = ChapterData as SChapter;
                BasicSpecialMatch? MatchInfo = Singleton<MatchManager>.Instance.GetSpecialMatchInfo(MatchData.match_id);
                if (MatchInfo == null) return false;

                if(st_Chapter.chapter_type == eSPECIALCHAPTER.QUEST || st_Chapter.chapter_type == eSPECIALCHAPTER.LIMIT || st_Chapter.chapter_reset_count > 0)
                {
                    if (MatchInfo != null)
                    {
                        // IsValidEnterLimitMatch refuses only when remain_count is exactly 0.
                        if (!Singleton<MatchManager>.Instance.IsValidEnterLimitMatch(MatchInfo.Value.remain_count))
                            return false;
                    }
                }
            }
        }
        else if (eContent == eCONTENT.COLOSSEUM && eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            return true;
        }
        else if (eResult != eSTAGERESULT.WIN && eContent == eCONTENT.COLOSSEUM && eChapterType == eCHAPTER.COLOSSEUM)
        {
            if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
                return false;

            return true;
        }
        else return false;

        // Reached only from the NORMAL/SPECIAL branch, once none of its checks has returned false.
        return true;
    }

    /// <summary>
    /// Same as IsValidPlayAgainMatch, except that a COLOSSEUM chapter always gives true, whatever
    /// the result or champion mode.
    /// </summary>
    public bool IsShowBattleClearPopupSTBPInfo(eSTAGERESULT eResult, Match MatchData, Chapter ChapterData, eCONTENT eContent, eCHAPTER eChapterType)
    {
        bool valid = IsValidPlayAgainMatch(eResult, MatchData, ChapterData, eContent, eChapterType);
        if (valid == false && eContent == eCONTENT.COLOSSEUM && eChapterType == eCHAPTER.COLOSSEUM)
            valid = true;

        return valid;
    }

    /// <summary>
    /// Only colosseum chapters get a next match: always after a win, and after a non-win only in
    /// champion mode.
    /// </summary>
    public bool IsValidNextMatch(eSTAGERESULT eResult, Match MatchData, Chapter ChapterData, eCONTENT eContent, eCHAPTER eChapterType)
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
            return false;

        if (eResult == eSTAGERESULT.WIN && eContent == eCONTENT.COLOSSEUM && eChapterType == eCHAPTER.COLOSSEUM)
            return true;
        if (eResult != eSTAGERESULT.WIN && eContent == eCONTENT.COLOSSEUM && eChapterType == eCHAPTER.COLOSSEUM && Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
            return true;

        return false;
    }
    #endregion PlayAgain & NextNoraml

    #region Cost Function
    /// <summary>
    /// ALLSTAR teams skip the cost check; otherwise the formation cost may equal the player's Cost
    /// but not exceed it.
    /// </summary>
    public bool IsVaildTeamCost(eCONTENT eGameType, TeamFormation formation)
    {
        if (eGameType != eCONTENT.ALLSTAR)
        {
            if (formation.CalcCurCost() > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Only exactly 0 is refused, so negative counts allow entry.
    /// </summary>
    public bool IsValidEnterLimitMatch(int RemainCount)
    {
        if (RemainCount == 0)
            return false;

        return true;
    }
    #endregion Cost Function

    #region ConsumeST, BP Function
    /// <summary>
    /// The cost is scaled by 100, the manager reduction percentage is subtracted with truncation,
    /// and 50 is added before the final division so the result is rounded to the nearest whole
    /// number. Example: cost 7 with 15% gives 700 - 105 + 50 = 645, which becomes 6; with 0% it
    /// gives 750, which stays 7.
    /// </summary>
    public int GetConsumeST(int MatchConsumeST)
    {
        int iST = MatchConsumeST * 100;

        float fRate = iST * (Singleton<ManagementManager>.Instance.GetValueByAllManagers(eSKEFFECT.SK_Eff_DecRateConsumeST) * 0.01f);

        int iResult = iST - (int)fRate + 50;

        return iResult / 100;
    }

    /// <summary>
    /// Same rounding as GetConsumeST, with the BP reduction effect; cost 10 with 12% gives 1000 -
    /// 120 + 50 = 930, which becomes 9.
    /// </summary>
    public int GetConsumeBP(int MatchConsumeBP)
    {
        int iBP = MatchConsumeBP * 100;

        float fRate = iBP * (Singleton<ManagementManager>.Instance.GetValueByAllManagers(eSKEFFECT.SK_Eff_DecRateConsumeBP) * 0.01f);

        int iResult = iBP - (int)fRate + 50;

        return iResult / 100;
    }
    #endregion
}
#endregion Basic Match
