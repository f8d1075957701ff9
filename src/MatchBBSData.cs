/*
 * Wraps one forum post for match boards, filling the shared BBSData fields from a server Match_BBS
 * record.
 */
using UnityEngine;

public class MatchBBSData : BBSData
{
    public MatchBBSData() : base() { }
    public MatchBBSData(Match_BBS info, eBBSDataType type)
        : base()
    {
        DataType = type;

        // MORE and NOMORE rows are list placeholders, so nothing is copied from the record for
        // them.
        if ((type != eBBSDataType.MORE) && (type != eBBSDataType.NOMORE))
        {
            FromServerData(info);
        }
    }

    public bool IsDeck { get; set; }

    public Card_Preview_Info[] DeckInfo { get; set; }

    public void FromServerData(Match_BBS info)
    {
        BBS_sid = info.bbs_sid;
        Nickname = Util.GetStringTrimNull(info.nickname);
        AccountSID = info.account_sid;
        Rank = info.home_lv;

        AceCardID = info.ace_player_id;
        BasicSkin = info.basic_skin_equip;
        SpecialSkin = info.special_skin_equip;

        Message = Util.GetStringTrimNull(info.message);
        RegistDate = Util.GetStringTrimNull(info.regist_date);
        ReccomendCnt = info.recomm;
        NonReccomendCnt = info.nonrecomm;
        // Hidden and deck flags arrive as numbers; any nonzero value counts as true.
        Blinded = info.hidden != 0;
        IsDeck = info.is_deck != 0;
    }
}
