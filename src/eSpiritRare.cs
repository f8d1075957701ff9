/// <summary>
/// Spirit rarity tiers numbered from COMMON at 1 up to UNIQUE at 3.
/// </summary>
public enum eSpiritRare
{
    COMMON = 1,
    RARE,
    UNIQUE,
}
