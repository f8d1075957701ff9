using System.Runtime.InteropServices;

/// <summary>
/// v holds the reward: type, id or amount, level.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailItemReceive
{
	public MsgBase msgBase;
	public byte result;
	public BasicMailUpdate info;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public int[] v;
}
