public class FriendInfo
{
    /// <summary>
    /// 친구의 상태를 나타내기 위한 enum 값.
    /// </summary>
    public enum FriendState : byte
    {
        /// <summary>
        /// 정보없음. 보통 정보가 존재해선 안되지만 안정성을 위해 이상 유무를 판단하기 위해 남겨둠.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 모험가의 상태.
        /// </summary>
        ADVENTURER = 1,

        /// <summary>
        /// 이미 친구.
        /// </summary>
        ALREADY_FRIEND = 2,

        /// <summary>
        /// 우리가 상대에게 요청한 상태.
        /// </summary>
        REQUEST = 3,

        /// <summary>
        /// 찾고있는 대상.
        /// </summary>
        FIND_TARGET = 4,

        /// <summary>
        /// 우리가 요약해서 이미 요청했었던 상태.
        /// </summary>
        ALREADY_REQUEST = 5,


        // 이하는 클라에서 살짝 분기점을 두는 경우, 0을 제외한 숫자로 사용하세요. 0은 예외로 판정하는데 쓰임.

        /// <summary>
        /// 기본 몬스터.
        /// </summary>
        VIRTUAL_NORMAL = 6,

        /// <summary>
        /// 대드보스.
        /// </summary>
        VIRTUAL_HERO = 7,
    }
    FriendState m_State;
    public FriendState State { get { return m_State; } set { m_State = value; } }
    public int SID { get; private set; }
    public int Lv { get; private set; }
    public InvenCard CardInfo { get; private set; }
    public string Country { get; private set; }
    public int PvpScore { get; private set; }
    public string NickName { get; private set; }
    public int LastPlayTimeMin { get; private set; }
    public int TeamCapacity { get; private set; }
    public string ClubName { get; private set; }

    /// <summary>
    /// SID, country, score and club stay at their defaults. The card must be non-null because its
    /// owner is set here.
    /// </summary>
    public FriendInfo(InvenCard card, FriendState state)
    {
        State = state;
        Lv = 1;
        CardInfo = card;
        NickName = string.Empty;
        CardInfo.CardOwner = eINVENCARD_OWN.FRIEND;
        ClubName = string.Empty;
    }

    /// <summary>
    /// 서버에서 이 정보의 실질적인 값 긁어오기.
    /// </summary>
    public FriendInfo(BasicFriendInfo info)
    {
        SetBasicInfo(info.friend_info);
        LastPlayTimeMin = (int)info.last_play_time;
        // agree_ck 0 gives REQUEST and 1 gives ALREADY_FRIEND. Any other value gives NONE.
        State = info.agree_ck == 0 ? FriendState.REQUEST : info.agree_ck == 1 ? FriendState.ALREADY_FRIEND : FriendState.NONE;

        // friend_type 0 overrides the state above with ADVENTURER, whatever agree_ck was.
        if (info.friend_type == 0)
        {
            State = FriendState.ADVENTURER;
        }
    }

    public FriendInfo(BasicRecommendFriendInfo info)
    {
        SetBasicInfo(info);
        State = FriendState.ADVENTURER;
    }

    /// <summary>
    /// 서버에서 실질적인 값 긁어오기.
    /// </summary>
    public FriendInfo(BasicFriendFindInfo info)
    {
        SetBasicInfo(info.friend_info);

        // relation values outside 1 to 4 leave State at its default, NONE.
        switch (info.relation)
        {
            case 1: State = FriendState.FIND_TARGET; break;
            case 2: State = FriendState.ALREADY_FRIEND; break;
            case 3: State = FriendState.ALREADY_REQUEST; break;
            case 4: State = FriendState.REQUEST; break;
        }
    }

    void SetBasicInfo(BasicRecommendFriendInfo info)
    {
        Country = Util.GetStringTrimNull(info.country);
        NickName = Util.GetStringTrimNull(info.friend_nickname);
        Lv = info.friend_lv;
        SID = info.friend_sid;
        PvpScore = info.pvp_score;
        TeamCapacity = info.ability;

        // The server skill level is one-based and is stored here zero-based. For example, 3
        // becomes 2.
        ushort exactSkillLvl = (ushort)(info.skill_lv - 1);
        byte specialEnLv = info.special_enchant_lv;
        ushort cloverCnt = info.iClover;
        // The card is rebuilt from the summary fields only. The zero and false arguments are not
        // taken from the server data.
        CardInfo = new InvenCard(0, info.card_id, info.card_lv, 0, exactSkillLvl,
            info.iPOWplusCnt, info.iTECplusCnt, info.iPHYplusCnt, info.iSPDplusCnt,
            (byte)0, info.iPassiveLv, null, specialEnLv, info.overdrive_lv, cloverCnt, 0, 0, false);
        CardInfo.CardOwner = eINVENCARD_OWN.FRIEND;
        CardInfo.CloverCntIncBySkin = info.iClover_Skin;
        CardInfo.EquipBasicSkinIdx = info.basic_skin_equip;
        CardInfo.EquipSpecialSkinIdx = info.special_skin_equip;
        CardInfo.SetExStones(info.iItemInfo);
        CardInfo.RivalCardLove = info.love;

        // A null club name becomes empty rather than null.
        ClubName = info.club_name == null ? string.Empty : Util.GetStringTrimNull(info.club_name);
    }
}
