using System.Runtime.InteropServices;

/// <summary>
/// result is a BuyEventScoutAck.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuyEventScout
{
	public MsgBase msgBase;
	public byte result;
	public int card_id;
	public ushort clover;
	public byte isnewcard;
}
