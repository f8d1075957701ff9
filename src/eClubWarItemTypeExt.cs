/// <summary>
/// Which club item group an item type belongs to: the suit items (SUITUP and SUITLV1..5), the
/// master items (from ATTENDANCE = 101 on), the rest normal.
/// </summary>
public static class eClubWarItemTypeExt
{
	public static eClubWarItemCType ToCType(this eClubWarItemType type)
	{
		if (type == eClubWarItemType.SUITUP || (type >= eClubWarItemType.SUITLV1 && type <= eClubWarItemType.SUITLV5))
			return eClubWarItemCType.SUIT;
		if (type >= eClubWarItemType.ATTENDANCE)
			return eClubWarItemCType.MASTER;
		return eClubWarItemCType.NORMAL;
	}
}
