/*
 * Packed 8-byte pair of a buff id and its remaining time.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicBuff
{
	public int buff_id;
	public int remain_time;
}
