/*
 * Searches by nickname in a 40-byte field, which is allocated at that length so the packed layout
 * matches.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendFind
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;

	public CS_FriendFind()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_FIND;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendFind));
		nickname = new byte[40];
	}
}
