/// <summary>
/// CashPriceManager.BeginnerPackageBuyState holds one bought bit per item; Buy is both bits set.
/// </summary>
public enum BeginnerBuyState
{
	Buy = 3
}
