/// <summary>
/// Item types sit in three bands, two to six, fifty-one to fifty-five and 101 to 104; MAX is 105
/// rather than a count.
/// </summary>
public enum eClubWarItemType
{
	SUITUP = 2,
	COOLTIME,
	BROADCAST,
	PVPGLOBE,
	CLUBBALL,
	SUITLV1 = 51,
	SUITLV2,
	SUITLV3,
	SUITLV4,
	SUITLV5,
	ATTENDANCE = 101,
	MEMBER,
	PR,
	INVEST,
	MAX
}
