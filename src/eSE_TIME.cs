/// <summary>
/// START, LEAGUE_COMPLETE and WIN are zero to two, and MAX, three, counts them.
/// </summary>
public enum eSE_TIME
{
	START,
	LEAGUE_COMPLETE,
	WIN,
	MAX
}
