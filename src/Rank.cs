using System.IO;

/// <summary>
/// Player rank row: what rank Pl_Level needs and allows.
/// </summary>
public class Rank : IData<int>
{
	public int Pl_Level { get; set; }
	public int Pl_Req_Exp { get; set; }
	public int Pl_Max_St { get; set; }
	public int Pl_Max_Sp { get; set; }
	public int Pl_Max_Cost { get; set; }
	public int Pl_Max_Friend { get; set; }

	public int Key { get { return Pl_Level; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Pl_Level);
		bw.Write(Pl_Req_Exp);
		bw.Write(Pl_Max_St);
		bw.Write(Pl_Max_Sp);
		bw.Write(Pl_Max_Cost);
		bw.Write(Pl_Max_Friend);
	}

	public static Rank Read(BinaryReader br)
	{
		return new Rank
		{
			Pl_Level = br.ReadInt32(),
			Pl_Req_Exp = br.ReadInt32(),
			Pl_Max_St = br.ReadInt32(),
			Pl_Max_Sp = br.ReadInt32(),
			Pl_Max_Cost = br.ReadInt32(),
			Pl_Max_Friend = br.ReadInt32(),
		};
	}
}
