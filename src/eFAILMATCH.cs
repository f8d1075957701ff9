/// <summary>
/// Match kinds are numbered one to six after NOTHING at zero, and MAX is seven.
/// </summary>
public enum eFAILMATCH
{
	NOTHING = 0,
	MATCH,
	COLOSSEUM,
	PVPLEAGUE,
	PVPARENA,
	COLOSSEUMEXT,
	PVPCLUB,
	MAX
}
