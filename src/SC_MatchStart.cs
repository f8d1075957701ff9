/*
 * Packed message of five fixed arrays of five entries each, where a shared index i reads as one
 * reward entry, followed by an int. That gives 5+20+5+5+5+4 = 44 bytes after MsgBase.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MatchStart
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] reward_type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] reward_card_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] reward_plus;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] isnewcard;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] reward_gettype;
	public int reward_card_lv;
}
