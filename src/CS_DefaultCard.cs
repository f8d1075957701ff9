/*
 * Sends one index; the constructor fills the header's command id and packed size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_DefaultCard
{
	public MsgBase msgBase;
	public int index;

	public CS_DefaultCard()
	{
		msgBase.msg = MSG_COMMAND.CS_DEFAULT_CARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_DefaultCard));
	}
}
