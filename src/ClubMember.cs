/*
 * Holds one club member's display data and is shared by the member popup and the list rows. It is
 * built either from a roster entry or from a join-request entry. The roster constructor also fills
 * points, introduction and last-login text. The join-request constructor leaves those at their
 * defaults and sets IsJoin true. Neither constructor sets Ranking, ListType, the grade fields or
 * IsLast, so whoever builds the list must assign them.
 */
using UnityEngine;

public class ClubMember
{
    public ClubMember(BasicClub club, BasicClubMember member)
    {
        Club = club;
        IsJoin = false;
        AccoutSid = member.account_sid;
        Nickname = Util.GetStringTrimNull(member.nickname);
        Level = member.home_lv;
        // An ace id of 0 falls back to 100001, so the thumbnail card is never built with id 0.
        AceCharId = member.ace_player_id == 0 ? 100001 : member.ace_player_id;
        BasicSkin = member.basic_skin_equip;
        SpecialSkin = member.special_skin_equip;
        Country = Util.GetStringTrimNull(member.country);
        PointDay = member.point_day;
        PointTotal = member.point_total;
        Introduce = Util.GetStringTrimNull(member.introduce);
        LoginDate = Util.GetStringTrimNull(member.last_login_date);
    }

    public ClubMember(BasicClub club, ClubJoinList member)
    {
        Club = club;
        IsJoin = true;
        AccoutSid = member.account_sid;
        Nickname = Util.GetStringTrimNull(member.nickname);
        Level = member.home_lv;
        AceCharId = member.ace_player_id == 0 ? 100001 : member.ace_player_id;
        BasicSkin = member.basic_skin_equip;
        SpecialSkin = member.special_skin_equip;
        Country = Util.GetStringTrimNull(member.country);
    }

    public bool IsJoin { get; set; }
    public bool IsLast { get; set; }

    public BasicClub Club { get; set; }

    public int AccoutSid { get; set; }
    public string Nickname { get; set; }
    public int Level { get; set; }
    public int AceCharId { get; set; }
    public byte BasicSkin { get; set; }
    public byte SpecialSkin { get; set; }
    public string Country { get; set; }
    
    public int PointDay { get; set; }
    public int PointTotal { get; set; }

    public string Introduce { get; set; }
    public string LoginDate { get; set; }

    public int Ranking { get; set; }
    public eBBSListType ListType { get; set; }
    public eClubMemberGrade MemberGrade { get; set; }
    public eClubMemberHigrade MemberHigrade { get; set; }
}
