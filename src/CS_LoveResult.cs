/*
 * Sends a card tid, a love id and an answer byte, nine body bytes after the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_LoveResult
{
	public MsgBase msgBase;
	public int card_tid;
	public int love_id;
	public byte love_answer;

	public CS_LoveResult()
	{
		msgBase.msg = MSG_COMMAND.CS_LOVE_RESULT;
		msgBase.size = Marshal.SizeOf(typeof(CS_LoveResult));
	}
}
