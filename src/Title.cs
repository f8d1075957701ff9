/// <summary>
/// A story's title: text ids of the main and sub title.
/// </summary>
public class Title
{
	public string ID1 { get; set; }
	public string ID2 { get; set; }
}
