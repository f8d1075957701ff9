/// <summary>
/// WIN, DRAW and LOSE are zero to two, and MAX, three, counts them.
/// </summary>
public enum eRESULT_ELEMENT
{
	WIN,
	DRAW,
	LOSE,
	MAX
}
