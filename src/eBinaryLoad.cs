/// <summary>
/// Load modes: NOTHING is 0, CREATE_AND_LOAD 1, LOAD 2, and MAX 3.
/// </summary>
public enum eBinaryLoad : int
{
    NOTHING = 0,

    CREATE_AND_LOAD,
    LOAD,

    MAX,
}
