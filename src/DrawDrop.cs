/*
 * Keeps up to five card ids in a public array behind numbered properties, plus one separate
 * special material value. Write and Read move the row as seven 32-bit ints, 28 bytes, keyed by
 * Draw_Drop_id.
 */
using System.IO;

/// <summary>
/// A drop of a gacha DrawBox: up to five character ids (a 0 ends the list).
/// </summary>
public class DrawDrop : IData<int>
{
	/// <summary>
	/// Draw_Drop_CardN reads index N-1 of this array. Draw_Drop_special_material is a plain
	/// property outside it, so code that loops over the ids never sees it.
	/// </summary>
	public int[] Draw_Drop_Card_IDs = new int[5];

	public int Draw_Drop_id { get; set; }
	public int Draw_Drop_Card1 { get { return Draw_Drop_Card_IDs[0]; } set { Draw_Drop_Card_IDs[0] = value; } }
	public int Draw_Drop_Card2 { get { return Draw_Drop_Card_IDs[1]; } set { Draw_Drop_Card_IDs[1] = value; } }
	public int Draw_Drop_Card3 { get { return Draw_Drop_Card_IDs[2]; } set { Draw_Drop_Card_IDs[2] = value; } }
	public int Draw_Drop_Card4 { get { return Draw_Drop_Card_IDs[3]; } set { Draw_Drop_Card_IDs[3] = value; } }
	public int Draw_Drop_Card5 { get { return Draw_Drop_Card_IDs[4]; } set { Draw_Drop_Card_IDs[4] = value; } }
	public int Draw_Drop_special_material { get; set; }

	public int Key { get { return Draw_Drop_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Draw_Drop_id);
		bw.Write(Draw_Drop_Card1);
		bw.Write(Draw_Drop_Card2);
		bw.Write(Draw_Drop_Card3);
		bw.Write(Draw_Drop_Card4);
		bw.Write(Draw_Drop_Card5);
		bw.Write(Draw_Drop_special_material);
	}

	public static DrawDrop Read(BinaryReader br)
	{
		return new DrawDrop
		{
			Draw_Drop_id = br.ReadInt32(),
			Draw_Drop_Card1 = br.ReadInt32(),
			Draw_Drop_Card2 = br.ReadInt32(),
			Draw_Drop_Card3 = br.ReadInt32(),
			Draw_Drop_Card4 = br.ReadInt32(),
			Draw_Drop_Card5 = br.ReadInt32(),
			Draw_Drop_special_material = br.ReadInt32(),
		};
	}
}
