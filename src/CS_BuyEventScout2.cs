/*
 * Purchase request with a slot and a season id; the size is the header plus eight bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_BuyEventScout2
{
	public MsgBase msgBase;
	public int slot;
	public int season_id;

	public CS_BuyEventScout2()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_EVENT_SCOUT2;
		msgBase.size = Marshal.SizeOf(typeof(CS_BuyEventScout2));
	}
}
