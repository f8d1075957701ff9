/*
 * Packed message layout of the MsgBase header followed by a single int count.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailCount
{
	public MsgBase msgBase;
	public int count;
}
