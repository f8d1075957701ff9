/// <summary>
/// Passive kinds are numbered one to three after NONE at zero, and MAX is four.
/// </summary>
public enum ePASSIVETYPE
{
    NONE = 0,
    STRENGTHEN,
    SUPPORT,
    DEBUFF,
    MAX
}
