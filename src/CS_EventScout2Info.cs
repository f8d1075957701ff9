/*
 * Body-less information request; the header receives its command id and size at construction.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_EventScout2Info
{
	public MsgBase msgBase;

	public CS_EventScout2Info()
	{
		msgBase.msg = MSG_COMMAND.CS_EVENT_SCOUT2_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_EventScout2Info));
	}
}
