/// <summary>
/// Restriction kinds are numbered one to six after NOTHING at zero, and MAX is seven.
/// </summary>
public enum eRESTRICTMATCH
{
	NOTHING = 0,
	VALUE_OVER,
	VALUE_UNDER,
	CAPACITY_OVER,
	CAPACITY_UNDER,
	RANK_OVER,
	RANK_UNDER,
	MAX
}
