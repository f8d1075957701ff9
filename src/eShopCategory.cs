/// <summary>
/// Shop categories numbered in order from ST at 0 up to ITEM_INVENTORY at 6.
/// </summary>
public enum eShopCategory
{
	ST = 0,
	BP,
	CASH,
	MATCH,
	GOLD,
	INVENTORY,
	ITEM_INVENTORY,
}
