/// <summary>
/// Match kinds start at one: TRA is one, MAT two and LOBBY three, so zero is unnamed.
/// </summary>
public enum eMatchType
{
	TRA = 1,
	MAT,
	LOBBY
}
