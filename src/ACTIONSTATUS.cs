/// <summary>
/// What a card is doing in the current turn (Card.ActionStatus); NONE between actions.
/// </summary>
public enum ACTIONSTATUS
{
	NONE = 0,
	ATTACK,
	STEAL,
	PASS,
	LONGPASS,
	SHOOT,
	SKILL,
	SKILL_SHOOT,
	WAIT,
	BLOCK,
}
