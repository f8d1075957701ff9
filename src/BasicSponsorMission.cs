using System.Runtime.InteropServices;

/// <summary>
/// status 1 is a reward to collect, 2 a collected one; 18 slots as SC_UpdateSponsorMission.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicSponsorMission
{
	public int sponsor_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public byte[] status;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public int[] val;
}
