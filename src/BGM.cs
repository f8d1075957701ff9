/// <summary>
/// A story scene's music (played by SE_BGM).
/// </summary>
public class BGM
{
	// Name of the music clip.
	public string ID { get; set; }
}
