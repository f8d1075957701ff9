/// <summary>
/// Character.Ch_Value grades; from PLATIUM up a card shows its rare effect layer (FullSizeCard
/// tests the same value, 5).
/// </summary>
public enum eChValue
{
	PLATIUM = 5
}
