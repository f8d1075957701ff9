using System.Runtime.InteropServices;

/// <summary>
/// match_id 0 marks a dummy reply and -1 an illegal result. card_exp holds one value per team slot
/// (11, as Team.iCardHandle); the reward arrays hold five entries, as BattleInfo's.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MatchComplete
{
	public MsgBase msgBase;
	public int match_id;
	public byte point;
	public byte lose_point;
	public int now_friend_count;
	public int league_result_my;
	public int league_result_t1;
	public int league_result_t2;
	public int league_result_t3;
	public uint get_exp;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
	public int[] card_exp;
	public uint get_gold;
	public uint get_boss_mileage;
	public uint get_event_mileage;
	public int gold_plus;
	public int exp_plus;
	public uint maxscore;
	public uint score;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] reward_type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] get_card_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] isnewcard;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] reward_gettype;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] get_card_clover;
	public int get_card_lv;
}
