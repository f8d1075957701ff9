/// <summary>
/// Four board data kinds with explicit values 0 through 3.
/// </summary>
public enum eBBSDataType : int
{
    BEST = 0,
    NORM = 1,
    MORE = 2,
    NOMORE = 3,
}
