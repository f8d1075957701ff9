/// <summary>
/// BasicMatch.MatchStatus. NONE is 0, what a match not yet sent reads as.
/// </summary>
public enum eMATCHSTATUS
{
	NONE = 0,
	POSSIBLE,
	IMPOSSIBLE,
	CLEAR,
	LOSE,
	MatchDetailStrategy,
	MatchAllOutAttack
}
