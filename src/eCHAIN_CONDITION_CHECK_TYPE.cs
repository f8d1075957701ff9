/// <summary>
/// Bits of a chain effect's Effect_Condition: where the chain partner must be.
/// </summary>
public enum eCHAIN_CONDITION_CHECK_TYPE
{
	OWN = 1,
	RIVAL = 2
}
