using System.Runtime.InteropServices;

/// <summary>
/// relation 1 found, 2 already a friend, 3 already asked, 4 asking.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicFriendFindInfo
{
	public BasicRecommendFriendInfo friend_info;
	public byte relation;
}
