using System.Runtime.InteropServices;

/// <summary>
/// love_count BasicLove records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_LoveList
{
	public MsgBase msgBase;
	public int love_count;
}
