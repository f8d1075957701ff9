/*
 * Sends a two-byte count; the size is the header plus two bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopExtendInven
{
	public MsgBase msgBase;
	public ushort count;

	public CS_ShopExtendInven()
	{
		msgBase.msg = MSG_COMMAND.CS_EXTEND_INVEN;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopExtendInven));
	}
}
