/// <summary>
/// Steps are numbered zero to four, from STEP16 down to STE1, and MAX, five, counts them.
/// </summary>
public enum ePVPLEAGUESTEP
{
	STEP16,
	STEP8,
	STEP4,
	STEP2,
	STE1,
	MAX
}
