/// <summary>
/// Helper card sources are NOTHING at zero, FRIEND at one and HERO at two, with no MAX member.
/// </summary>
public enum eHELPCARD
{
	NOTHING,
	FRIEND,
	HERO
}
