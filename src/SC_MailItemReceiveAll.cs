using System.Runtime.InteropServices;

/// <summary>
/// count BasicMailUpdate records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailItemReceiveAll
{
	public MsgBase msgBase;
	public byte result;
	public int count;
}
