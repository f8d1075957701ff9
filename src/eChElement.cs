/// <summary>
/// Elements are numbered zero to five with nothing first, and MAX, six, counts every entry.
/// </summary>
public enum eChElement
{
	nothing = 0,
	fire = 1,
	electric = 2,
	wind = 3,
	light = 4,
	darkness = 5,
	MAX = 6
}
