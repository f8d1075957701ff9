/// <summary>
/// The seven option kinds are numbered zero to six, and MAX, seven, counts them.
/// </summary>
public enum eOPTION
{
	BGM,
	EFF,
	MENT,
	PUSH,
	VIBRATION,
	SPEECHBUBBLE,
	WEATHEREFFECT,
	MAX
}
