/// <summary>
/// USER, FRIEND and RIVAL are zero to two, and NONE comes last at three.
/// </summary>
public enum eINVENCARD_OWN
{
	USER = 0,
	FRIEND,
	RIVAL,
	NONE
}
