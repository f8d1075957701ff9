/// <summary>
/// There are two name kinds: NICKNAME is zero and CLUBNAME is one.
/// </summary>
public enum eNameCategory
{
	NICKNAME,
	CLUBNAME
}
