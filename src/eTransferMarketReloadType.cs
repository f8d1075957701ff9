/// <summary>
/// usetype of CS_TransferReload.
/// </summary>
public enum eTransferMarketReloadType
{
	RELOAD_TYPE_FREE = 0,
	RELOAD_TYPE_USE_CASH = 1
}
