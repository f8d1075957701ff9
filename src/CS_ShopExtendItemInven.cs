/*
 * Item inventory request carrying a two-byte count after the header, and the size includes it.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopExtendItemInven
{
	public MsgBase msgBase;
	public ushort count;

	public CS_ShopExtendItemInven()
	{
		msgBase.msg = MSG_COMMAND.CS_EXTEND_ITEM_INVEN;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopExtendItemInven));
	}
}
