/*
 * Same as SC_ShopGlobe, the MsgBase header followed by a single result byte.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopLP
{
	public MsgBase msgBase;
	public byte result;
}
