/*
 * Request without a body; constructing it sets the header's command id and packed size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaRefresh
{
	public MsgBase msgBase;

	public CS_ArenaRefresh()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_REFRESH;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaRefresh));
	}
}
