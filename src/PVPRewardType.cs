/// <summary>
/// Three reward kinds numbered from zero; PROMOTE and SEASON implicitly take 1 and 2.
/// </summary>
public enum PVPRewardType
{
    WIN = 0,
    PROMOTE,
    SEASON,
}
