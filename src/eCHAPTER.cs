/// <summary>
/// Chapter kinds with explicit values 0 through 9; MAX follows implicitly as 10.
/// </summary>
public enum eCHAPTER : int
{
    NOTHING = 0,
    FREE = 1,
    NORMAL = 2,
    SPECIAL = 3,
    ALLSTAR = 4,
    COLOSSEUM = 5,
    LEAGUE = 6,
    ARENA = 7,
    COLOSSEUMEXT = 8,
    CLUB = 9,
    MAX,
}
