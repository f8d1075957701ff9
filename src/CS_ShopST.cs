/*
 * Header-only request whose command id and packed size are set here.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopST
{
	public MsgBase msgBase;

	public CS_ShopST()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_ST;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopST));
	}
}
