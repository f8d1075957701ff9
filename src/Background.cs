/// <summary>
/// A story scene's background (shown by SE_Background).
/// </summary>
public class Background
{
	// Name of the picture.
	public string ID { get; set; }
}
