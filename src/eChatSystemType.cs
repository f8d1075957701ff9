/// <summary>
/// System chat event kinds are numbered implicitly from zero, running from CHANNEL_ENTER to ALARM
/// at six.
/// </summary>
public enum eChatSystemType
{
	CHANNEL_ENTER,
	NOTICE,
	GET,
	CLEAR,
	CLUB_CHANNEL_IN,
	CLUB_CHANNEL_OUT,
	ALARM
}
