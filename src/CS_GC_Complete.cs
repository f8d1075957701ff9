/*
 * Header-only message; the constructor writes the command id and marshalled size into it.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GC_Complete
{
	public MsgBase msgBase;

	public CS_GC_Complete()
	{
		msgBase.msg = MSG_COMMAND.CS_GC_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_GC_Complete));
	}
}
