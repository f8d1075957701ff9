/// <summary>
/// SC_GalaxyInfoError.error_code.
/// </summary>
public enum eGalaxyInfoError
{
	SURPPORT_ERROR = 1,
	DECK_ERROR,
	TOURNAMENT_ERROR,
}
