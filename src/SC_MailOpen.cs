using System.Runtime.InteropServices;

/// <summary>
/// len_content bytes of body text follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailOpen
{
	public MsgBase msgBase;
	public long handle;
	public ushort len_content;
}
