/*
 * Packed message of the MsgBase header, then gold and stone as longs.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateMoney
{
	public MsgBase msgBase;
	public long gold;
	public long stone;
}
