/*
 * Shop request with no body; the header is filled on construction.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopLP
{
	public MsgBase msgBase;

	public CS_ShopLP()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_LP;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopLP));
	}
}
