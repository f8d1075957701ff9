/*
 * Asks about one arena target by id; the size covers the header plus four bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaTargetInfo
{
	public MsgBase msgBase;
	public int target_sid;

	public CS_ArenaTargetInfo()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_TARGET_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaTargetInfo));
	}
}
