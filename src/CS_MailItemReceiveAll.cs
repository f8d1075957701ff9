/*
 * Header-only request covering every mail item; the constructor sets the command id and packed
 * size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailItemReceiveAll
{
	public MsgBase msgBase;

	public CS_MailItemReceiveAll()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailItemReceiveAll));
	}
}
