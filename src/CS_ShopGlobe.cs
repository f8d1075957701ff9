/*
 * Header-only shop request; construction sets the command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopGlobe
{
	public MsgBase msgBase;

	public CS_ShopGlobe()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_GLOBE;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopGlobe));
	}
}
