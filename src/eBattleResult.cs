/// <summary>
/// Match result as sent in a complete message's result byte: BattleState_StageEnd sends 1 for a
/// win and 2 otherwise.
/// </summary>
public enum eBattleResult
{
	LOSE = 2,
}
