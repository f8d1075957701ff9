using System.Runtime.InteropServices;

/// <summary>
/// Main handles in the first half, sub handles in the second, as ManagementManager.ToServerData
/// lays them out.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UpdateManager
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
	public long[] manager_card;

	public CS_UpdateManager()
	{
		msgBase.msg = MSG_COMMAND.CS_UPDATE_MANAGER;
		msgBase.size = Marshal.SizeOf(typeof(CS_UpdateManager));
		manager_card = new long[6];
	}
}
