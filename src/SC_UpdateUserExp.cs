/*
 * Packed layout of four ints after MsgBase, with exp before level, unlike SC_UpdateCardExp.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateUserExp
{
	public MsgBase msgBase;
	public int current_exp;
	public int current_level;
	public int max_exp;
	public int earned_exp;
}
