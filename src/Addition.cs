/// <summary>
/// An extra effect of a story scene (shown by SE_Addition).
/// </summary>
public class Addition
{
	// Sprite name (in the StoryEventAddition atlases) and where it stands.
	public string ID { get; set; }
	public int PosX { get; set; }
	public int PosY { get; set; }
}
