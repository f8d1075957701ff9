using System.IO;

/// <summary>
/// VIP store category row.
/// </summary>
public class Vipstore : IData<int>
{
	public int Vip_id { get; set; }
	public eVipType Vip_type { get; set; }
	public int Vip_cost { get; set; }
	public string Vip_category_name { get; set; }

	public int Key { get { return Vip_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Vip_id);
		bw.Write((int)Vip_type);
		bw.Write(Vip_cost);
		bw.Write(Vip_category_name);
	}

	public static Vipstore Read(BinaryReader br)
	{
		return new Vipstore
		{
			Vip_id = br.ReadInt32(),
			Vip_type = (eVipType)br.ReadInt32(),
			Vip_cost = br.ReadInt32(),
			Vip_category_name = br.ReadString(),
		};
	}
}
