/*
 * Packed 16-byte scout entry: type, value, price and remaining count.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicEventScout2
{
	public int type;
	public int value;
	public int price;
	public int remain_count;
}
