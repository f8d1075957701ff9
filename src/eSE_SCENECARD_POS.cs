/// <summary>
/// Unlike eDETAILPOS, LEFT is zero, RIGHT one and CENTER two, and MAX, three, counts them.
/// </summary>
public enum eSE_SCENECARD_POS
{
	LEFT,
	RIGHT,
	CENTER,
	MAX
}
