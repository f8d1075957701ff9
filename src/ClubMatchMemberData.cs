/*
 * Holds one club member offered for a club match, copied from a Club_Pvp_Member record with its
 * strings passed through Util.GetStringTrimNull.
 */
using UnityEngine;
using System;

public class ClubMatchMemberData
{
	//복사 
	public ClubMatchMemberData(Club_Pvp_Member member)
	{
		Account_sid = member.account_sid;
		Nickname = Util.GetStringTrimNull(member.nickname);
		Home_lv = member.home_lv;
		Ace_player_id = member.ace_player_id;
		Introduce = Util.GetStringTrimNull(member.introduce);
		Country = Util.GetStringTrimNull(member.country);
		Basic_skin_equip = member.basic_skin_equip;
		Special_skin_equip = member.special_skin_equip;
		Ability = member.ability;
		Win_rate = member.win_rate;
		// Cooldown end as a local clock time: remain_min 90 gives now plus 1 hour 30 minutes.
		RefreshAt = DateTime.Now + new TimeSpan(0, member.remain_min, 0);
	}

	public int Account_sid { get; set; }
	public string Nickname { get; set; }
	public short Home_lv { get; set; }
	public int Ace_player_id { get; set; }
	public string Introduce { get; set; }
	public string Country { get; set; }
	public byte Basic_skin_equip { get; set; }
	public byte Special_skin_equip { get; set; }
	public int Ability { get; set; }
	public int Win_rate { get; set; }
	public DateTime RefreshAt { get; set; }
	/// <summary>
	/// Not set by the constructor, so 0 until SetSelectIndex on a list item stores the pick order.
	/// </summary>
	public int SelectIndex { get; set; }
}
