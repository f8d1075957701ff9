using System.Runtime.InteropServices;

/// <summary>
/// content holds len bytes of text (200 characters of up to 3 bytes).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailWrite
{
	public MsgBase msgBase;
	public int friend_sid;
	public ushort len;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 600)]
	public byte[] content;

	public CS_MailWrite()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_WRITE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailWrite));
		content = new byte[600];
	}
}
