/// <summary>
/// chain_command of CS/SC_CharacterChain. STAGE_START is 0, what the chain popup sends to start.
/// </summary>
public enum eCHAINCOMMAND
{
	STAGE_START = 0,
	STAGE_INFO,
	STAGE_COMPLETE,
	USE
}
