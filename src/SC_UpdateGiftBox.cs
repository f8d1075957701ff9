using System.Runtime.InteropServices;

/// <summary>
/// The history ends at the first type 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGiftBox
{
	public MsgBase msgBase;
	public int remain_count;
	public int remain_second;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public byte[] type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public int[] value;
}
