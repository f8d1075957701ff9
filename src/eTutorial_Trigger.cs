public enum eTUTORIAL_TRIGGER
{
    /// <summary>
    /// The values are explicit and not contiguous: 1, 2 and 8. Code must not treat them as a dense
    /// range.
    /// </summary>
    STONE = 1,
    MANAGER = 2,
    SCOUT = 8,
}
