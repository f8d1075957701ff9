/*
 * Packed 9-byte update pairing a mail handle with its new seal byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicMailUpdate
{
	public long handle;
	public byte seal;
}
