/*
 * Packed message of the MsgBase header, then type and value as two ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GC_Change_Value
{
	public MsgBase msgBase;
	public int type;
	public int value;
}
