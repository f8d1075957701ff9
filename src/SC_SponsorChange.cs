/*
 * Packed message of the MsgBase header, then one BasicSponsorMission stored inline.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorChange
{
	public MsgBase msgBase;
	public BasicSponsorMission using_sponsor;
}
