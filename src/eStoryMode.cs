/// <summary>
/// The type is named eSTORYMODE, with NORMAL at zero, CHALLENGE one and HELL two, and MAX, three,
/// counts them.
/// </summary>
public enum eSTORYMODE
{
	NORMAL = 0,
	CHALLENGE,
	HELL,
	MAX
}
