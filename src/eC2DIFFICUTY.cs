/// <summary>
/// Difficulty levels whose values equal their star count, one to five.
/// </summary>
public enum eC2DIFFICUTY : int
{
    STAR1 = 1,
    STAR2 = 2,
    STAR3 = 3,
    STAR4 = 4,
    STAR5 = 5,
}
