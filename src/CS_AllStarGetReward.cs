/*
 * Request with no body; its constructor stamps the command id and the packed size into the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarGetReward
{
	public MsgBase msgBase;

	public CS_AllStarGetReward()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_GET_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarGetReward));
	}
}
