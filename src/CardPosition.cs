/// <summary>
/// Where a Card was placed from (Card.position); cards start on the grid.
/// </summary>
public enum CardPosition
{
	grid = 0,
}
