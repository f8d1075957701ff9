/*
 * Packed message of the MsgBase header, then a BasicSpecialMatch stored inline.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SpecialMatch
{
	public MsgBase msgBase;
	public BasicSpecialMatch updated_match;
}
