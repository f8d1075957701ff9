/// <summary>
/// Content kinds run from zero to four after NOTHING at minus one, and MAX, five, counts them.
/// </summary>
public enum eCONTENT
{
	NOTHING = -1,
	NORMAL = 0,
	SPECIAL = 1,
	COLOSSEUM = 2,
	PVP = 3,
	ALLSTAR = 4,
	MAX = 5
}
