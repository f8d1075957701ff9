/// <summary>
/// Reward kinds are stored as a byte; NONE to BUFF are zero to thirteen, then EVENTBOX jumps to
/// twenty, making MAX twenty-five.
/// </summary>
public enum eRewardType : byte
{
    NONE,
    GOLD,
    CASH,
    CARD,
    FP,
    ST,
    GP,
    EXP,
    BP,
    TICKET,
    ITEM,
    CARDBOX,
    ITEMBOX,
    BUFF,
    EVENTBOX = 20,
    VSTONE,
    SKIN,
    CARDSEL,
    ITEMSEL,
    MAX
}
