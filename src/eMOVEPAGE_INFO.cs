/// <summary>
/// Move targets are numbered one to four after NOTHING at zero, and MAX is five.
/// </summary>
public enum eMOVEPAGE_INFO
{
	NOTHING,
	ACE,
	ENCHANT,
	GACHA,
	STONE,
	MAX
}
