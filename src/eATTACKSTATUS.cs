/// <summary>
/// Six attack outcomes numbered 0 to 5, with MAX equal to their count.
/// </summary>
public enum eATTACKSTATUS : int
{
    ATTACK = 0,
    STEAL = 1,
    ATTACKED = 2,
    STOLEN = 3,
    COUNTERWIN = 4,
    COUNTERLOSE = 5,

    MAX = 6,
}
