/*
 * Lays out the header, then the new_level int, packed without padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UserLevelUp
{
	public MsgBase msgBase;
	public int new_level;
}
