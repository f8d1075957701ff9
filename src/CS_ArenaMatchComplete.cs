/*
 * Reports an arena match's outcome: 13 body bytes follow the header, and the size is taken from
 * the packed layout at construction.
 */
using System.Runtime.InteropServices;

/// <summary>
/// result 1 is a win, 2 a loss.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaMatchComplete
{
	public MsgBase msgBase;
	public int target_sid;
	public int match_score;
	public uint first_score;
	public byte result;

	public CS_ArenaMatchComplete()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaMatchComplete));
	}
}
