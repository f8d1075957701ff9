/// <summary>
/// SC_GalaxyMatchComplete.error_code; 0 is success.
/// </summary>
public enum eGalaxyMatchComplete
{
	REPEAT_MSG = 1,
}
