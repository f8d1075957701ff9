/// <summary>
/// Main pages are numbered zero to two with BATTLE first, and MAX, three, counts them.
/// </summary>
public enum eMAINPAGE
{
	BATTLE = 0,
	MAIN,
	MANAGE,
	MAX
}
