using System.IO;

/// <summary>
/// Item reward box: up to five drop ids (0 = empty slot), each a Dropitem of items.
/// </summary>
public class Boxitem : IData<int>
{
	public int[] Box_Drops = new int[5];

	public int Box_id { get; set; }
	public int Box_Drop1 { get { return Box_Drops[0]; } set { Box_Drops[0] = value; } }
	public int Box_Drop2 { get { return Box_Drops[1]; } set { Box_Drops[1] = value; } }
	public int Box_Drop3 { get { return Box_Drops[2]; } set { Box_Drops[2] = value; } }
	public int Box_Drop4 { get { return Box_Drops[3]; } set { Box_Drops[3] = value; } }
	public int Box_Drop5 { get { return Box_Drops[4]; } set { Box_Drops[4] = value; } }

	public int Key { get { return Box_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Box_id);
		bw.Write(Box_Drop1);
		bw.Write(Box_Drop2);
		bw.Write(Box_Drop3);
		bw.Write(Box_Drop4);
		bw.Write(Box_Drop5);
	}

	public static Boxitem Read(BinaryReader br)
	{
		return new Boxitem
		{
			Box_id = br.ReadInt32(),
			Box_Drop1 = br.ReadInt32(),
			Box_Drop2 = br.ReadInt32(),
			Box_Drop3 = br.ReadInt32(),
			Box_Drop4 = br.ReadInt32(),
			Box_Drop5 = br.ReadInt32(),
		};
	}
}
