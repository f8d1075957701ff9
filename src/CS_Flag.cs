/*
 * Header-only request; construction sets its command id and size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Flag
{
	public MsgBase msgBase;

	public CS_Flag()
	{
		msgBase.msg = MSG_COMMAND.CS_FLAG;
		msgBase.size = Marshal.SizeOf(typeof(CS_Flag));
	}
}
