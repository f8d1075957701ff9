/// <summary>
/// The three item categories are numbered zero to two, and MAX, three, counts them.
/// </summary>
public enum eClubWarItemCType
{
	NORMAL,
	SUIT,
	MASTER,
	MAX
}
