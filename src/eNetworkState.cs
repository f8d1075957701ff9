/// <summary>
/// Network quality goes up with the value: BAD is zero, UNSTABLE one and GOOD two.
/// </summary>
public enum eNetworkState
{
	BAD = 0,
	UNSTABLE,
	GOOD
}
