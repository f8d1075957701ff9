/*
 * Header-only mail load request; construction stamps the command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailLoad
{
	public MsgBase msgBase;

	public CS_MailLoad()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_LOAD;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailLoad));
	}
}
