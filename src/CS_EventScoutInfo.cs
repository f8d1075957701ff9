/*
 * Request with no fields beyond the header, which the constructor fills in.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_EventScoutInfo
{
	public MsgBase msgBase;

	public CS_EventScoutInfo()
	{
		msgBase.msg = MSG_COMMAND.CS_EVENT_SCOUT_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_EventScoutInfo));
	}
}
