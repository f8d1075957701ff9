/*
 * Packed message layout of the MsgBase header followed by one int item_id.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SkillUse_ItemGacha
{
	public MsgBase msgBase;
	public int item_id;
}
