/// <summary>
/// Roles are declared from six down to zero, so declaration order runs opposite to numeric order.
/// </summary>
public enum eChRole
{
	ST = 6,
	AS = 5,
	AT = 4,
	DF = 3,
	GK = 2,
	LD = 1,
	NONE = 0
}
