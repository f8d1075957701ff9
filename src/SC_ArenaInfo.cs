using System.Runtime.InteropServices;

/// <summary>
/// target_count BasicArenaPlayer records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ArenaInfo
{
	public MsgBase msgBase;
	public int con_win;
	public int remain_buff_time;
	public int target_count;
}
