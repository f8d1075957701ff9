/*
 * Header-only refresh request; its constructor sets the command id and marshalled size.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RefreshSpecialMatch
{
	public MsgBase msgBase;

	public CS_RefreshSpecialMatch()
	{
		msgBase.msg = MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH;
		msgBase.size = Marshal.SizeOf(typeof(CS_RefreshSpecialMatch));
	}
}
