/*
 * Packed layout of MsgBase, then an int and a byte, five bytes with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ArenaDummyLoad
{
	public MsgBase msgBase;
	public int client_checksum;
	public byte error_code;
}
