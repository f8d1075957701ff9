/// <summary>
/// Match action kinds 1 to 3, between NOTHING at 0 and MAX at 4.
/// </summary>
public enum eC2MATCH_ACTIONTYPE : int
{
    NOTHING = 0,
    GK_ATTACK= 1,
    SHOOT = 2,
    ACTIVESKILL = 3,
    MAX = 4,
}
