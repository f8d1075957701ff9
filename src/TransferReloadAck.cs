/// <summary>
/// SC_TransferReload.result.
/// </summary>
public enum TransferReloadAck
{
	SUCCESS,
	COST_NOT_ENOUGH,
}
