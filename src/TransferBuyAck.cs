/// <summary>
/// SC_TransferBuy.result.
/// </summary>
public enum TransferBuyAck
{
	SUCCESS,
	COST_SHORTAGE,
}
