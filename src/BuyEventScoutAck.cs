/// <summary>
/// SC_BuyEventScout.result.
/// </summary>
public enum BuyEventScoutAck
{
	SUCCESS,
	CRYSTAL_SHORTAGE,
	SEASON_END,
}
