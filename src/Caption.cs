/// <summary>
/// One line of a story scene, spoken by the scene card CardID.
/// </summary>
public class Caption
{
	public int CardID { get; set; }
	// Text ids of the speaker's name and of the line, as Title's ID1 and ID2.
	public string ID1 { get; set; }
	public string ID2 { get; set; }
}
