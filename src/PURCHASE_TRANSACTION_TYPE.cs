/// <summary>
/// The type byte of CS_PurchaseTransaction(_Lebi) / SC_PurchaseTransaction; callers use it as a byte.
/// </summary>
public static class PURCHASE_TRANSACTION_TYPE
{
	public const byte TRANSACTION_BUY = 0;
	public const byte TRANSACTION_CANCEL = 1;
}
