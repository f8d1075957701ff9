using System.Runtime.InteropServices;

/// <summary>
/// result is a DefaultCardAck.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_DefaultCard
{
	public MsgBase msgBase;
	public byte result;
	public int index;
}
