using System.Runtime.InteropServices;

/// <summary>
/// match_count BasicSpecialMatch records follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllSpecialMatch
{
	public MsgBase msgBase;
	public int match_count;
}
