/*
 * Packed layout of MsgBase, two inline BasicSponsorMission values (daily, then season), then two
 * ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorList
{
	public MsgBase msgBase;
	public BasicSponsorMission daily;
	public BasicSponsorMission season;
	public int season_remain_second;
	public int season_total_second;
}
