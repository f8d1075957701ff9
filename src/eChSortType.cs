/// <summary>
/// The three sort kinds are numbered one to three, so zero matches no named member.
/// </summary>
public enum eChSortType
{
    PLAYER = 1,
    MANAGER = 2,
    SPECIAL_CARD = 3
}
