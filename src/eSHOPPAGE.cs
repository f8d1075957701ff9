/// <summary>
/// Shop pages run from zero to two after NOTHING at minus one, and MAX, three, counts them.
/// </summary>
public enum eSHOPPAGE
{
    NOTHING = -1,
    CASH,
    GOLD,
    MATCH,
    MAX
}
