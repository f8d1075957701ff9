/*
 * Header-only request to delete all mail; construction sets the command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailDeleteAll
{
	public MsgBase msgBase;

	public CS_MailDeleteAll()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_DELETE_ALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailDeleteAll));
	}
}
