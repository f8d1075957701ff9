/*
 * Deletes one mail by id; the size is the header plus eight bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailDelete
{
	public MsgBase msgBase;
	public long mail_sid;

	public CS_MailDelete()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_DELETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailDelete));
	}
}
