/// <summary>
/// Team ranks rising from D at 0 to SSS at 8, with MAX as 9.
/// </summary>
public enum eTEAMRANK
{
	D = 0,
	C,
	B,
	A,
	AA,
	AAA,
	S,
	SS,
	SSS,

	MAX,
}
