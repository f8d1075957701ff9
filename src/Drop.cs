using System.IO;

/// <summary>
/// A drop of a card Box: up to five character ids (0 = empty slot).
/// </summary>
public class Drop : IData<int>
{
	public int[] Drop_Cards = new int[5];

	public int Drop_id { get; set; }
	public int Drop_Card1 { get { return Drop_Cards[0]; } set { Drop_Cards[0] = value; } }
	public int Drop_Card2 { get { return Drop_Cards[1]; } set { Drop_Cards[1] = value; } }
	public int Drop_Card3 { get { return Drop_Cards[2]; } set { Drop_Cards[2] = value; } }
	public int Drop_Card4 { get { return Drop_Cards[3]; } set { Drop_Cards[3] = value; } }
	public int Drop_Card5 { get { return Drop_Cards[4]; } set { Drop_Cards[4] = value; } }

	public int Key { get { return Drop_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Drop_id);
		bw.Write(Drop_Card1);
		bw.Write(Drop_Card2);
		bw.Write(Drop_Card3);
		bw.Write(Drop_Card4);
		bw.Write(Drop_Card5);
	}

	public static Drop Read(BinaryReader br)
	{
		return new Drop
		{
			Drop_id = br.ReadInt32(),
			Drop_Card1 = br.ReadInt32(),
			Drop_Card2 = br.ReadInt32(),
			Drop_Card3 = br.ReadInt32(),
			Drop_Card4 = br.ReadInt32(),
			Drop_Card5 = br.ReadInt32(),
		};
	}
}
