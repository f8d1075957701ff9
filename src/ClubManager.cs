/*
 * Keeps client-side club state in one singleton: whether the player has a club and its ClubInfo,
 * club level and emblem arithmetic, season fields, and the two 11-slot lineups for a club PVP
 * match. IsMyClubExist creates or drops MyClub, and most club getters read through it.
 * SetTargetInfo rebuilds TargetTeam and AllyTeam from a match-start message. TargetAceId,
 * AllyAceId and TargetAccountId must be set before that call, because it uses them to pick the ace
 * slots and the winner side. Level thresholds come from DBManager's club tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubManager : Singleton<ClubManager> {
    public const int c_MinLevel = 1;

    public const int c_MaxLevel = 6;

    public const int c_SkillResetGold = 300000;

    /// <summary>
    /// 82,800 seconds, which is 23 hours.
    /// </summary>
    public const int c_CheckInCoolTimeSecs = 3600 * 23;

    private bool m_Exist;

    /// <summary>
    /// Rival lineup indexed by slot 0–10. After SetTargetInfo every slot holds a card, using filler
    /// cards where the message gives none.
    /// </summary>
    public InvenCard[] TargetTeam = new InvenCard[11];

    public List<InvenCard> ManagerList = new List<InvenCard>();

    /// <summary>
    /// Own-side lineup with the same layout as TargetTeam; slot 10 is exposed as AllySupportCard.
    /// </summary>
    public InvenCard[] AllyTeam = new InvenCard[11];

    /// <summary>
    /// Created up front so ClubMatchContents.Open can read its result before any server reply; a
    /// result of 1 there opens the result screen.
    /// </summary>
    public SC_Club_Pvp_Match_Complete ClubPVPMatchCompleteMsg = new SC_Club_Pvp_Match_Complete();

    public SC_Club_Pvp_Before_Rank PrevSeasonRank = new SC_Club_Pvp_Before_Rank();

    public ClubInfo MyClub {
        get;
        set;
    }

    /// <summary>
    /// Setting the current value again does nothing, so an existing ClubInfo is kept. Setting true
    /// creates an empty ClubInfo whose Club and ClubMyInfo still have to be assigned.
    /// </summary>
    public bool IsMyClubExist {
        get {
            return m_Exist && MyClub != null;
        }
        set {
            if (m_Exist == value) {
                return;
            }

            if (value) {
                MyClub = new ClubInfo();
            }
            else {
                MyClub = null;
            }

            m_Exist = value;
        }
    }

    public DateTime CheckInPossibleTime {
        get;
        set;
    }

    public int Victories {
        get;
        set;
    }

    public int TargetAccountId {
        get;
        set;
    }

    public int AllyAccountId {
        get;
        set;
    }

    public byte TargetAceIndex {
        get;
        set;
    }

    public byte AllyAceIndex {
        get;
        set;
    }

    public int ArenaMatchTargetSID {
        get;
        set;
    }

    /// <summary>
    /// Walks levels 1 to 6 and keeps the last level whose Club_user_exp threshold totalpoint
    /// reaches, stopping at the first unmet one. If the thresholds for levels 1–3 were 0, 100 and
    /// 300, a total of 150 would return (eClubMemberGrade)2. The loop index is cast straight to the
    /// enum, and GRADE1 is returned even below level 1's threshold.
    /// </summary>
    public eClubMemberGrade GetMemberGrade(int totalpoint) {
        eClubMemberGrade retGrade = eClubMemberGrade.GRADE1;
        for (int i = c_MinLevel; i <= c_MaxLevel; ++i) {
            if (totalpoint < SingletonBehaviour<DBManager>.Instance.GetClubUser(i).Club_user_exp) {
                break;
            }
            else {
                retGrade = (eClubMemberGrade) i;
            }
        }

        return retGrade;
    }

    /// <summary>
    /// Rank 0 returns 0 without a table lookup.
    /// </summary>
    public int GetTotalReqExp(int rank) {
        if (rank == 0) {
            return 0;
        }

        return SingletonBehaviour<DBManager>.Instance.GetClubRank(rank).Club_exp;
    }

    /// <summary>
    /// Integer division: 57 gives 5 and 9 gives 0.
    /// </summary>
    public int GetRank(int exp) {
        return exp / 10;
    }

    public int GetMyPoint() {
        if (MyClub == null) {
            return 0;
        }

        return MyClub.ClubMyInfo.point_day;
    }

    public int GetDailyMaxPoint() {
        return 490;
    }

    public bool IsRateSkillBuild(eCLUBBUILD eBuild) {
        switch (eBuild) {
            case eCLUBBUILD.LODGING:
            case eCLUBBUILD.SHOP:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reads MyClub without a null check, so a club must exist. An empty invest array returns true.
    /// </summary>
    public bool IsAllClubBuildMinLevel() {
        for (int i = 0; i < MyClub.Club.invest.Length; ++i) {
            if (MyClub.Club.invest[i] > c_MinLevel) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Grows linearly: level 3 needs 6 points.
    /// </summary>
    public int GetNextNeedSkillPoint(int nCurSkillLevel) {
        return nCurSkillLevel * 2;
    }

    /// <summary>
    /// invest is indexed by the build enum value minus one, so a build whose value is 1 reads
    /// invest[0].
    /// </summary>
    public int GetMyClubSkillLevel(eCLUBBUILD eBuild) {
        if (MyClub == null) {
            return 0;
        }

        return MyClub.Club.invest[(int)eBuild - 1];
    }

    /// <summary>
    /// A club's leader is the member whose master_sid equals the player's UserHandle.
    /// </summary>
    public bool IsClubLeader(BasicClub clubinfo) {
        return clubinfo.master_sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
    }

    public bool IsClubLeader() {
        return IsMyClubExist ? IsClubLeader(MyClub.Club) : false;
    }

    /// <summary>
    /// Only an exact match with c_MaxLevel (6) counts.
    /// </summary>
    public bool IsMaxSkillLevel(int nSkillLevel) {
        return (nSkillLevel == c_MaxLevel);
    }

    public int SeasonId {
        get;
        set;
    }

    public bool IsPreSeason {
        get;
        set;
    }

    public DateTime SeasonEndTime {
        get;
        set;
    }

    public int RewardCk {
        get;
        set;
    }

    public eWEATHER EnemyWeather {
        get;
        set;
    }

    /// <summary>
    /// An emblem packs flag and mark as flag * 1000 + symbol. For GetEmblem(3, 42) = 3042, this
    /// returns 42 and GetEmblemFlagIndex returns 3. The round trip holds only for symbols 0–999.
    /// </summary>
    public static int GetEmblemMarkIndex(int emblem) {
        return emblem % 1000;
    }

    public static int GetEmblemFlagIndex(int emblem) {
        return emblem / 1000;
    }

    public static int GetEmblem(int flag, int symbol) {
        return flag * 1000 + symbol;
    }


    /// <summary>
    /// Returns an empty string when there is no club or no name bytes; otherwise the bytes go
    /// through Util.GetStringTrimNull.
    /// </summary>
    public string GetClubName() {
        if (IsMyClubExist && MyClub != null) {
            if (MyClub.Club.club_name != null) {
                return Util.GetStringTrimNull(MyClub.Club.club_name, 0, 0);
            }
        }

        return string.Empty;
    }

    public int GetClubSID() {
        return IsMyClubExist ? MyClub.Club.club_sid : 0;
    }

    /// <summary>
    /// The edited copy is assigned back through Club, which is what makes the change stick if
    /// BasicClub is a value type. Nothing happens without a club.
    /// </summary>
    public void SetClubName(byte[] name) {
        if (IsMyClubExist && MyClub != null) {
            BasicClub bc = MyClub.Club;
            bc.club_name = name;
            MyClub.Club = bc;
        }
    }

    /// <summary>
    /// Unlike SetClubName, this has no existence check, so MyClub and its Club must be set.
    /// </summary>
    public void SetWeather(eWEATHER weather) {
        BasicClub bc = MyClub.Club;
        bc.weather = (byte)weather;
        MyClub.Club = bc;
    }

    public enum eWinnerType {
        NONE = 0,
        ALLY = 1,
        ENEMY = 2
    }

    public Club_Pvp_MatchInfo ClubMatchInfo {
        get;
        set;
    }

    public int TargetAceId {
        get;
        set;
    }

    public int AllyAceId {
        get;
        set;
    }

    public int AllySupportId {
        get;
        set;
    }

    /// <summary>
    /// Relies on TargetAceIndex from the last SetTargetInfo call.
    /// </summary>
    public InvenCard GetTargetAceInfo() {
        return TargetTeam[TargetAceIndex];
    }

    public InvenCard GetTargetTeamInfo(int index) {
        return TargetTeam[index];
    }

    public InvenCard[] GetTargetTeamInfo() {
        return TargetTeam;
    }

    /// <summary>
    /// Builds both lineups in the same way. It maps deck cards by inven_sid, places them by the
    /// position sid arrays, and records the ace slot. It then fills empty slots with generated
    /// cards matching the ace's level and first element, and finally derives the winner side and
    /// stores remaining HP and cooltimes.
    /// </summary>
    public void SetTargetInfo(SC_Club_Pvp_Match_Start_Info TargetInfoMsg) {
        ManagerList.Clear();
        Card_Pvp[] cps = TargetInfoMsg.enemy_deck;
        TargetAceIndex = 0;
        // Entries with inven_sid 0 are skipped. If a sid repeats, the later card overwrites the
        // earlier one.
        Dictionary<int, InvenCard> userTeam = new Dictionary<int, InvenCard>();
        for (int i = 0; i < cps.Length; ++i) {
            if (cps[i].inven_sid == 0) {
                continue;
            }
            InvenCard card = new InvenCard(ref cps[i], eINVENCARD_OWN.RIVAL);
            userTeam[cps[i].inven_sid] = card;
        }

        // A position whose sid has no card becomes null. The ace index is the last slot whose
        // Ch_ID equals TargetAceId, and stays 0 if none match.
        for (int i = 0; i < TargetInfoMsg.enemy_pos_sid.Length; ++i) {
            if (userTeam.ContainsKey(TargetInfoMsg.enemy_pos_sid[i])) {
                TargetTeam[i] = userTeam[TargetInfoMsg.enemy_pos_sid[i]];
                if (TargetAceId == TargetTeam[i].CharInfo.Ch_ID) {
                    TargetAceIndex = (byte)i;
                }

                continue;
            }

            TargetTeam[i] = null;
        }

        Debug.Log((string.Format("MatchTargetInfo Ace Index : {0}", TargetAceIndex)));
        // If the ace slot is empty, the first non-null slot is used instead; its level and element
        // seed the filler cards.
        InvenCard aceChar = GetTargetAceInfo();
        for (int i = 0; aceChar == null && i < TargetTeam.Length; ++i) {
            aceChar = TargetTeam[i];
        }
        eChPosition eCurChPos = eChPosition.NONE;
        int nIdx = 0;
        // eCurChPos steps up at i = 0, 3, 6 and 9. Slots 0–2 get NONE+1, 3–5 get NONE+2, 6–8 get
        // NONE+3 and 9 gets NONE+4, while slot 10 is forced to MF. A filler replaces any slot that
        // is null, lacks CharInfo or has Ch_ID 0.
        for (int i = 0; i < 11; ++i) {
            nIdx = i % 3;
            if (nIdx == 0) {
                eCurChPos = (eChPosition)(((int)eCurChPos) + 1);
            }

            if ((TargetTeam[i] == null) || (TargetTeam[i].CharInfo == null) || (TargetTeam[i].CharInfo.Ch_ID == 0)) {
                TargetTeam[i] = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra(i == 10 ? eChPosition.MF : eCurChPos, aceChar.Lv, aceChar.CharInfo.Ch_Elements[0]);
            }
        }

        // Same steps for the own side, with FRIEND ownership and AllyAceId.
        cps = TargetInfoMsg.alliance_deck;
        AllyAceIndex = 0;
        userTeam = new Dictionary<int, InvenCard>();
        for (int i = 0; i < cps.Length; ++i) {
            if (cps[i].inven_sid == 0) {
                continue;
            }
            InvenCard card = new InvenCard(ref cps[i], eINVENCARD_OWN.FRIEND);
            userTeam[cps[i].inven_sid] = card;
        }

        for (int i = 0; i < TargetInfoMsg.alliance_pos_sid.Length; ++i) {
            if (userTeam.ContainsKey(TargetInfoMsg.alliance_pos_sid[i])) {
                AllyTeam[i] = userTeam[TargetInfoMsg.alliance_pos_sid[i]];
                if (AllyAceId == AllyTeam[i].CharInfo.Ch_ID) {
                    AllyAceIndex = (byte)i;
                }

                continue;
            }

            AllyTeam[i] = null;
        }
        InvenCard supportChar = GetAllyAceInfo();
        for (int i = 0; supportChar == null && i < AllyTeam.Length; ++i) {
            supportChar = AllyTeam[i];
        }
        eCurChPos = eChPosition.NONE;
        nIdx = 0;
        for (int i = 0; i < 11; ++i) {
            nIdx = i % 3;
            if (nIdx == 0) {
                eCurChPos = (eChPosition)(((int)eCurChPos) + 1);
            }

            if ((AllyTeam[i] == null) || (AllyTeam[i].CharInfo == null) || (AllyTeam[i].CharInfo.Ch_ID == 0)) {
                AllyTeam[i] = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra(i == 10 ? eChPosition.MF : eCurChPos, supportChar.Lv, supportChar.CharInfo.Ch_Elements[0]);
            }
        }

        // account_sid 0 means no winner yet. A match with TargetAccountId means the enemy won, and
        // any other value means the ally side won.
        if (TargetInfoMsg.account_sid == 0) {
            WinnerType = eWinnerType.NONE;
        }
        else {
            if (TargetInfoMsg.account_sid == TargetAccountId) {
                WinnerType = eWinnerType.ENEMY;
            }
            else {
                WinnerType = eWinnerType.ALLY;
            }
        }

        // Both arrays are stored exactly as the message carries them.
        WinnerHPs = TargetInfoMsg.reamin_hp;
        WinnerCooltimes = TargetInfoMsg.reamin_cooltime;
    }

    public eWinnerType WinnerType {
        get;
        set;
    }

    public int[] WinnerHPs {
        get;
        set;
    }

    public int[] WinnerCooltimes {
        get;
        set;
    }

    /// <summary>
    /// Slot 10 of AllyTeam, the slot that SetTargetInfo always fills as MF.
    /// </summary>
    public InvenCard AllySupportCard {
        get {
            return AllyTeam[10];
        }
    }

    public InvenCard GetAllyAceInfo() {
        return AllyTeam[AllyAceIndex];
    }

    public InvenCard GetAllyTeamInfo(int index) {
        return AllyTeam[index];
    }

    public InvenCard[] GetAllyTeamInfo() {
        return AllyTeam;
    }

    public DateTime ClubRankDueTime {
        get;
        set;
    }

    /// <summary>
    /// Reads the stored previous-season ranking message.
    /// </summary>
    public ClubPvp_Rank[] GetTopClubRanks {
        get {
            return PrevSeasonRank.rank;
        }
    }
}
