using System.IO;

/// <summary>
/// Spirit stone enchant row for one stone value (It_Value).
/// </summary>
public class Enchant : IData<int>
{
	public int Sp_id { get; set; }
	public int Sp_Cost_Gold { get; set; }
	public int Sp_Fail_revision { get; set; }
	public int Sp_Option_refresh_cost { get; set; }

	public int Key { get { return Sp_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Sp_id);
		bw.Write(Sp_Cost_Gold);
		bw.Write(Sp_Fail_revision);
		bw.Write(Sp_Option_refresh_cost);
	}

	public static Enchant Read(BinaryReader br)
	{
		return new Enchant
		{
			Sp_id = br.ReadInt32(),
			Sp_Cost_Gold = br.ReadInt32(),
			Sp_Fail_revision = br.ReadInt32(),
			Sp_Option_refresh_cost = br.ReadInt32(),
		};
	}
}
