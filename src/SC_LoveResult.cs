/*
 * Packed message of the MsgBase header, then error_code and earn_point, one byte each.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_LoveResult
{
	public MsgBase msgBase;
	public byte error_code;
	public byte earn_point;
}
