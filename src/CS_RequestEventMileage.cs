/*
 * Header-only mileage request; the constructor fills the command id and packed size into the
 * header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RequestEventMileage
{
	public MsgBase msgBase;

	public CS_RequestEventMileage()
	{
		msgBase.msg = MSG_COMMAND.CS_REQUEST_EVENT_MILEAGE;
		msgBase.size = Marshal.SizeOf(typeof(CS_RequestEventMileage));
	}
}
