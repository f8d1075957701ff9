/// <summary>
/// Club building kinds start at 1, so MAX becomes 6, one above their count.
/// </summary>
public enum eCLUBBUILD : int
{
    MEETINGROOM = 1,
    STADIUM = 2,
    LODGING = 3,
    SHOP = 4,
    RESTAURANT = 5,
    MAX,
}
