/*
 * Packed message layout of the MsgBase header followed by two int ids.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_LoveEvent
{
	public MsgBase msgBase;
	public int love_card_tid;
	public int love_id;
}
