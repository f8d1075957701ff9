/// <summary>
/// History kinds are numbered zero to five, and the raid levels are not consecutive values.
/// </summary>
public enum eHISTORY
{
	NONE,
	CARD,
	RAID_LV50,
	SMATCH,
	RAID_LV100,
	RAID_LV150
}
