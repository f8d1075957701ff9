/*
 * Packed layout of MsgBase, an int match_id, a byte, then an int, nine bytes after the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MissionReward
{
	public MsgBase msgBase;
	public int match_id;
	public byte reward_type;
	public int reward_value;
}
