/*
 * Request carrying one room id; the size in the header is the packed header plus eight bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarJoinCancel
{
	public MsgBase msgBase;
	public long room_sid;

	public CS_AllStarJoinCancel()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_JOIN_CANCEL;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarJoinCancel));
	}
}
