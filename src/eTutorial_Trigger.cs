public enum eTUTORIAL_TRIGGER
{
    /// <summary>
    /// The flags are explicit and not contiguous: 1, 2, 4 and 8. Code must not treat them as a dense
    /// range.
    /// </summary>
    NONE = 0,
    STONE = 1,
    MANAGER = 2,
    COLLECTION = 4,
    SCOUT = 8,
    MAX
}
