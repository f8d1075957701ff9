/// <summary>
/// Match conditions fall into two bands, with ENTER_ values running 1 to 11 and the second band
/// restarting at 101 through 112, so MAX becomes 113 rather than the member count.
/// </summary>
public enum eC2MATCHTYPE : int
{
    NOTHING = 0,

    ENTER_TYPE_NO = 1,
    ENTER_TYPE,
    ENTER_VALUE,
    ENTER_VALUE_OVER,
    ENTER_VALUE_UNDER,
    ENTER_SPECIAL,
    ENTER_LINE_NO,
    ENTER_CAPACITY_OVER,
    ENTER_CAPACITY_UNDER,
    ENTER_ELEMENT_NO,
    ENTER_ELEMENT,

    BEFORE_WIN = 101,
    AFTER_WIN,
    BETWEEN_WIN,
    DFLINE_LOSE,
    GK_ATTACKCOUNT_WIN,
    SHOOTCOUNT_WIN,
    ACTIVESKILL_WIN_NO,
    ACTIVESKILL_OVER,
    ACTIVESKILL_UNDER,
    SHOOTCOUNT_UNDER_WIN,
    SHOOTCOUNT_OVER_WIN,
    SHOOTCOUNT_BETWEEN_WIN,

    MAX,
}
