/// <summary>
/// Scene effects are NONE at zero, SHAKE at one and FORCE at two, and MAX, three, counts them.
/// </summary>
public enum eSE_SCENEEFFECT
{
	NONE,
	SHAKE,
	FORCE,
	MAX
}
