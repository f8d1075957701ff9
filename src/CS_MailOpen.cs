/*
 * Opens one mail by id; the size counts eight body bytes after the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailOpen
{
	public MsgBase msgBase;
	public long mail_sid;

	public CS_MailOpen()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_OPEN;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailOpen));
	}
}
