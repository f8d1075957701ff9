/*
 * Same field layout as SC_ShopExtendInven: byte result, int limit, long remain_cost.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopExtendItemInven
{
	public MsgBase msgBase;
	public byte result;
	public int limit;
	public long remain_cost;
}
