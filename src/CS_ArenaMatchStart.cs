/*
 * Request naming one arena target; the size counts the header plus four bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaMatchStart
{
	public MsgBase msgBase;
	public int target_sid;

	public CS_ArenaMatchStart()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaMatchStart));
	}
}
