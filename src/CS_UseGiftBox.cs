/*
 * Header-only gift box request; construction fills the command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UseGiftBox
{
	public MsgBase msgBase;

	public CS_UseGiftBox()
	{
		msgBase.msg = MSG_COMMAND.CS_USE_GIFTBOX;
		msgBase.size = Marshal.SizeOf(typeof(CS_UseGiftBox));
	}
}
