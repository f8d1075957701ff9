/// <summary>
/// League tiers are numbered zero to six with BRONZE first, and MAX, seven, counts them.
/// </summary>
public enum ePVPLEAGUE
{
	BRONZE,
	SILVER,
	GOLD,
	PLATINUM,
	DIAMOND,
	CHAMPIONS,
	GALAXY,
	MAX
}
