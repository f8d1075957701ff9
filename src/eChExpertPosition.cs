/// <summary>
/// Detailed positions are numbered one to seventeen after NONE at zero, and there is no MAX entry.
/// </summary>
public enum eChExpertPosition
{
	NONE = 0,
	LWF = 1,
	ST = 2,
	SS = 3,
	RWF = 4,
	LWM = 5,
	CAM = 6,
	RWM = 7,
	LM = 8,
	CM = 9,
	RM = 10,
	CDM = 11,
	LWB = 12,
	RWB = 13,
	LB = 14,
	CB = 15,
	RB = 16,
	GK = 17
}
