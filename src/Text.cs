using System.IO;

/// <summary>
/// A text row: its id and the text in every language. The key is the id's hash
/// (SymbolExt.GetHashCodeSafe), so DBManager.GetText finds it by the id string.
/// </summary>
public class Text : IData<int>
{
	public string Text_ID
	{
		get { return Text_ID_Symbol.GetStrSafe(); }
		set { Text_ID_Symbol = new Symbol(value); }
	}
	public Symbol Text_ID_Symbol { get; private set; }

	public string Text_Content { get; set; }
	public string Text_Content_en { get; set; }
	public string Text_Content_ja { get; set; }
	public string Text_Content_zh_CN { get; set; }
	public string Text_Content_zh_TW { get; set; }
	public string Text_Content_fr { get; set; }
	public string Text_Content_de { get; set; }
	public string Text_Content_es { get; set; }
	public string Text_Content_pt { get; set; }
	public string Text_Content_ru { get; set; }

	/// <summary>
	/// Set on the update screen's texts: they keep every language (not in the file).
	/// </summary>
	public bool IsLoadAllLang { get; set; }

	public int Key { get { return Text_ID_Symbol.GetHashCodeSafe(); } }

	/// <summary>
	/// The id, then the ten languages in the order of the properties. Read takes them back in this
	/// order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Text_ID);
		bw.Write(Text_Content);
		bw.Write(Text_Content_en);
		bw.Write(Text_Content_ja);
		bw.Write(Text_Content_zh_CN);
		bw.Write(Text_Content_zh_TW);
		bw.Write(Text_Content_fr);
		bw.Write(Text_Content_de);
		bw.Write(Text_Content_es);
		bw.Write(Text_Content_pt);
		bw.Write(Text_Content_ru);
	}

	public static Text Read(BinaryReader br)
	{
		return ReadText(br, new Text());
	}

	protected static T ReadText<T>(BinaryReader br, T data) where T : Text
	{
		data.Text_ID = br.ReadString();
		data.Text_Content = br.ReadString();
		data.Text_Content_en = br.ReadString();
		data.Text_Content_ja = br.ReadString();
		data.Text_Content_zh_CN = br.ReadString();
		data.Text_Content_zh_TW = br.ReadString();
		data.Text_Content_fr = br.ReadString();
		data.Text_Content_de = br.ReadString();
		data.Text_Content_es = br.ReadString();
		data.Text_Content_pt = br.ReadString();
		data.Text_Content_ru = br.ReadString();
		return data;
	}
}
