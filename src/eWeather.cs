/// <summary>
/// Weather states with NONE at 0, then five kinds 1 to 5, and MAX as 6.
/// </summary>
public enum eWEATHER
{
    NONE = 0,
    HOT,
    RAIN,
    GRAVITY,
    WIND,
    GRAVE,

    MAX,
}
