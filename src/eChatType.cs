/// <summary>
/// Chat kinds are numbered zero to four, with SYSTEM first and PR last.
/// </summary>
public enum eChatType
{
	SYSTEM,
	NORMAL,
	CLUB,
	BROADCAST,
	PR
}
