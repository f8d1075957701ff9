/*
 * Reload request with one usetype int; the size counts four body bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferReload
{
	public MsgBase msgBase;
	public int usetype;

	public CS_TransferReload()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_RELOAD;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferReload));
	}
}
