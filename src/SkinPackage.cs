/*
 * Holds a skin package row and copies it to and from a binary stream. The five numbered skin
 * properties are views onto Pack_skin_ids, so Write and Read both pass through that array.
 */
using System.IO;

/// <summary>
/// Skin package row: names, images, up to five skins (0 = empty) and whether it is on sale.
/// </summary>
public class SkinPackage : IData<int>
{
	/// <summary>
	/// Fixed at five entries, because Pack_skin1 to Pack_skin5 index it directly.
	/// </summary>
	public int[] Pack_skin_ids = new int[5];

	public int Pack_id { get; set; }
	public string Pack_dc_na { get; set; }
	public string Pack_img_id { get; set; }
	public int Pack_img_ss { get; set; }
	public int Pack_skin1 { get { return Pack_skin_ids[0]; } set { Pack_skin_ids[0] = value; } }
	public int Pack_skin2 { get { return Pack_skin_ids[1]; } set { Pack_skin_ids[1] = value; } }
	public int Pack_skin3 { get { return Pack_skin_ids[2]; } set { Pack_skin_ids[2] = value; } }
	public int Pack_skin4 { get { return Pack_skin_ids[3]; } set { Pack_skin_ids[3] = value; } }
	public int Pack_skin5 { get { return Pack_skin_ids[4]; } set { Pack_skin_ids[4] = value; } }
	public int Pack_selling { get; set; }

	public int Key { get { return Pack_id; } }

	/// <summary>
	/// Only the value 1 counts as selling; 0, 2 or any other value gives false.
	/// </summary>
	public bool IsSelling()
	{
		return Pack_selling == 1;
	}

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		// BinaryWriter throws on a null string, so Pack_dc_na and Pack_img_id must be set before
		// writing.
		bw.Write(Pack_id);
		bw.Write(Pack_dc_na);
		bw.Write(Pack_img_id);
		bw.Write(Pack_img_ss);
		bw.Write(Pack_skin1);
		bw.Write(Pack_skin2);
		bw.Write(Pack_skin3);
		bw.Write(Pack_skin4);
		bw.Write(Pack_skin5);
		bw.Write(Pack_selling);
	}

	public static SkinPackage Read(BinaryReader br)
	{
		// Initializer assignments run in Write's order, which keeps each read aligned with its
		// field.
		return new SkinPackage
		{
			Pack_id = br.ReadInt32(),
			Pack_dc_na = br.ReadString(),
			Pack_img_id = br.ReadString(),
			Pack_img_ss = br.ReadInt32(),
			Pack_skin1 = br.ReadInt32(),
			Pack_skin2 = br.ReadInt32(),
			Pack_skin3 = br.ReadInt32(),
			Pack_skin4 = br.ReadInt32(),
			Pack_skin5 = br.ReadInt32(),
			Pack_selling = br.ReadInt32(),
		};
	}
}
