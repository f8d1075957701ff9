/// <summary>
/// Match states are numbered one to three after NOTHING at zero, and MAX is four.
/// </summary>
public enum eNORMALMATCH
{
	NOTHING = 0,
	PROGRESS,
	COMPLETE,
	DISABLE,
	MAX
}
