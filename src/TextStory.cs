using System.IO;

/// <summary>
/// A story line (merged into the texts). The Text layout.
/// </summary>
public class TextStory : Text
{
	public static new TextStory Read(BinaryReader br)
	{
		return ReadText(br, new TextStory());
	}
}
