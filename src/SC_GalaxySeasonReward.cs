/*
 * Packed layout of MsgBase, an error_code byte, then three ints, thirteen bytes after the header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxySeasonReward
{
	public MsgBase msgBase;
	public byte error_code;
	public int reward_card_id;
	public int reward_cnt;
	public int reward_chawonsuk;
}
