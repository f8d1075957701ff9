using System.Runtime.InteropServices;

/// <summary>
/// type 0 adds or replaces, 1 extends, 2 removes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Buff
{
	public MsgBase msgBase;
	public byte type;
	public BasicBuff buff;
}
