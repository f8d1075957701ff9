/*
 * Holds the state of one battle, read by the other classes through Singleton<BattleInfo>.Instance:
 * both sides, match and chapter, weather, background, gains and five reward slots indexed by goal.
 * SetMatchData, SetPlayerCards and SetRivalCards fill it during setup. SetBattleRewardID loads the
 * reward results, and the GetReward accessors read them back by goal index. InitAllCards empties
 * both card lists afterwards. The six reward arrays run in parallel, so slot i of each describes
 * the same reward.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

public class BattleInfo : Singleton< BattleInfo>
{
    Player m_UserPlayer;
    Enemy m_RivalPlayer;
    FriendInfo m_FriendInfo;

    Match m_BattleMatch;
    Chapter m_BattleChapter;
    eWEATHER m_eWeather;
    eWEATHER m_eWeatherExt;
    
    public Player UserPlayer { get { return m_UserPlayer; } set { m_UserPlayer = value; } }
    public Enemy RivalPlayer { get { return m_RivalPlayer; } set { m_RivalPlayer = value; } }
    public FriendInfo Friend { get { return m_FriendInfo; } set { m_FriendInfo = value; } }
    public Match BattleMatch { get { return m_BattleMatch; } set { m_BattleMatch = value; } }
    public Chapter BattleChapter { get { return m_BattleChapter; } set { m_BattleChapter = value; } }
    public eWEATHER Weather { get { return m_eWeather; } set { m_eWeather = value; } }
    public eWEATHER WeatherExt { get { return m_eWeatherExt; } set { m_eWeatherExt = value; }}
    public string Background { get; set; }

    public eCONTENT m_eContentType;
    public eHELPCARD m_eHelpCard { get; set; }
    public eCHAPTER m_eChapterType;
    public FriendInfo.FriendState m_eFriendState { get; set; }

    public long AllStarRoomSID { get; set; }

    public int SelectedTeamIdx { get; set; }

	public int ExpAccountGained { get; set; }
	public List<int> ExpCardGainedList { get; set; }
	public int GoldGained { get; set; }
	public int BossPointGained { get; set; }
	public int EventMileageGained { get; set; }

    public int GoldPlusType { get; set; }
    public int ExpPlusType { get; set; }

    /// <summary>
    /// Six parallel arrays of five slots each; SetBattleRewardID copies exactly five entries into
    /// every one of them.
    /// </summary>
    byte[] m_arRewardType = new byte[5];
    int[]  m_arRewardID = new int[5];
    byte[] m_arRewardPlusType = new byte[5];
    byte[] m_arRewardIsNew = new byte[5];
    byte[] m_arRewardGetType = new byte[5];
    byte[] m_arClover = new byte[5];

    public int RewardCardLv { get; private set; }

    public SC_GalaxyMatchStart GalaxyReward { get; set; }    

    /// <summary>
    /// User, rival and match start as new empty objects, while friend and chapter stay null until
    /// they are assigned.
    /// </summary>
    public BattleInfo()
    {
        m_UserPlayer = new Player();
        m_RivalPlayer = new Enemy();
        m_BattleMatch = new Match();

        // 보상 처리
        InitRewardID();
    }

    /// <summary>
    /// Puts the same nonzero ID in every slot, so GetRewardCardCount reports 5 until
    /// SetBattleRewardID overwrites the IDs.
    /// </summary>
    void InitRewardID() 
    {
        m_arRewardID[0] = 10101;
        m_arRewardID[1] = 10101;
        m_arRewardID[2] = 10101;
        m_arRewardID[3] = 10101;
        m_arRewardID[4] = 10101;
    }

    /// <summary>
    /// Clears the ColosseumExt match types on every call and registers the match ID only for the
    /// COLOSSEUMEXT chapter, so a type from an earlier match is not kept after switching chapters.
    /// Only the reward ID array is reset here; the other five reward arrays keep their last values
    /// until the next SetBattleRewardID.
    /// </summary>
    public void SetMatchData(eCONTENT gameType, eCHAPTER ChapterType, Chapter chapter, Match match, eWEATHER eWeather, string background, eWEATHER eWeatherExt = eWEATHER.NONE)
    {
        m_eContentType = gameType;
        m_BattleMatch = match;
        BattleChapter = chapter;
        m_eChapterType = ChapterType;
        Weather = eWeather;
        WeatherExt = eWeatherExt;
        Background = background;

        Singleton<ColosseumExtManager>.Instance.ClearMatchTypes();
        if (ChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            Singleton<ColosseumExtManager>.Instance.SetMatchType(match.match_id);
        }

        InitRewardID();
    }

    public void SetPlayerCards(ArrayList CardList, FormationType type)
    {
        m_UserPlayer.SetCardList(CardList, type);
    }

    public void SetRivalCards(ArrayList CardList, FormationType type)
    {
        m_RivalPlayer.SetCardList(CardList, type);
    }

    /// <summary>
    /// Resets each card's ability data, then empties both sides' lists; every entry is cast to Card
    /// before use, so each must be one.
    /// </summary>
    public void InitAllCards()
    {   
        for (int i = 0; i < m_UserPlayer.m_CardList.Count; i++)
        {
            Card free = (Card)m_UserPlayer.m_CardList[i];
            if (free.data != null)
            {
                free.data.InitAibility();
            }
            m_UserPlayer.m_CardList[i] = null;
        }
        m_UserPlayer.m_CardList.Clear();

        for (int i = 0; i < m_RivalPlayer.m_CardList.Count; i++)
        {
            Card free = (Card)m_RivalPlayer.m_CardList[i];
            if (free.data != null)
            {
                free.data.InitAibility();
            }
            m_RivalPlayer.m_CardList[i] = null;
        }
        m_RivalPlayer.m_CardList.Clear();
    }

    /// <summary>
    /// Copies the first five entries of each source array in order. Every source array needs at
    /// least five elements, or the copy throws IndexOutOfRangeException partway through, with the
    /// earlier arrays already overwritten.
    /// </summary>
    public void SetBattleRewardID(byte[] arRewardType, int[] arCardID, byte[] arPlusType, byte[] arIsNew, byte[] arGetType, byte[] arClover, int cardLv)
    {
        for (int i = 0; i < m_arRewardType.Length; i++)
        {
            m_arRewardType[i] = arRewardType[i];
        }

        for (int i = 0; i < m_arRewardID.Length; i++)
        {
            m_arRewardID[i] = arCardID[i];
        }

        for (int i = 0; i < m_arRewardPlusType.Length; i++)
        {
            m_arRewardPlusType[i] = arPlusType[i];
        }

        for (int i = 0; i < m_arRewardIsNew.Length; i++)
        {
            m_arRewardIsNew[i] = arIsNew[i];
        }

        for (int i = 0; i < m_arRewardGetType.Length; i++)
        {
            m_arRewardGetType[i] = arGetType[i];
        }

        for (int i = 0; i < m_arClover.Length; i++)
        {
            m_arClover[i] = arClover[i];
        }

		this.RewardCardLv = cardLv;
    }

    public void DebugBattleRewardId()
    {
        Debug.Log("DebugBattleRewardId");
        for (int i = 0; i < m_arRewardID.Length; i++)
        {
            Debug.Log(m_arRewardID[i]);
        }
    }

    /// <summary>
    /// An index past the last slot reads the last slot, so GoalIndex 7 returns slot 4; every
    /// GetReward accessor below clamps the same way.
    /// </summary>
    public byte GetRewardType(int GoalIndex)
    {
        if (GoalIndex > m_arRewardType.Length - 1)
        {
            return m_arRewardType[m_arRewardType.Length - 1];
        }
        return m_arRewardType[GoalIndex];
    }
    public int GetRewardID(int GoalIndex)
    {
        if (GoalIndex > m_arRewardID.Length - 1)
        {
            return (int)m_arRewardID[m_arRewardID.Length - 1];
        }
        return m_arRewardID[GoalIndex];
    }
    /// <summary>
    /// Counts nonzero IDs across all five slots, including slots after a zero, which
    /// GetRewardCardIDs does not reach.
    /// </summary>
    public int GetRewardCardCount()
    {
        int Count = 0;
        for (int i = 0; i < m_arRewardID.Length; i++)
        {
            if (m_arRewardID[i] != 0)
            {
                Count++;
            }
        }

        return Count;
    }
    public byte GetRewardPlusType(int GoalIndex)
    {
        if (GoalIndex > m_arRewardPlusType.Length - 1)
        {
            return m_arRewardPlusType[m_arRewardPlusType.Length - 1];
        }
        return m_arRewardPlusType[GoalIndex];
    }

    /// <summary>
    /// Returns 0 for every slot while the normal tutorial is in progress, whatever the stored value
    /// is.
    /// </summary>
    public byte GetRewardIsNew(int GoalIndex)
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            return 0;
        }

        if (GoalIndex > m_arRewardIsNew.Length - 1)
        {
            return m_arRewardIsNew[m_arRewardIsNew.Length - 1];
        }
        return m_arRewardIsNew[GoalIndex];
    }

    public byte GetRewardGetType(int GoalIndex)
    {
        if (GoalIndex > m_arRewardGetType.Length - 1)
        {
            return m_arRewardGetType[m_arRewardGetType.Length - 1];
        }
        return m_arRewardGetType[GoalIndex];
    }

    public byte GetRewardClover(int Index)
    {
        if (Index > m_arClover.Length - 1)
        {
            return m_arClover[m_arClover.Length - 1];
        }
        return m_arClover[Index];
    }

    /// <summary>
    /// Walks the slots in order and stops at the first zero ID; of the slots before it, only those
    /// with reward type 0 are kept. Example: IDs {5,8,0,9,9} with types {0,1,0,0,0} give [5].
    /// </summary>
    public List<int> GetRewardCardIDs()
    {
        List<int> List = new List<int>();

        for (int i = 0; i < m_arRewardType.Length; i++)
        {
            if (m_arRewardID[i] == 0)
            {
                break;
            }
            if (m_arRewardType[i] == 0)
            {
                List.Add(m_arRewardID[i]);
            }
        }

        return List;
    }
}
