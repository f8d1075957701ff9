/*
 * Body-less request whose header gets its command id and marshalled size on construction.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarReward
{
	public MsgBase msgBase;

	public CS_AllStarReward()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarReward));
	}
}
