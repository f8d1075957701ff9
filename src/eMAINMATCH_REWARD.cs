/// <summary>
/// Reward kinds are numbered zero to four with CARD first, and MAX, five, counts them.
/// </summary>
public enum eMAINMATCH_REWARD
{
	CARD,
	ITEM,
	GP,
	BOSS,
	EVENTMILEAGE,
	MAX
}
