/*
 * Packed message layout of the MsgBase header followed by one long GP.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGP
{
	public MsgBase msgBase;
	public long GP;
}
