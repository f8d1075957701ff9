using System.Runtime.InteropServices;

/// <summary>
/// buff_count BasicBuff records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuffList
{
	public MsgBase msgBase;
	public int buff_count;
}
