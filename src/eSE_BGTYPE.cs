/// <summary>
/// Background kinds are numbered one to four after NONE at zero, and MAX is five.
/// </summary>
public enum eSE_BGTYPE
{
	NONE,
	DARK,
	LIGHT,
	BLACK,
	WHITE,
	MAX
}
