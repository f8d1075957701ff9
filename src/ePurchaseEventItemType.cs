/// <summary>
/// Item kinds are numbered zero to eleven with NONE first and CARD last, and there is no MAX
/// member.
/// </summary>
public enum ePurchaseEventItemType
{
    NONE,
    GOLD,
    CRY,
    RCARD,
    RSTONE,
    ST,
    GP,
    BP,
    TICKET,
    ITEM,
    BUFF,
    CARD
}
