/// <summary>
/// Days are powers of two, so values can be OR-combined; for example, MON | WED gives ten.
/// </summary>
public enum eDAY
{
	NONE = 0,
	SUN = 1,
	MON = 2,
	TUES = 4,
	WED = 8,
	THURS = 16,
	FRI = 32,
	SAT = 64
}
