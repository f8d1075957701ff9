/// <summary>
/// The two sides are the user at zero and the rival at one, and PLAYER_MAX, two, counts them.
/// </summary>
public enum ePLAYER
{
	PLAYER_USER,
	PLAYER_RIVAL,
	PLAYER_MAX
}
