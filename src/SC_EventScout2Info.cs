/*
 * Packed message where isOpen marshals as one byte, followed by four ints and ten BasicEventScout2
 * entries held inline.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EventScout2Info
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.I1)]
	public bool isOpen;
	public int seasonId;
	public int icon;
	public int total_second;
	public int remain_second;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public BasicEventScout2[] list;
}
