/// <summary>
/// HIGRADE0 to HIGRADE5 equal zero to five, and NONE follows them at six.
/// </summary>
public enum eClubMemberHigrade
{
	HIGRADE0,
	HIGRADE1,
	HIGRADE2,
	HIGRADE3,
	HIGRADE4,
	HIGRADE5,
	NONE
}
