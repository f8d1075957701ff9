/*
 * Claims one mail's item with a select value; the body is twelve bytes after the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailItemReceive
{
	public MsgBase msgBase;
	public long mail_sid;
	public int select;

	public CS_MailItemReceive()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_ITEM_RECEIVE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailItemReceive));
	}
}
