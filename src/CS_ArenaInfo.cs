/*
 * Body-less arena request; construction fills the header's command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaInfo
{
	public MsgBase msgBase;

	public CS_ArenaInfo()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaInfo));
	}
}
