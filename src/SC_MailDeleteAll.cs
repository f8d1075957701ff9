using System.Runtime.InteropServices;

/// <summary>
/// count BasicMailUpdate records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailDeleteAll
{
	public MsgBase msgBase;
	public int count;
}
