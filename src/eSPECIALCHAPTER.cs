/// <summary>
/// Chapter kinds are numbered zero to seven with DAILY first, and MAX, eight, counts them.
/// </summary>
public enum eSPECIALCHAPTER
{
    DAILY,
    EVENT,
    BOSS,
    RIVAL,
    LIMIT,
    EXP,
    SPECIAL,
    QUEST,
    MAX
}
