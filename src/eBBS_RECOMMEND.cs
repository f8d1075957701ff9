/// <summary>
/// recommend_type of CS_BBS_Recommend: 0 recommends and 1 objects, as MatchForumPanel sends them.
/// </summary>
public enum eBBS_RECOMMEND
{
	POSITIVE = 0,
	NEGATIVE = 1
}
