/// <summary>
/// SC_DefaultCard.result.
/// </summary>
public enum DefaultCardAck
{
	SUCCESS,
	UNKNOWN_CARD_ERROR,
}
