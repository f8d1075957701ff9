using System.Runtime.InteropServices;

/// <summary>
/// result is a MailResultAck.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailWrite
{
	public MsgBase msgBase;
	public byte result;
}
