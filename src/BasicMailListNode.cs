/*
 * Packed 187-byte mailbox list entry keyed by handle, with subject, sender nickname and date held
 * in fixed byte arrays.
 */
using System.Runtime.InteropServices;

/// <summary>
/// date is "yyyy-MM-dd HH:mm:ss"; remain_second -1 never expires.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicMailListNode
{
	public long handle;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public byte[] subject;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;
	public byte u_ryo;
	public byte type;
	public int param1;
	public int param2;
	public int param3;
	public byte seal;
	/// <summary>
	/// Twenty bytes hold the 19-character date with one byte to spare.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] date;
	public int remain_second;
}
