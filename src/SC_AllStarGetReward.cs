/*
 * Packed message layout carrying only the MsgBase header, with no payload fields.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarGetReward
{
	public MsgBase msgBase;
}
