using System.Runtime.InteropServices;

/// <summary>
/// new_card above 0 is a new card, -1 a disassembled one, else the enchanted card's handle is
/// reloaded.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Enchant
{
	public MsgBase msgBase;
	public long enchanted_card;
	public int new_card;
	public byte isnewcard;
	public ushort iPOWplusCnt;
	public ushort iTECplusCnt;
	public ushort iPHYplusCnt;
	public ushort iSPDplusCnt;
}
