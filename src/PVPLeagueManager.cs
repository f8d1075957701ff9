/*
 * Keeps the client's galaxy PvP league state: stage, result and flags, season timers and rewards,
 * the 16-slot bracket, a ranking page and the current opponent's team. SetPVPLeagueInfo is the
 * main entry point. It fills all of this from the server info message and builds the bracket index
 * lists List8, List4 and List2. The slot lookups then translate between the player's raw slot and
 * their place in the current stage list to find the paired opponent. The last league seen is
 * stored in PlayerPrefs by SaveLeague and read back by PrevEnterLeague.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/************************************************************************
모든 리그에서 공통으로 사용하는 클래스
 * 포인트나 시스템적 요소가 다른건 리그만 바꾸면 된다.
***********************************************************************/
public class PVPLeagueManager : Singleton<PVPLeagueManager>
{
    /// <summary>
    /// 열기 위해 필요한 불량. 10
    /// </summary>
    public const int c_nValidEnterLevel = 10;
    public const int c_nNeedEnterBP = 10;

    /// <summary>
    /// 1회 구매 시 지급 크리스탈 수. 10
    /// </summary>
    public const int c_nRechargeGlobeCrystal = 10;
    public const int c_nNeedEnterGlobe = 1;

    /// <summary>
    /// Eleven card slots for the opponent; TargetAceIndex points into this array.
    /// </summary>
    public InvenCard[] TargetTeam = new InvenCard[11];
    public List<InvenCard> ManagerList = new List<InvenCard>();

    /// <summary>
    /// Season reward for each league, keyed 0 to 6 and filled by SetPVPLeagueInfo.
    /// </summary>
    public Dictionary<ePVPLEAGUE, PVPSeasonReward> PVPSeasonRewards = new Dictionary<ePVPLEAGUE, PVPSeasonReward>();

    /// <summary>
    /// Sixteen bracket entries in slot order. The three lists below hold indices into this array.
    /// </summary>
    public GalaxySlot[] SlotList = new GalaxySlot[16];
    //SlotList를 리스트로 관리.(순위별 리스트)
    public List<int> List8 = new List<int>();    //SlotList의 8강 참가자
    public List<int> List4 = new List<int>();    //SlotList의 4강 참가자
    public List<int> List2 = new List<int>();    //SlotList의 결승 참가자
    public GalaxyRank[] PageRanker = new GalaxyRank[5];   //게시판 정보

    #region Prev DB
    public bool IsPreSeason { get; set; }
    public bool IsPrevSeasonReward { get; set; }
	public bool IsLeagueRewardOnly{ get; set; }  //웹서버에서 있으면 true로 시즌보상받은 상태로 처리 

    public int SeasonId { get; set; }

    public Character SeasonRewardCard { get; set; }

    /// <summary>
    /// 시즌 리셋 타임
    /// </summary>
    public uint SeasonResetTime { get; set; }

    /// <summary>
    /// 시즌 보상 타임
    /// </summary>
    public uint SeasonRewardTime { get; set; }

    public byte TargetAceIndex { get; set; }
    public SC_GalaxyMatchComplete MatchCompleteMsg { get; set; }
    public SC_GalaxyLeagueComplete LeagueCompleteMsg { get; set; }
    public SC_GalaxyAwayReward AwayRewardMsg { get; set; }
    public SC_GalaxyPromoteReward PromoteRewardMsg { get; set; }

    /// <summary>
    /// Computed from the current PVPScore on every read rather than stored.
    /// </summary>
    public ePVPLEAGUE PVPLeague
    {
        get
        {
            return Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore);
        }
    }
    
    /// <summary>
    /// 현재 스테이지
    /// </summary>
    public byte NowStage { get; set; }

    /// <summary>
    /// true이면 현재 리그 끝!
    /// </summary>
    public bool LeagueEnd
    {
        get
        {
            // The league counts as ended on result 1 at stage 1, or on result 2 at any stage.
            if (NowStage == 1 && LeagueResult == 1)
            {
                return true;
            }
            else if (LeagueResult == 2)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 리그 결과
    /// </summary>
    public byte LeagueResult { get; set; }

    /// <summary>
    /// 현재 시즌에서 리그 정보를 받았는지에 대한 여부
    /// </summary>
    public byte LeagueCK { get; set; }

    /// <summary>
    /// 리그 초기화 남은 시간
    /// </summary>
    public uint RemainResetTime { get; set; }

    public bool LeagueResetBack { get; set; }
    public bool LeagueComplete { get; set; }
    public bool AwayReward { get; set; }
    public bool PromoteReward { get; set; }

    public bool VaildLeagueReward
    {
        get
        {
            // Only a LeagueCK of 0 counts as valid.
            if (LeagueCK == 0)
            {
                return true;
            }
            return false;
        }
    }

    public int NowLeagueFloor
    {
        get
        {
            // Maps the stage size to a floor: 8 gives 1, 4 gives 2, 2 or 1 gives 3, and any other
            // value, such as 16, gives 0.
            if (NowStage == 2 || NowStage == 1)	// 결승
            {
                return 3;
            }
            else if (NowStage == 4)	// 준결
            {
                return 2;
            }
            else if (NowStage == 8)	// 8강
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// 마지막으로 게임을 끝낸 시즌. LeaguePlayResult에서 저장	// DontSave
    /// </summary>
    public int PrevEnterSeason { get; set; }

    /// <summary>
    /// 마지막으로 게임을 끝내고 보상까지 본 점수. // DontSave
    /// </summary>
	public long PrevEnterScore { get; set; }

    /// <summary>
    /// 마지막으로 게임을 끝낸 시즌 스테이지. LeaguePlayResult에서 저장	// DontSave
    /// </summary>
    public int PrevEnterStage { get; set; }

    public int PrevEnterLeague
    {
        // Reads the value SaveLeague stores under the mapped PrevLeague key. PlayerPrefs.GetInt
        // returns 0 while that key is unset.
        get { return UnityEngine.PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveLeague)); }
    }

    public const string c_strSaveLeagueCompleteEC = "SaveLeagueCompleteEC";
    public const string c_strSaveLeagueCompleteFL = "SaveLeagueCompleteFL";
    public const string c_strSaveLeagueCompletePS = "SaveLeagueCompletePS";
    public const string c_strSaveLeagueCompleteEMC = "SaveLeagueCompleteEMC";
    /// <summary>
    /// The same -999 sentinel that CPVPRewardPopup writes into the saved completion keys above.
    /// </summary>
    public const int c_NotSaveLeagueComplete = -999;
    #endregion





    #region Player
    public void Initialize()
    {
        // Uses the same -1 values as the constructor.
        PrevEnterSeason = -1;
        PrevEnterScore = -1;
        PrevEnterStage = -1;
    }
    #endregion
    /// <summary>
    /// 초기 정보 세팅.
    /// 1. 시즌ID / 보상받는 카드 정보 / 초기화 및 보상 시간 세팅 / 시즌 보상 리스트 세팅
    /// 2. 현재 단계 인원 정보 세팅
    /// </summary>
    /// <param name="InfoMsg"></param>
    public void SetPVPLeagueInfo(SC_GalaxyInfo InfoMsg)
    {
        //유저 포인트
        Singleton<PVPManager>.Instance.PVPScore = InfoMsg.pvp_score;

        //현재 스테이지
        NowStage = InfoMsg.now_league;

        //리그 결과
        LeagueResult = InfoMsg.league_result;

        //리그 CK 001 000 : 리그 결산 여부 / 보상 여부 / 보상 받았는지 여부
        LeagueCK = InfoMsg.league_ck;

        //리그 초기화 남은 시간
        RemainResetTime = InfoMsg.remain_reset_time;

        //시즌 ID
        SeasonId = InfoMsg.season_id;

        //초기화 남은 시간
        SeasonResetTime = InfoMsg.remain_season_reset_time;
        SeasonRewardTime = InfoMsg.remain_season_start_reward_time;
        
        IsPreSeason = InfoMsg.isPreseason;
        IsPrevSeasonReward = InfoMsg.isPrevSeasonReward;

        // A season row with Pr_season 0 is replaced by the row named in its Pr_prev_season, and
        // the rewards below come from that row.
        Pvpseason PVPSeasonItem = SingletonBehaviour<DBManager>.Instance.GetPVPSeasonInfo(Singleton<PVPLeagueManager>.Instance.SeasonId);
        if (PVPSeasonItem.Pr_season == 0)
        {
            PVPSeasonItem = SingletonBehaviour<DBManager>.Instance.GetPVPSeasonInfo(PVPSeasonItem.Pr_prev_season);
        }

        // Reward columns 1 to 7 become leagues 0 to 6 in order. The card in Pr_reward7, league 6's
        // column, also becomes SeasonRewardCard.
        PVPSeasonReward[] Reward = new PVPSeasonReward[]
        {
			new PVPSeasonReward(PVPSeasonItem.Pr_reward1, PVPSeasonItem.Pr_number1,PVPSeasonItem.Pr_cost1),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward2, PVPSeasonItem.Pr_number2,PVPSeasonItem.Pr_cost2),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward3, PVPSeasonItem.Pr_number3,PVPSeasonItem.Pr_cost3),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward4, PVPSeasonItem.Pr_number4,PVPSeasonItem.Pr_cost4),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward5, PVPSeasonItem.Pr_number5,PVPSeasonItem.Pr_cost5),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward6, PVPSeasonItem.Pr_number6,PVPSeasonItem.Pr_cost6),
			new PVPSeasonReward(PVPSeasonItem.Pr_reward7, PVPSeasonItem.Pr_number7,PVPSeasonItem.Pr_cost7),
        };
        //시즌 보상 변경
        for (int i = 0; i < 7; i++)
        {
            // A key is added only when it is missing, so rewards stored by an earlier call stay as
            // they are.
            if (this.PVPSeasonRewards.ContainsKey((ePVPLEAGUE)i) == false)
            {
                this.PVPSeasonRewards.Add((ePVPLEAGUE)i, Reward[i]);
            }
        }
        //시즌 보상 카드 변경
        this.SeasonRewardCard = SingletonBehaviour<DBManager>.Instance.GetCharacter(PVPSeasonItem.Pr_reward7);

        UnityEngine.Debug.Log(string.Format("PVP Score is {0}", Singleton<PVPManager>.Instance.PVPScore));

        List8.Clear();
        List4.Clear();
        List2.Clear();
        // Copies each slot field by field into the existing entries. The player's own slot takes
        // its club name from ClubManager instead.
        for (int i = 0; i < InfoMsg.slot.Length; i++)
        {
            SlotList[i].sid = InfoMsg.slot[i].sid;
            SlotList[i].card_id = InfoMsg.slot[i].card_id;
            SlotList[i].final_league = InfoMsg.slot[i].final_league;
            SlotList[i].slot_index = InfoMsg.slot[i].slot_index;
            SlotList[i].special_enchant_lv = InfoMsg.slot[i].special_enchant_lv;
            SlotList[i].overdrive_lv = InfoMsg.slot[i].overdrive_lv;
            SlotList[i].basic_skin = InfoMsg.slot[i].basic_skin;
            SlotList[i].special_skin = InfoMsg.slot[i].special_skin;
            SlotList[i].nickname = InfoMsg.slot[i].nickname;
            SlotList[i].country = InfoMsg.slot[i].country;
            SlotList[i].ability = InfoMsg.slot[i].ability;
            SlotList[i].club_name = InfoMsg.slot[i].club_name;
            if (SlotList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle) //들어온 시스템 UID가 자신인 경우. 이름 변경 허용을 위해
            {
                SlotList[i].club_name = Util.GetBytes(Singleton<ClubManager>.Instance.GetClubName());
            }
            // A slot joins every stage list its final_league reaches, and the player's own slot
            // joins all three. final_league 4 puts a slot in List8 and List4 but not in List2. All
            // three lists keep slot order.
            if (SlotList[i].final_league <= 8 ||
                SlotList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            {
                List8.Add(i);
            }
            if (SlotList[i].final_league <= 4 ||
                SlotList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            {
                List4.Add(i);
            }
            if (SlotList[i].final_league <= 2 ||
                SlotList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            {
                List2.Add(i);
            }
        }

    }
    /// <summary>
    /// 상대 정보 세팅.
    /// </summary>
    /// <param name="TargetInfoMsg"></param>
    public void SetPVPLeagueTargetInfo(SC_GalaxyMatchTarget TargetInfoMsg)
    {
        ManagerList.Clear();

        TargetAceIndex = TargetInfoMsg.target_ace_index;

        // The opponent's cards overwrite TargetTeam from index 0, and managers are rebuilt without
        // the empty entries.
        for (int i = 0; i < TargetInfoMsg.Card.Length; i++)
        {
            TargetTeam[i] = new InvenCard(ref TargetInfoMsg.Card[i], eINVENCARD_OWN.RIVAL);
            UnityEngine.Debug.Log(string.Format("MatchTargetInfo Index : {0}, ID : {1}", i, TargetInfoMsg.Card[i].basic_card.iId));
        }

        InvenCard managerCard = null;
        for (int i = 0; i < TargetInfoMsg.manager.Length; i++)
        {
            if(TargetInfoMsg.manager[i].iId == 0)
            {
                continue;
            }
            managerCard = new InvenCard(ref TargetInfoMsg.manager[i], eINVENCARD_OWN.RIVAL);
            UnityEngine.Debug.Log(string.Format("ArenaMatchTargetInfo Manager Index : {0}, ID : {1}", i, TargetInfoMsg.manager[i].iId));
            ManagerList.Add(managerCard);
        }

        UnityEngine.Debug.Log(string.Format("MatchTargetInfo Ace Index : {0}", TargetAceIndex));

        var targetAceInfo = GetTargetAceInfo();
        eChPosition line = eChPosition.NONE;
        int position = 0;
        // Same fill as in the arena: rows of three starting at line NONE+1, with empty slots
        // replaced by substitutes at the ace's level and first element.
        for (int i = 0; i < 10; ++i)
        {
            position = i % 3;
            if (position == 0) line = line + 1;

            if (TargetTeam[i].CharInfo == null || TargetTeam[i].CharInfo.Ch_ID == 0)
            {
                TargetTeam[i] = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra(line, targetAceInfo.Lv, targetAceInfo.CharInfo.Ch_Elements[0]);
            }
        }
        
    }
    public void SetCurrentPageRank(SC_GalaxyRank RankMsg)
    {
        // ranker must hold at most five entries, the length of PageRanker.
        UserRank = RankMsg.my_rank;
        for (int i = 0; i < RankMsg.ranker.Length; i++)
        {
            PageRanker[i].rank = RankMsg.ranker[i].rank;
            PageRanker[i].score = RankMsg.ranker[i].score;
            PageRanker[i].nickname = RankMsg.ranker[i].nickname;
            PageRanker[i].ace_card = RankMsg.ranker[i].ace_card;
            PageRanker[i].country = RankMsg.ranker[i].country;
            PageRanker[i].basic_skin_equip = RankMsg.ranker[i].basic_skin_equip;
            PageRanker[i].special_skin_equip = RankMsg.ranker[i].special_skin_equip;
            PageRanker[i].club_name = RankMsg.ranker[i].club_name;
        }
    }
    /// <summary>
    /// PvP 리그 진행, 관련 변수
    /// </summary>

    public int UserRank { get; set; }

    //내 INDEX 정보
    public int GetUserSlotIndex()
    {
        // Searches linearly for the player's UserHandle. When it is absent, an error is logged and
        // 1 is returned.
        for (int i = 0; i < SlotList.Length; ++i)
        {
            if (SlotList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
                return i;
        }
        UnityEngine.Debug.LogError("GetMySlotIndex Call is Error");

        return 1;
    }
    public GalaxySlot GetUserSlotInfo()
    {
        // Inherits GetUserSlotIndex's fallback to slot 1 when the player is missing.
        return SlotList[GetUserSlotIndex()];
    }
    //내 Stage 기준 Index 정보
    public int GetUserIndex()
    {
        // At stage 16 the raw slot index is the bracket position. Otherwise the position is the
        // slot's place within the stage list: with List4 = [2, 5, 9, 13] and the player at slot 9,
        // the result is 2. Returns 0 when the player is missing.
        if (NowStage == 16)
        {
            return GetUserSlotIndex();
        }

        int sid = GetUserSlotIndex();
        List<int> slotIndexList = GetSlotList(NowStage);
        for (int i = 0; i < slotIndexList.Count; ++i)
        {
            if (slotIndexList[i] == sid)
                return i;
        }
        UnityEngine.Debug.LogError("GetUserIndex Call is Error");

        return 0;
    }
    public GalaxySlot GetMatchTargetSlotInfo()
    {
        int nIndex = 0;
        int nTarget = 0;

        nIndex = GetUserIndex();
        // Opponents pair as (0,1), (2,3) and so on: an even index takes the next one and an odd
        // index the previous one. Position 2 therefore faces 3, which is slot 13 in the List4
        // example.
        nTarget = (nIndex % 2 == 0 ? nIndex + 1 : nIndex - 1);

        if (NowStage == 16)
        {
            return SlotList[nTarget];
        }

        List<int> slotIndexList = GetSlotList(NowStage);
        return SlotList[slotIndexList[nTarget]];
    }
    public InvenCard GetTargetAceInfo()
    {
        return TargetTeam[TargetAceIndex];
    }
    public GalaxySlot GetSlotInfoByStep(int nStep, int nStartIndex, int nAddIndex)
    {
        // nStartIndex + nAddIndex is a raw slot index at stage 16, and a position in the stage
        // list otherwise.
        if (nStep == 16)
        {
            return SlotList[nStartIndex + nAddIndex];
        }

        List<int> slotIndexList = GetSlotList(nStep);
        return SlotList[slotIndexList[nStartIndex + nAddIndex]];
    }
    public List<int> GetSlotList(int nStep)
    {
        // Any step other than 8 or 4, including 16, returns List2, so callers handle 16 before
        // calling.
        if (nStep == 8)
        {
            return List8;
        }
        else if (nStep == 4)
        {
            return List4;
        }
        else
        {
            return List2;
        }
    }

    public bool IsHighRank(int nRank)
    {
        //1,2,3등 인지 체크
        switch (nRank)
        {
            case 1:
            case 2:
            case 3:
                return true;

            default:
                return false;
        }
    }

    public void SaveLeague(int nLeague)//Gallaxy 보상을 한 번만 받기 위해서.
    {
        // Stores the league the player was last seen in. PVPPromoteRewardPopup compares it with
        // the current league to choose between a promotion and a demotion notice.
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveLeague), nLeague);
    }

    public const string c_SaveLeague = "PrevLeague";

    public PVPLeagueManager()
    {
        // -1 marks that there is no previous entry.
        PrevEnterSeason = -1;
        PrevEnterScore = -1;
        PrevEnterStage = -1;
    }

    /// <summary>
    /// Sums the same way as the arena version: every effect entry matching eEffect in each
    /// manager's Skill_Talant_ID1 skill.
    /// </summary>
    public int GetValuePVPTargetByAllManager(eSKEFFECT eEffect)
    {
        int nValue = 0;
        foreach (InvenCard managerCard in ManagerList)
        {
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(managerCard.CharInfo.Skill_Talant_ID1);
            if (skill != null)
            {
                for (int i = 0; i < skill.SkEffectInfoList.Length; ++i)
                {
                    if (skill.SkEffectInfoList[i].Sk_Effect == (int)eEffect)
                    {
                        nValue += (int)NumValCalculator.CalcSkillEffectValue(skill, i, managerCard.Lv, managerCard.ManagerPassiveSkLv);
                    }
                }
            }
        }
        return nValue;
    }
}
