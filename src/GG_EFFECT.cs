/// <summary>
/// An effect piece of the game guide: the effect is all in its prefab; the piece only stands at
/// the row's position.
/// </summary>
public class GG_EFFECT : GG_Base
{
}
