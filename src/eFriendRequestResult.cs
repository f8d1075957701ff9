/// <summary>
/// The result of a friend request.
/// </summary>
public enum eFriendRequestResult
{
	Success,
	Fail,
	OverLap,
	FriendFull,
	ReceiveFull,
	RequestFull,
	RequestOverLap,
}
