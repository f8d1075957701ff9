/// <summary>
/// Shader choices backed by int; MAX becomes 4, the number of values before it.
/// </summary>
public enum eASSETSHADER : int
{
    NONE = 0,
    WHITE = 1,
    BLACK,
    BLUR,
    MAX,
}
