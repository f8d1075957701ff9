/// <summary>
/// ARENA is zero and LEAGUE is one, and MAX, two, counts the PVP kinds.
/// </summary>
public enum ePVPTYPE
{
    ARENA = 0,
    LEAGUE,
    MAX
}
