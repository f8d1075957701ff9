using System.Runtime.InteropServices;

/// <summary>
/// result is a BuyEventScout2Ack.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuyEventScout2
{
	public MsgBase msgBase;
	public byte result;
}
