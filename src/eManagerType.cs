/// <summary>
/// MAIN is zero and SUB is one, so a default-initialized value reads as MAIN.
/// </summary>
public enum eManagerType
{
	MAIN,
	SUB
}
