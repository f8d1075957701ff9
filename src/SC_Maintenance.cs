using System.Runtime.InteropServices;

/// <summary>
/// Seconds until the maintenance starts.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Maintenance
{
	public MsgBase msgBase;
	public uint remain_start_time;
}
