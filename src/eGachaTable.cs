/// <summary>
/// Ten table identifiers are numbered zero to nine, each given an explicit value.
/// </summary>
public enum eGachaTable
{
	GERCs = 0,
	GEGCs = 1,
	GEBCs = 2,
	GEYCs = 3,
	GEPCs = 4,
	GRCs = 5,
	GGCs = 6,
	GBCs = 7,
	GYCs = 8,
	GPCs = 9
}
