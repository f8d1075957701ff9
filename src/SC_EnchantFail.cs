/*
 * Packed message layout of the MsgBase header followed by one byte field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EnchantFail
{
	public MsgBase msgBase;
	public byte what_the_fuck;
}
