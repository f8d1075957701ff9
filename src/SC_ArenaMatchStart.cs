/*
 * Packed message layout of the MsgBase header followed by a single error_code byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ArenaMatchStart
{
	public MsgBase msgBase;
	public byte error_code;
}
