/*
 * Request with nothing past the header, whose command id and size are set here.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RequestBossMileage
{
	public MsgBase msgBase;

	public CS_RequestBossMileage()
	{
		msgBase.msg = MSG_COMMAND.CS_REQUEST_BOSSMILEAGE;
		msgBase.size = Marshal.SizeOf(typeof(CS_RequestBossMileage));
	}
}
