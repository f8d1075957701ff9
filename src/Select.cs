using System.IO;

/// <summary>
/// A goods row of a select box or store category. IsDiscounting is set by the screens.
/// </summary>
public class Select : IData<int>
{
	public int Sl_id { get; set; }
	public int Sl_category { get; set; }
	public int Sl_sub_category { get; set; }
	public eSlCategoryType Sl_category_type { get; set; }
	public int Sl_goods_id { get; set; }
	public eChElement Sl_sub_category_Enum { get { return (eChElement)Sl_sub_category; } set { Sl_sub_category = (int)value; } }
	public bool IsDiscounting { get; set; }

	public int Key { get { return Sl_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Sl_id);
		bw.Write(Sl_category);
		bw.Write(Sl_sub_category);
		bw.Write((int)Sl_category_type);
		bw.Write(Sl_goods_id);
	}

	public static Select Read(BinaryReader br)
	{
		return new Select
		{
			Sl_id = br.ReadInt32(),
			Sl_category = br.ReadInt32(),
			Sl_sub_category = br.ReadInt32(),
			Sl_category_type = (eSlCategoryType)br.ReadInt32(),
			Sl_goods_id = br.ReadInt32(),
		};
	}
}
