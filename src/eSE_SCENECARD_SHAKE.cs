/// <summary>
/// Shake levels are numbered one to three after NONE at zero, and MAX is four.
/// </summary>
public enum eSE_SCENECARD_SHAKE
{
	NONE,
	SHAKE1,
	SHAKE2,
	SHAKE3,
	MAX
}
