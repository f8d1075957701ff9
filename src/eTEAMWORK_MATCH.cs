/// <summary>
/// Match kinds numbered from PVE at 0; MAX equals 4, the count before it.
/// </summary>
public enum eTEAMWORK_MATCH
{
	PVE = 0,
	COLO,
	COLOEXT,
	PVP,
	MAX,
}
