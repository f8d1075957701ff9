using System.IO;

/// <summary>
/// A challenge-mode chapter. The Chapter layout.
/// </summary>
public class HChapter : Chapter
{
	public override eSTORYMODE GetChapterStoryMode() { return eSTORYMODE.CHALLENGE; }

	public static new HChapter Read(BinaryReader br)
	{
		return ReadChapter(br, new HChapter());
	}
}
