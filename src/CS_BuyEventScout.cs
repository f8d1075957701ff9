/*
 * Purchase request with a slot and a sponsor id; the size adds eight body bytes to the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_BuyEventScout
{
	public MsgBase msgBase;
	public int slot;
	public int sponsor_id;

	public CS_BuyEventScout()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_EVENT_SCOUT;
		msgBase.size = Marshal.SizeOf(typeof(CS_BuyEventScout));
	}
}
