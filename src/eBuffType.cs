/// <summary>
/// Two buff kinds starting at 1, so zero matches no named value.
/// </summary>
public enum eBuffType : int
{
    EXPB = 1,
    GOLDB = 2,
}
