/// <summary>
/// Booster effect byte of an InvenCard; None is no booster.
/// </summary>
public enum eBoosterEffect
{
	None = 0
}
