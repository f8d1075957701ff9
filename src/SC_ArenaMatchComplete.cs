using System.Runtime.InteropServices;

/// <summary>
/// error_code 1 wrong result, 2 wrong match, 3 illegal or replayed; result 1 is a win.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ArenaMatchComplete
{
	public MsgBase msgBase;
	public int earn_exp;
	public int earn_gp;
	public int earn_gold;
	public int gold_plus;
	public int exp_plus;
	public byte error_code;
	public byte result;
}
