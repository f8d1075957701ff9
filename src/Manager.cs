/*
 * Packed layout of a long handle followed by an int, twelve bytes with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Manager
{
	public long manager_card_handle;
	public int remain_cooltime;
}
