/*
 * Packed message of MsgBase, an isnewcard byte, then a BasicCard stored inline.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Evolution
{
	public MsgBase msgBase;
	public byte isnewcard;
	public BasicCard replaced_card;
}
