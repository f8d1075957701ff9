using System.Runtime.InteropServices;

/// <summary>
/// slot is the number of unlocked slots, hold_slot is 1-based (0: none), transfer_id 0 is an empty
/// slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferUpdate
{
	public MsgBase msgBase;
	public int season;
	public int remain_second;
	public int manager_remain_second;
	public byte slot;
	public byte hold_slot;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public int[] transfer_id;
	public int reload_free;
	public int reload_remain_next_refill_time;
}
