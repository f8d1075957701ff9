/// <summary>
/// Card color kinds are numbered one to four after NONE at zero, and MAX is five.
/// </summary>
public enum eSE_SCENECARD_COLOR
{
	NONE,
	BLACK,
	WHITE,
	ALPHA,
	DARK,
	MAX
}
