/// <summary>
/// Server scopes are numbered zero to three: NONE, KOREA, GLOBAL, then ALL.
/// </summary>
public enum eSCHEDULE_SERVER
{
	NONE,
	KOREA,
	GLOBAL,
	ALL
}
