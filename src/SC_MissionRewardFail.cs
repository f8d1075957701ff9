/*
 * Same shape as SC_EvolutionFail, the MsgBase header followed by one fail_reason byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MissionRewardFail
{
	public MsgBase msgBase;
	public byte fail_reason;
}
