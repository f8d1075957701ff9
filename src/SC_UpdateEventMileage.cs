/*
 * Same packed fields as SC_UpdateBossMileage: an int, a one-byte isOpen, then two ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateEventMileage
{
	public MsgBase msgBase;
	public int remain_second;
	[MarshalAs(UnmanagedType.I1)]
	public bool isOpen;
	public int value;
	public int icon;
}
