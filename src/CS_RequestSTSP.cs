/*
 * Header-only request; construction assigns the command id and the marshalled message size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RequestSTSP
{
	public MsgBase msgBase;

	public CS_RequestSTSP()
	{
		msgBase.msg = MSG_COMMAND.CS_REQUEST_STSP;
		msgBase.size = Marshal.SizeOf(typeof(CS_RequestSTSP));
	}
}
