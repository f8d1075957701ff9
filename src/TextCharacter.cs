using System.IO;

/// <summary>
/// A speaker's line (merged into the texts). The Text layout.
/// </summary>
public class TextCharacter : Text
{
	public static new TextCharacter Read(BinaryReader br)
	{
		return ReadText(br, new TextCharacter());
	}
}
