/// <summary>
/// Elements are numbered one to seven with no zero entry, adding special and spiritstone to the
/// five shared with eChElement.
/// </summary>
public enum eColElement
{
	fire = 1,
	electric = 2,
	wind = 3,
	light = 4,
	darkness = 5,
	special = 6,
	spiritstone = 7
}
