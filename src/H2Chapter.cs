using System.IO;

/// <summary>
/// A hell-mode chapter. The Chapter layout.
/// </summary>
public class H2Chapter : Chapter
{
	public override eSTORYMODE GetChapterStoryMode() { return eSTORYMODE.HELL; }

	public static new H2Chapter Read(BinaryReader br)
	{
		return ReadChapter(br, new H2Chapter());
	}
}
