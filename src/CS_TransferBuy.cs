/*
 * Buys by index; the size is the header plus four bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferBuy
{
	public MsgBase msgBase;
	public int index;

	public CS_TransferBuy()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_BUY;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferBuy));
	}
}
