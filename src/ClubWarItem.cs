using System.IO;

/// <summary>
/// Club war item row.
/// </summary>
public class ClubWarItem : IData<int>
{
	public int ClubWar_Item_id { get; set; }
	public int ClubWar_Item_Type { get; set; }
	public string ClubWar_Item_Text { get; set; }

	public int Key { get { return ClubWar_Item_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(ClubWar_Item_id);
		bw.Write(ClubWar_Item_Type);
		bw.Write(ClubWar_Item_Text);
	}

	public static ClubWarItem Read(BinaryReader br)
	{
		return new ClubWarItem
		{
			ClubWar_Item_id = br.ReadInt32(),
			ClubWar_Item_Type = br.ReadInt32(),
			ClubWar_Item_Text = br.ReadString(),
		};
	}
}
