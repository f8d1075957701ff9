using System.Runtime.InteropServices;

/// <summary>
/// Material handles are packed from index 0; unused slots stay 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Enchant
{
	public MsgBase msgBase;
	public long enchant_card;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public long[] resource_card;

	public CS_Enchant()
	{
		msgBase.msg = MSG_COMMAND.CS_ENCHANT;
		msgBase.size = Marshal.SizeOf(typeof(CS_Enchant));
		resource_card = new long[10];
	}
}
