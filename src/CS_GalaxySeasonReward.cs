/*
 * Reward request with no body; on construction the header gets its command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxySeasonReward
{
	public MsgBase msgBase;

	public CS_GalaxySeasonReward()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_SEASON_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxySeasonReward));
	}
}
