/// <summary>
/// The result of a stone purchase.
/// </summary>
public enum ShopBuyStoneAck
{
	SUCCESS,
	SHORTAGE,
}
