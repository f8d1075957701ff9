/*
 * Packed layout of MsgBase, result and type bytes, then an int value.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UseGiftBox
{
	public MsgBase msgBase;
	public byte result;
	public byte type;
	public int value;
}
