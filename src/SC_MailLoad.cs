using System.Runtime.InteropServices;

/// <summary>
/// count BasicMailListNode records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailLoad
{
	public MsgBase msgBase;
	public int count;
}
