/*
 * Packed layout of MsgBase, a long handle, then level before exp, both ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateCardExp
{
	public MsgBase msgBase;
	public long card_handle;
	public int current_level;
	public int current_exp;
}
