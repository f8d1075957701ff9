/// <summary>
/// Battle states with explicit values 0 to 3; SWF_LONGPASS and SWF_MIDDLESHOOT continue implicitly
/// as 4 and 5.
/// </summary>
public enum eBATTLESWFSTATE : int
{
    SWF_NORMAL = 0,
    SWF_SHOOT = 1,
    SWF_GOAL = 2,
    SWF_FIGHT = 3,
    SWF_LONGPASS,
    SWF_MIDDLESHOOT,
}
