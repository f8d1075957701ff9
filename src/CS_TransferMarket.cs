/*
 * Header-only market request; construction sets the command id and packed size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferMarket
{
	public MsgBase msgBase;

	public CS_TransferMarket()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_MARKET;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferMarket));
	}
}
