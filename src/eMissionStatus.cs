/// <summary>
/// Mission progress states are numbered zero to two, and MAX, three, counts them.
/// </summary>
public enum eMissionStatus
{
    PROGRESS = 0,
    COMPLTE,
    COMPLTE_RECEIVE,
    MAX
}
