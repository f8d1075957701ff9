/// <summary>
/// Fixed sizes shared by the match tables: one slot per story mode, one per weather value, and one
/// rival result per league match (T1 to T3).
/// </summary>
public static class ConstValue
{
	public const int MaxStoryModeCount = (int)eSTORYMODE.MAX;
	public const int MaxWeatherCount = (int)eWEATHER.MAX;
	public const int MaxMatchInLeague = 3;
}
