/// <summary>
/// Two colosseum variants, with ORG at 0 and EXT at 1.
/// </summary>
public enum eCOLOSSEUMTYPE : int
{
    ORG = 0,
    EXT = 1,
}
