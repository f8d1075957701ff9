/// <summary>
/// sort of the board list request: 0 by recommendation, 1 newest first, as MatchForumPanel sends them.
/// </summary>
public enum eBBS_SORT
{
	RECOMMEND = 0,
	NEW = 1
}
