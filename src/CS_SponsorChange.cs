/*
 * Sponsor request without a body; its header gets the command id and size when constructed.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorChange
{
	public MsgBase msgBase;

	public CS_SponsorChange()
	{
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_CHANGE;
		msgBase.size = Marshal.SizeOf(typeof(CS_SponsorChange));
	}
}
