/*
 * Packed message of the MsgBase header, then cost as a two-byte unsigned value.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateCost
{
	public MsgBase msgBase;
	public ushort cost;
}
