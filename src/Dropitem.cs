using System.IO;

/// <summary>
/// A drop of a Boxitem: up to five item ids (0 = empty slot).
/// </summary>
public class Dropitem : IData<int>
{
	public int[] Drop_Items = new int[5];

	public int Drop_id { get; set; }
	public int Drop_Item1 { get { return Drop_Items[0]; } set { Drop_Items[0] = value; } }
	public int Drop_Item2 { get { return Drop_Items[1]; } set { Drop_Items[1] = value; } }
	public int Drop_Item3 { get { return Drop_Items[2]; } set { Drop_Items[2] = value; } }
	public int Drop_Item4 { get { return Drop_Items[3]; } set { Drop_Items[3] = value; } }
	public int Drop_Item5 { get { return Drop_Items[4]; } set { Drop_Items[4] = value; } }

	public int Key { get { return Drop_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Drop_id);
		bw.Write(Drop_Item1);
		bw.Write(Drop_Item2);
		bw.Write(Drop_Item3);
		bw.Write(Drop_Item4);
		bw.Write(Drop_Item5);
	}

	public static Dropitem Read(BinaryReader br)
	{
		return new Dropitem
		{
			Drop_id = br.ReadInt32(),
			Drop_Item1 = br.ReadInt32(),
			Drop_Item2 = br.ReadInt32(),
			Drop_Item3 = br.ReadInt32(),
			Drop_Item4 = br.ReadInt32(),
			Drop_Item5 = br.ReadInt32(),
		};
	}
}
