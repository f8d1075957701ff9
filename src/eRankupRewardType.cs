/// <summary>
/// Values run from zero to five, then skip to TICKET at eight and BUFF at nine, so MAX is ten.
/// </summary>
public enum eRankupRewardType
{
	NONE,
	STONE,
	GOLD,
	GP,
	CARDBOX,
	ITEMBOX,
	TICKET = 8,
	BUFF,
	MAX
}
