/// <summary>
/// Reward kinds run from zero to eighteen after NONE at minus one, and MAX is nineteen.
/// </summary>
public enum eMissionRewardType
{
	NONE = -1,
	GOLD,
	BP,
	CRY,
	CARD,
	EXP,
	GP,
	FP,
	TICKET,
	ITEM,
	CARDBOX,
	ITEMBOX,
	ST,
	PVPGLOBE,
	BUFF,
	EVENTBOX,
	VSTONE,
	SKIN,
	CARDSEL,
	ITEMSEL,
	MAX
}
