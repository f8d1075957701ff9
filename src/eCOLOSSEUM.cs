/// <summary>
/// Normal and champion modes, with MAX equal to their count, 2.
/// </summary>
public enum eCOLOSSEUM : int
{
    NORMAL = 0,
    CHAMPION = 1,
    MAX = 2,
}
