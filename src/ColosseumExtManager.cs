/*
 * Holds the player's state for the extended colosseum mode and applies the rule objects of the
 * chosen match. SetColosseumInfo takes a server info message and groups each listed match by its
 * difficulty into m_DifficultMatchDic. It also counts the cleared matches and stores that count
 * and the season end time both in memory and in PlayerPrefs. SetMatchType must run before the
 * checks: it rebuilds TypeInstanceList with one rule object per condition that is not NOTHING. The
 * entry checks, action counting, skill checks and completion checks all loop over that list.
 * CompleteMsg keeps its own copy of the last completion result and records the first positive
 * reward count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class ColosseumExtManager : Singleton<ColosseumExtManager> 
{
    public const string c_strSaveColosseumClear = "ColosseumExtClear";
    public const string c_strSaveColosseumExtEndSeasonDate = "ColosseumExtEndSeasonDate";
    /// <summary>
    /// Stays null until the first assignment to CompleteMsg, so the getter returns null before
    /// then.
    /// </summary>
    private SC_Hope_Complete m_CompleteMsg = null;
    /// <summary>
    /// Rule objects for the match chosen by SetMatchType, in the order of that match's condition
    /// list; every check method below walks it in that order.
    /// </summary>
    public List<COLOSSEUMEXT_BASE> TypeInstanceList = new List<COLOSSEUMEXT_BASE>();
    /// <summary>
    /// Keyed by match_difficulty; each list holds the matches of that difficulty in the order the
    /// info message listed them. SetColosseumInfo replaces it with a new dictionary each time, so
    /// lists read earlier are not updated.
    /// </summary>
    public Dictionary<int, List<C2Match>> m_DifficultMatchDic = new Dictionary<int, List<C2Match>>();

    public SC_Hope_Complete CompleteMsg
    {
        get
        {
            return m_CompleteMsg;
        }
        // Copies field by field into an object owned here, with new arrays for card_exp and
        // is_condition_info, so later changes to the assigned message's arrays do not reach the
        // stored copy. The assigned value and both of its arrays must not be null.
        set
        {
            if (m_CompleteMsg == null)
            {
                m_CompleteMsg = new SC_Hope_Complete();
            }
            m_CompleteMsg.card_exp = new int[value.card_exp.Length];
            for (int i = 0; i < value.card_exp.Length; ++i)
            {
                m_CompleteMsg.card_exp[i] = value.card_exp[i];
            }
            m_CompleteMsg.exp_plus = value.exp_plus;
            m_CompleteMsg.get_gold = value.get_gold;
            m_CompleteMsg.get_gp = value.get_gp;
            m_CompleteMsg.gold_plus = value.gold_plus;
            m_CompleteMsg.is_complete_condition = value.is_complete_condition;
            m_CompleteMsg.is_condition_info = new byte[value.is_condition_info.Length];
            for (int i = 0; i < value.is_condition_info.Length; ++i)
            {
                m_CompleteMsg.is_condition_info[i] = value.is_condition_info[i];
            }
            m_CompleteMsg.match_id = value.match_id;
            m_CompleteMsg.player_exp = value.player_exp;
            m_CompleteMsg.reward_cnt = value.reward_cnt;

            // ClearRewardCount is only set while it is still 0, so the first completion with a
            // positive reward_cnt wins: reward_cnt 3 and then 5 leaves it at 3. Nothing in this
            // class sets it back to 0.
            if (ClearRewardCount == 0 &&
                m_CompleteMsg.reward_cnt > 0)
            {
                ClearRewardCount = m_CompleteMsg.reward_cnt;
                Debug.Log("ClearRewardCount " + ClearRewardCount);
            }
        }
    }

    public int Match { get; set; }
    public int ClearCount { get; set; }
    public int ClearRewardCount { get; set; }
    public int SeasonType { get; set; }
    public int LastVisitDifficulty { get; set; }
    public int LastVisitDifficultyPage { get; set; }

    /// <summary>
    /// Local clock time at which the season ends, computed from the server's remaining seconds when
    /// the info arrives.
    /// </summary>
    public DateTime EndSeason { get; set; }
    public TimeSpan DisTimeSpan { get; set; }
    /// <summary>
    /// Season length in seconds as sent by the server; RemainSeconds changes only when
    /// SetRemainMinutes is called.
    /// </summary>
    public int TotalSeconds { get; set; }
    public int RemainSeconds { get; set; }
    /// <summary>
    /// True after SetColosseumInfo finishes and false again after Reset.
    /// </summary>
    public bool IsSetInfo { get; private set; }

    /// <summary>
    /// match_id and is_match_complete are read as parallel arrays by index, so is_match_complete
    /// must be at least as long as match_id. Each match object comes from DBManager and has its
    /// IsComplete flag written here.
    /// </summary>
    public void SetColosseumInfo(SC_Hope_Info InfoMsg)
    {
        int clearCount = 0;
        m_DifficultMatchDic = new Dictionary<int, List<C2Match>>();
        SeasonType = InfoMsg.season_type;
        for (int i = 0; i < InfoMsg.match_id.Length; ++i)
        {
            // The cast requires every listed id to resolve to a C2Match.
            C2Match combatMatch = (C2Match)SingletonBehaviour<DBManager>.Instance.GetGameMatch(InfoMsg.match_id[i]);
            if (m_DifficultMatchDic.ContainsKey(combatMatch.match_difficulty) == false)
            {
                List<C2Match> difficultMatch = new List<C2Match>();
                m_DifficultMatchDic[combatMatch.match_difficulty] = difficultMatch;
            }
            // Any nonzero byte counts as cleared; flags {1,0,2} give a clearCount of 2.
            combatMatch.IsComplete = (InfoMsg.is_match_complete[i] != 0) ? true : false;
            if (combatMatch.IsComplete)
            {
                ++clearCount;
            }
            m_DifficultMatchDic[combatMatch.match_difficulty].Add(combatMatch);
        }
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSaveColosseumClear), clearCount);
        ClearCount = clearCount;

        // The remaining seconds are added to the device's local time, so a remain_second of 3600
        // received at 10:00 gives an EndSeason of 11:00 local time.
        EndSeason = DateTime.Now.AddSeconds(InfoMsg.remain_second);
        TotalSeconds = InfoMsg.total_second;
        // Must come after the EndSeason assignment, because it measures from EndSeason.
        SetRemainMinutes();
        // Saved as text in a fixed 24-hour year-month-day format.
        PlayerPrefs.SetString(OptionManager.Instance.GetPlayerPrefsKey(c_strSaveColosseumExtEndSeasonDate),
                              EndSeason.ToString("yyyy-MM-dd HH:mm:ss"));

        IsSetInfo = true;
    }

    public void Reset()
    {
        IsSetInfo = false;
    }

    /// <summary>
    /// Fills RemainSeconds by measuring from now to EndSeason. The value truncates toward zero and
    /// turns negative once EndSeason has passed; 90.7 seconds left gives 90.
    /// </summary>
    public void SetRemainMinutes()
    {
        DisTimeSpan = EndSeason - DateTime.Now;
        RemainSeconds = (int)DisTimeSpan.TotalSeconds;
    }

    public void ClearMatchTypes()
    {
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            TypeInstanceList[i] = null;
        }

        TypeInstanceList.Clear();
    }

    /// <summary>
    /// Discards the previous rule objects first, so only the given match's conditions stay active.
    /// </summary>
    public void SetMatchType(int match_id)
    {
        ClearMatchTypes();

        C2Match c2_match = (C2Match)SingletonBehaviour<DBManager>.Instance.GetGameMatch(match_id);
        COLOSSEUMEXT_BASE newType = null;
        for (int i = 0; i < c2_match.C2MatchConditionList.Length; ++i)
        {
            C2MatchCondition condition = c2_match.C2MatchConditionList[i];
            // Conditions set to NOTHING produce no rule object, so a match with only such
            // conditions leaves the list empty.
            if (condition.condition == (int)eC2MATCHTYPE.NOTHING)
                continue;
            // System.Activator = C# 생성자 결정용 Class.
            // System.Type.GetType() = 입력된 class(입력시 namespace 포함해 야 함)반환.
            newType = (COLOSSEUMEXT_BASE)System.Activator.CreateInstance(System.Type.GetType(((eC2MATCHTYPE)condition.condition).ToString()));
            // The line above finds the rule class by the enum member's name through Type.GetType.
            // Each eC2MATCHTYPE value used in the data therefore needs a class of exactly that
            // name deriving from COLOSSEUMEXT_BASE; otherwise GetType returns null and
            // CreateInstance throws. The condition and both values are then copied onto the new
            // object.
            newType.condition = ((eC2MATCHTYPE)condition.condition);
            newType.condition_value1 = condition.condition_value1;
            newType.condition_value2 = condition.condition_value2;
            TypeInstanceList.Add(newType);
        }
    }

    // 진입시 가이드
    public eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
    {
        // Returns the first result other than NOTHING in list order and stops there, so later
        // rules are not asked. CauseCardInfo is passed by ref to each rule in turn, and an empty
        // list gives NOTHING.
        COLOSSEUMEXT_BASE nowInstance = null;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];

            eC2MATCHTYPE isRet = nowInstance.IsValidEnterMatch(ref CauseCardInfo);
            if (isRet != eC2MATCHTYPE.NOTHING)
            {
                return isRet;
            }
        }
        return eC2MATCHTYPE.NOTHING;
    }

    // 진입시 문제 표시
    public eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
    {
        COLOSSEUMEXT_BASE nowInstance = null;
        // Unlike IsValidEnterMatch, every rule is asked and each may add to FailCardList. The
        // returned type is the last result other than NOTHING; results NOTHING, ENTER_TYPE,
        // ENTER_ELEMENT give ENTER_ELEMENT.
        eC2MATCHTYPE retType = eC2MATCHTYPE.NOTHING;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];

            eC2MATCHTYPE type = nowInstance.GetReasonInvalidEnter(CardList, ref FailCardList);
            if (type != eC2MATCHTYPE.NOTHING)
            {
                retType = type;
            }
        }

        return retType;
    }

    // 카드에 x표시 해야하는 거 인지
    public bool IsShowInvalidToCard(eC2MATCHTYPE eReason)
    {
        // Only the listed entry reasons return true; any other value, including
        // ENTER_CAPACITY_OVER and ENTER_CAPACITY_UNDER, returns false.
        switch (eReason)
        {
            case eC2MATCHTYPE.ENTER_TYPE_NO:
            case eC2MATCHTYPE.ENTER_TYPE:
            case eC2MATCHTYPE.ENTER_VALUE:
            case eC2MATCHTYPE.ENTER_VALUE_OVER:
            case eC2MATCHTYPE.ENTER_VALUE_UNDER:
            case eC2MATCHTYPE.ENTER_SPECIAL:
            case eC2MATCHTYPE.ENTER_LINE_NO:
            case eC2MATCHTYPE.ENTER_ELEMENT_NO:
            case eC2MATCHTYPE.ENTER_ELEMENT:
                {
                    return true;
                }
            default:
                return false;
        }
    }


    /// <summary>
    /// Each rule decides through IsCountCheckType whether the action counts for it, so one action
    /// can raise several counters.
    /// </summary>
    public void IncreaseCount(eC2MATCH_ACTIONTYPE ActionType)
    {
        COLOSSEUMEXT_BASE nowInstance = null;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];
            if (nowInstance.IsCountCheckType(ActionType))
            {
                nowInstance.IncCount();
            }
        }
    }

    /// <summary>
    /// True only when every rule reports success. An empty list, as after ClearMatchTypes or for a
    /// match with only NOTHING conditions, counts as complete.
    /// </summary>
    public bool IsCompleteMatch()
    {
        COLOSSEUMEXT_BASE nowInstance = null;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];

            if (!nowInstance.IsSuccess())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Skills of the rival player's cards are always allowed. For the player's own side every rule
    /// must allow the skill, and the first refusal ends the check.
    /// </summary>
    public bool IsValidActiveSkill(BattleCard ActiveSkillCard)
    {
        //내캐릭이 아니면 무시
        if (ActiveSkillCard.m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
            return true;


        COLOSSEUMEXT_BASE nowInstance = null;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];

            if (!nowInstance.IsValidActiveSkill(ActiveSkillCard.m_CardInfo))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True as soon as any single rule reports failure; an empty list gives false.
    /// </summary>
    public bool IsNowFailCondition()
    {
        COLOSSEUMEXT_BASE nowInstance = null;
        for (int i = 0; i < TypeInstanceList.Count; ++i)
        {
            nowInstance = TypeInstanceList[i];

            if (nowInstance.IsNowFailCondition())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds the display text from the localized format whose key is ui_trial_colosseum_limit_
    /// followed by the numeric value of eType. Each case decides what fills that format's
    /// placeholders.
    /// </summary>
    public string GetConditionText(eC2MATCHTYPE eType, int value1, int value2)
    {
        switch (eType)
        {
            case eC2MATCHTYPE.ENTER_TYPE_NO:
            case eC2MATCHTYPE.ENTER_TYPE:
                {
                    // value1 is read as an eChType, and its lower-cased member name completes the
                    // text key for the character type.
                    string StrCharType = DBManager.Instance.GetText("ui_ch_type_" + ((eChType)value1).ToString().ToLower());
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), StrCharType);
                }
            case eC2MATCHTYPE.ENTER_LINE_NO:
                {
                    string StrCharType = DBManager.Instance.GetText("ui_ch_type_position_" + value1);
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), StrCharType);
                }
            case eC2MATCHTYPE.ENTER_ELEMENT_NO:
            case eC2MATCHTYPE.ENTER_ELEMENT:
                {
                    string strElement = DBManager.Instance.GetText("ui_ch_type_element_" + value1);
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), strElement);
                }
            case eC2MATCHTYPE.ENTER_CAPACITY_OVER:
            case eC2MATCHTYPE.ENTER_CAPACITY_UNDER:
                {
                    // value1 is shown as the eTEAMRANK member name, without a text lookup.
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), ((eTEAMRANK)value1).ToString());
                }
            case eC2MATCHTYPE.BEFORE_WIN:
            case eC2MATCHTYPE.AFTER_WIN:
            case eC2MATCHTYPE.GK_ATTACKCOUNT_WIN:
            case eC2MATCHTYPE.SHOOTCOUNT_WIN:
            case eC2MATCHTYPE.ACTIVESKILL_OVER:
            case eC2MATCHTYPE.ACTIVESKILL_UNDER:
            case eC2MATCHTYPE.SHOOTCOUNT_UNDER_WIN:
            case eC2MATCHTYPE.SHOOTCOUNT_OVER_WIN:
            case eC2MATCHTYPE.ENTER_VALUE:
            case eC2MATCHTYPE.ENTER_VALUE_OVER:
            case eC2MATCHTYPE.ENTER_VALUE_UNDER:
                {
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), value1);
                }
            case eC2MATCHTYPE.BETWEEN_WIN:
            case eC2MATCHTYPE.SHOOTCOUNT_BETWEEN_WIN:
                {
                    // These formats take two placeholders, filled with value1 and value2 in that
                    // order.
                    return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), value1, value2);
                }
            case eC2MATCHTYPE.DFLINE_LOSE:
            case eC2MATCHTYPE.ENTER_SPECIAL:
                {
                    // These texts take no value.
                    return DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType);
                }
            case eC2MATCHTYPE.ACTIVESKILL_WIN_NO:
                {
                    // A value1 of 1 selects the shoot text, 2 selects the pass text, and anything
                    // else selects the etc text.
                    if (value1 == 1)
                    {
                        string strShoot = DBManager.Instance.GetText("ui_ch_match_shoot");
                        return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), strShoot);
                    }
                    else if (value1 == 2)
                    {
                        string strShoot = DBManager.Instance.GetText("ui_ch_match_pass");
                        return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), strShoot);
                    }
                    else
                    {
                        string strShoot = DBManager.Instance.GetText("ui_ch_match_etc");
                        return string.Format(DBManager.Instance.GetText("ui_trial_colosseum_limit_" + (int)eType), strShoot);
                    }
                }
        }

        // Types with no case here, including NOTHING, give an empty string.
        return string.Empty;
    }
}
