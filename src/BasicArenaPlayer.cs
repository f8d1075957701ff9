/*
 * Fixed-layout record of one arena opponent as it appears in a packet. With Pack = 1 and
 * sequential fields it takes exactly 127 bytes, and its text is held in fixed byte arrays.
 */
using System.Runtime.InteropServices;

/// <summary>
/// result 0 is not yet played.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicArenaPlayer
{
	public int target_sid;
	public int rank;
	public int ace_card;
	public byte special_enchant_lv;
	public byte basic_skin;
	public byte special_skin;
	public int ability;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] club_name;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] country;
	public int pvp_score;
	public byte result;
}
