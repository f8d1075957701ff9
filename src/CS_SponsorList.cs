/*
 * Header-only sponsor list request; the constructor fills the command id and marshalled size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorList
{
	public MsgBase msgBase;

	public CS_SponsorList()
	{
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_SponsorList));
	}
}
