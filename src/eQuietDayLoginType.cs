/// <summary>
/// AssetInfo.QuietDailyLogin: NORMAL (0) is a plain login; any other value opens the quiet-day event.
/// </summary>
public enum eQuietDayLoginType
{
	NORMAL = 0
}
