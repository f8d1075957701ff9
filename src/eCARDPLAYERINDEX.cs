/// <summary>
/// Indices for the user and rival sides; IDX_MAX equals 2, the number of sides.
/// </summary>
public enum eCARDPLAYERINDEX : int
{
    IDX_USER = 0,
    IDX_RIVAL = 1,
    IDX_MAX = 2,
}
