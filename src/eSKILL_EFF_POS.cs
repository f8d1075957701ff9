/// <summary>
/// FW, MF and DF are zero to two, and MAX, three, counts the position groups.
/// </summary>
public enum eSKILL_EFF_POS
{
    FW,
    MF,
    DF,
    MAX
}
