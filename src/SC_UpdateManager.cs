using System.Runtime.InteropServices;

/// <summary>
/// Same layout as CS_UpdateManager.manager_card.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateManager
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
	public Manager[] updated_manager;
}
