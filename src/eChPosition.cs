/// <summary>
/// Position groups are numbered one to eight after NONE at zero, with no MAX entry.
/// </summary>
public enum eChPosition
{
	NONE = 0,
	FW = 1,
	MF = 2,
	DF = 3,
	GK = 4,
	SP = 5,
	TR = 6,
	CT = 7,
	PVP = 8
}
