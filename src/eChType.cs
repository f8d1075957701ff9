/// <summary>
/// The eight type values are numbered one to eight, with no zero or MAX member.
/// </summary>
public enum eChType
{
	PHY = 1,
	BAL = 2,
	INT = 3,
	SPD = 4,
	ABI = 5,
	ATK = 6,
	SUP = 7,
	GK = 8
}
