/// <summary>
/// A card with no expert position has no Position row. Its bonus reads as a row of zeros, which
/// leaves every stat as it is.
/// </summary>
public static class PositionExt
{
	private static readonly Position s_Empty = new Position();

	public static Position GetSafeInstance(Position pos)
	{
		return pos ?? s_Empty;
	}
}
