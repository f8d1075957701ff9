/*
 * Packed layout of MsgBase then six ints, 24 bytes, matching SC_RequestSTSP field for field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateSTSP
{
	public MsgBase msgBase;
	public int max_stamina;
	public int stamina;
	public int max_spirit;
	public int spirit;
	public int stamimna_remain_next_refill_time;
	public int spirit_remain_next_refill_time;
}
