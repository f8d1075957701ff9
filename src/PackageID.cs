/// <summary>
/// Package ids of SC_PackageList (NetworkManager.FriendsMarketAndPurchases and
/// NetworkManager.ArenaServerTimeAndSkins keep them in variables named after the id).
/// </summary>
public enum PackageID
{
	PACKAGE_SUPERB = 10,
	PACKAGE_LEGEND = 11,
	PACKAGE_30DAYS_PACKAGE = 13,
	PACKAGE_POWERUP = 15
}
