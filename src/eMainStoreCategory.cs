/// <summary>
/// The six store categories are numbered zero to five with PACKAGE first, and there is no MAX
/// member.
/// </summary>
public enum eMainStoreCategory
{
	PACKAGE,
	CRYSTAL,
	GOLD,
	FUNCTION,
	MATCH,
	DIMENSION
}
