using System.Runtime.InteropServices;

/// <summary>
/// result is a TransferReloadAck.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferReload
{
	public MsgBase msgBase;
	public byte result;
}
