/// <summary>
/// Bit flags on Card.m_Status; each is set, cleared and tested on its own with |=, &amp;= ~ and &amp;.
/// </summary>
[System.Flags]
public enum CARDSTATUS
{
	NONE = 0,
	ACTION = 1 << 0,
	NEW_ACTION = 1 << 1,
	ACTIONORDER = 1 << 2,
	ACTIONEND = 1 << 3,
	TARGETEND = 1 << 4,
	VALIDTARGET = 1 << 5,
	LINEPUSH = 1 << 6,
	DIE = 1 << 7,
	RESPAWN = 1 << 8,
}
