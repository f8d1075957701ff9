/*
 * Carries ten card handles, 80 body bytes, allocated at the declared length so they match the
 * fixed layout.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SellCard
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public long[] sell_card_handle;

	public CS_SellCard()
	{
		msgBase.msg = MSG_COMMAND.CS_SELL_CARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_SellCard));
		sell_card_handle = new long[10];
	}
}
