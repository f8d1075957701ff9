/// <summary>
/// One line of a story scene, spoken by the scene card CardID.
/// </summary>
public class Caption
{
	public int CardID { get; set; }
}
