using System.IO;

/// <summary>
/// A story chapter: its number, name and three matches (chapter_1 to chapter_3, 0 = none) and
/// the reward for clearing it.
/// </summary>
public class Chapter : IData<int>
{
	public int[] matchs = new int[3];

	public int chapter_id { get; set; }
	public int chapter_num { get; set; }
	public string chapter_na_id
	{
		get { return chapter_na_id_Symbol.GetStrSafe(); }
		set { chapter_na_id_Symbol = new Symbol(value); }
	}
	public Symbol chapter_na_id_Symbol { get; private set; }
	public int chapter_1 { get { return matchs[0]; } set { matchs[0] = value; } }
	public int chapter_2 { get { return matchs[1]; } set { matchs[1] = value; } }
	public int chapter_3 { get { return matchs[2]; } set { matchs[2] = value; } }
	public eMissionRewardType chapter_reword { get; set; }
	public int chapter_rewordrate { get; set; }

	public int Key { get { return chapter_id; } }

	/// <summary>
	/// Chapters report NORMAL; HChapter and H2Chapter override this.
	/// </summary>
	public virtual eSTORYMODE GetChapterStoryMode() { return eSTORYMODE.NORMAL; }

	public bool IsHell { get { return GetChapterStoryMode() == eSTORYMODE.HELL; } }

	/// <summary>
	/// Ascending by chapter_num, then chapter_id.
	/// </summary>
	public int CompareSortOrder(Chapter other)
	{
		if (chapter_num != other.chapter_num) {
			return chapter_num < other.chapter_num ? -1 : 1;
		}
		return chapter_id.CompareTo(other.chapter_id);
	}

	/// <summary>
	/// Chapter, HChapter and H2Chapter share this layout; ReadChapter takes it back.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(chapter_id);
		bw.Write(chapter_num);
		bw.Write(chapter_na_id);
		bw.Write(chapter_1);
		bw.Write(chapter_2);
		bw.Write(chapter_3);
		bw.Write((int)chapter_reword);
		bw.Write(chapter_rewordrate);
	}

	public static Chapter Read(BinaryReader br)
	{
		return ReadChapter(br, new Chapter());
	}

	protected static T ReadChapter<T>(BinaryReader br, T data) where T : Chapter
	{
		data.chapter_id = br.ReadInt32();
		data.chapter_num = br.ReadInt32();
		data.chapter_na_id = br.ReadString();
		data.chapter_1 = br.ReadInt32();
		data.chapter_2 = br.ReadInt32();
		data.chapter_3 = br.ReadInt32();
		data.chapter_reword = (eMissionRewardType)br.ReadInt32();
		data.chapter_rewordrate = br.ReadInt32();
		return data;
	}
}
