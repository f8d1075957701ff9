/// <summary>
/// Team index of the formation view: the PvP views start on the PvP team (formation 5,
/// PVPManager.c_nPVPTeamIndex); the saved teams count from 1.
/// </summary>
public enum ePVPTEAM
{
	CURRENT_TEAM = 5,
	TEAM_1 = 1,
	TEAM_5 = 5
}
