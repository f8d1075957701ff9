/// <summary>
/// The three fight point kinds are numbered one to three, with NOTHING at zero.
/// </summary>
public enum eFIGHTPOINT
{
	NOTHING = 0,
	EXCEED,
	DOMINATE,
	STRATEGY
}
