/// <summary>
/// SC_Transfer_Hold.result.
/// </summary>
public enum TransferHoldAck
{
	SUCCESS,
	CRYSTAL_SHORTAGE,
	ALLSTAR_SEASON_END,
}
