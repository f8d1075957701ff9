using System.Runtime.InteropServices;

/// <summary>
/// client_checksum 0 ends a failed arena result, 1 goes on with the resend.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ArenaDummyLoad
{
	public MsgBase msgBase;
	public int client_checksum;

	public CS_ArenaDummyLoad()
	{
		msgBase.msg = MSG_COMMAND.CS_ARENA_DUMMY_LOAD;
		msgBase.size = Marshal.SizeOf(typeof(CS_ArenaDummyLoad));
	}
}
