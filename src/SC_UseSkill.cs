/*
 * Fields are packed in declared order with one-byte packing, so there is no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UseSkill
{
	public MsgBase msgBase;
	public long card_handle;
	public int remain_cooltime;
}
