/// <summary>
/// Mission groups are numbered zero to three, and MAX, four, counts them.
/// </summary>
public enum eMission
{
	MISSION,
	CMISSION,
	SMISSION,
	SMISSION_SEASON,
	MAX
}
