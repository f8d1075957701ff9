/*
 * One-byte packing keeps the header and the fail_reason byte adjacent, in declared order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UseSkillFail
{
	public MsgBase msgBase;
	public byte fail_reason;
}
