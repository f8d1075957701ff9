using System.Runtime.InteropServices;

/// <summary>
/// The same body as SC_GalaxyMatchTarget; a manager with iId 0 is an empty slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ArenaTargetInfo
{
	public MsgBase msgBase;
	public byte target_ace_index;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
	public BasicCardEx[] target_team;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
	public BasicCard[] manager;
}
