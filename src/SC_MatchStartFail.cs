/*
 * Packed message layout of the MsgBase header followed by a single reason byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MatchStartFail
{
	public MsgBase msgBase;
	public byte reason;
}
