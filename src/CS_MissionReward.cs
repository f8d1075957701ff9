using System.Runtime.InteropServices;

/// <summary>
/// Claims the reward of one mission slot (index 0..2) of a match; answered by SC_MissionReward or
/// SC_MissionRewardFail (ResponseMsgInfo). Laid out as its sponsor twin CS_SponsorMissionReward.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MissionReward
{
	public MsgBase msgBase;
	public int match_id;
	public int index;

	public CS_MissionReward()
	{
		msgBase.msg = MSG_COMMAND.CS_MISSION_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_MissionReward));
	}
}
