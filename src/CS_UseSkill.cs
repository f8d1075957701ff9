/*
 * Sends one card handle; the size is the header plus eight bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UseSkill
{
	public MsgBase msgBase;
	public long card_handle;

	public CS_UseSkill()
	{
		msgBase.msg = MSG_COMMAND.CS_USE_SKILL;
		msgBase.size = Marshal.SizeOf(typeof(CS_UseSkill));
	}
}
