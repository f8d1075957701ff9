/// <summary>
/// Seasons are numbered from zero, so SEASON_1 is zero, and MAX, two, counts them.
/// </summary>
public enum eSEASON
{
    SEASON_1 = 0,
    SEASON_2,
    MAX
}
