/// <summary>
/// The three rotation values take implicit numbers: C is zero, L is one and R is two.
/// </summary>
public enum eChRotation
{
	C,
	L,
	R
}
