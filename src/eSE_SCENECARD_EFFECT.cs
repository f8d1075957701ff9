/// <summary>
/// Card effect kinds are numbered one to six after NONE at zero, and MAX is seven.
/// </summary>
public enum eSE_SCENECARD_EFFECT
{
	NONE,
	HIT1,
	HIT2,
	CHAOS,
	SWEAT,
	HEART,
	NOTE,
	MAX
}
