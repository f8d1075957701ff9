using System.Runtime.InteropServices;

/// <summary>
/// On result 0 one BasicFriendFindInfo follows.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendFind
{
	public MsgBase msgBase;
	public byte result;
}
