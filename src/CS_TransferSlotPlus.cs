/*
 * Request with no body; the constructor stamps the command id and marshalled size into its header.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferSlotPlus
{
	public MsgBase msgBase;

	public CS_TransferSlotPlus()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_SLOT_PLUS;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferSlotPlus));
	}
}
