using System.Runtime.InteropServices;

/// <summary>
/// result is a TransferBuyAck; type 0 is a card, 1 a spirit stone.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferBuy
{
	public MsgBase msgBase;
	public byte result;
	public byte type;
	public int card_id;
	public long card_sid;
	public ushort clover;
	public byte isnewcard;
}
