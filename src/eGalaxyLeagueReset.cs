/// <summary>
/// SC_GalaxyLeagueReset.error_code; 0 is success.
/// </summary>
public enum eGalaxyLeagueReset
{
	REAL_COIN_NOT_ENOUGH = 1,
	RESET_FAIL,
	RESET_WRONG_SITUATION,
}
