using System.IO;

/// <summary>
/// Team affection event: question and three answer text id formats.
/// </summary>
public class TaEvent : IData<int>
{
	public int Ta_id { get; set; }
	public string Ta_Q_TextId { get; set; }
	public string Ta_A1_TextId { get; set; }
	public string Ta_A2_TextId { get; set; }
	public string Ta_A3_TextId { get; set; }

	public int Key { get { return Ta_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Ta_id);
		bw.Write(Ta_Q_TextId);
		bw.Write(Ta_A1_TextId);
		bw.Write(Ta_A2_TextId);
		bw.Write(Ta_A3_TextId);
	}

	public static TaEvent Read(BinaryReader br)
	{
		return new TaEvent
		{
			Ta_id = br.ReadInt32(),
			Ta_Q_TextId = br.ReadString(),
			Ta_A1_TextId = br.ReadString(),
			Ta_A2_TextId = br.ReadString(),
			Ta_A3_TextId = br.ReadString(),
		};
	}
}
