/// <summary>
/// Category values character, item and skin_package, numbered 0, 1 and 2 by default.
/// </summary>
public enum eSlCategoryType
{
	character,
	item,
	skin_package,
}
