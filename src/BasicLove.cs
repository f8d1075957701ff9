/*
 * Packed 8-byte pair of a card tid and its love value.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicLove
{
	public int card_tid;
	public int love;
}
