/// <summary>
/// Login modes, numbered implicitly after the explicit zero, are NONE, then DUMMY at one and FORMAL
/// at two.
/// </summary>
public enum eLoginMode
{
	NONE = 0,
	DUMMY,
	FORMAL
}
