/*
 * Starts a match with a match id, a friend sid and a team id, nine body bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MatchStart
{
	public MsgBase msgBase;
	public int match_id;
	public int friend_sid;
	public byte team_id;

	public CS_MatchStart()
	{
		msgBase.msg = MSG_COMMAND.CS_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_MatchStart));
	}
}
