/*
 * Sends one card handle and ten material handles, 88 body bytes; the array is allocated at the
 * declared ten to fit the fixed layout.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Evolution
{
	public MsgBase msgBase;
	public long original_card_handle;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public long[] material_card_handle;

	public CS_Evolution()
	{
		msgBase.msg = MSG_COMMAND.CS_EVOLUTION;
		msgBase.size = Marshal.SizeOf(typeof(CS_Evolution));
		material_card_handle = new long[10];
	}
}
