/*
 * Packed message of MsgBase, a result byte, then a BasicMailUpdate stored inline.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailDelete
{
	public MsgBase msgBase;
	public byte result;
	public BasicMailUpdate info;
}
