/// <summary>
/// Schedule kinds sit in bands starting at zero, one hundred and one thousand, and
/// CHANGE_NAME_COOLTIME and CHANGE_NICKNAME_COOLTIME both equal 1000, so they compare equal and
/// either name may print.
/// </summary>
public enum eSCHEDULE
{
	NONE = 0,
	PENGUIN,
	DAYOFWEEK,
	RIVAL,
	BOSS,
	SPECIALMATERIAL,
	EVENT,
	LIMIT,
	SWIRLY,
	GOLDSALE = 100,
	FOOLDAY,
	SALE_CRYSTAL,
	SALE_SPIRITSTONE,
	STORYMATCH_EVENT_EXP,
	STORYMATCH_EVENT_GOLD,
	BAN_LEBI_BILLING,
	CHANGE_NAME_COOLTIME = 1000,
	CHANGE_NICKNAME_COOLTIME = 1000,
	CHANGE_CLUBNAME_COOLTIME,
	CHANGE_NICK_180DAYS_COOLTIME
}
