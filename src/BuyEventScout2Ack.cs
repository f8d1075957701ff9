/// <summary>
/// SC_BuyEventScout2.result.
/// </summary>
public enum BuyEventScout2Ack
{
	SUCCESS,
	CASH_SHORTAGE,
	SEASON_END,
}
