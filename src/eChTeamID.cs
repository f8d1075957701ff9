/// <summary>
/// Team identifiers are explicit and gapped, such as 11 and 12, so counting up one at a time hits
/// unnamed values.
/// </summary>
public enum eChTeamID
{
	tiger = 1,
	champions = 2,
	etc = 9,
	metro = 11,
	minerva = 12,
	cartina = 21,
	nadir = 22,
	heavens = 31,
	yggdrasil = 32,
	krusen = 41,
	hellion = 42
}
