/*
 * Packed 12-byte event scout entry: card, price and remaining count.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicEventScout
{
	public int card_id;
	public int price;
	public int remain_count;
}
