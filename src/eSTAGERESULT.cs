/// <summary>
/// Unlike eRESULT_ELEMENT, WIN is one here, because NOTHING holds zero and LOSE ends at three.
/// </summary>
public enum eSTAGERESULT
{
	NOTHING = 0,
	WIN,
	DRAW,
	LOSE
}
