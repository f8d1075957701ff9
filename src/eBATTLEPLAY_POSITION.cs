/// <summary>
/// Four positions numbered 0 to 3; MAX_POS becomes 4, their count.
/// </summary>
public enum eBATTLEPLAY_POSITION : int
{
    POS_FW = 0,
    POS_MF = 1,
    POS_DF = 2,
    POS_GK = 3,

    MAX_POS,
}
