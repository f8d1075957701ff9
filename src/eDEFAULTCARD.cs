/// <summary>
/// Default card choices are numbered zero to two, and MAX, three, counts them.
/// </summary>
public enum eDEFAULTCARD
{
	NOTHING,
	MAN,
	WOMAN,
	MAX
}
