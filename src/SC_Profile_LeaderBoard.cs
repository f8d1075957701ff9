/*
 * Packed layout of the MsgBase header, then five longs inline, forty bytes with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Profile_LeaderBoard
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public long[] value;
}
