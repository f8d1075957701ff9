/// <summary>
/// Team index of the formation view: 0 is the current team, the saved teams count from 1.
/// </summary>
public enum ePVPTEAM
{
	CURRENT_TEAM = 0,
	TEAM_1 = 1,
	TEAM_5 = 5
}
