/// <summary>
/// Effect kinds are numbered zero to four with NONE first, and there is no MAX member.
/// </summary>
public enum eCnEffect
{
	NONE = 0,
	AFF = 1,
	FRI = 2,
	RIV = 3,
	FOE = 4
}
