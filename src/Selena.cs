using System.IO;

/// <summary>
/// Heroine body row: the card (Sn_id), the default card type it is for and its day/night images.
/// </summary>
public class Selena : IData<int>
{
	public int Sn_id { get; set; }
	public int Sn_Type { get; set; }
	public string Sn_Image_am { get; set; }
	public string Sn_Image_pm { get; set; }

	public int Key { get { return Sn_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Sn_id);
		bw.Write(Sn_Type);
		bw.Write(Sn_Image_am);
		bw.Write(Sn_Image_pm);
	}

	public static Selena Read(BinaryReader br)
	{
		return new Selena
		{
			Sn_id = br.ReadInt32(),
			Sn_Type = br.ReadInt32(),
			Sn_Image_am = br.ReadString(),
			Sn_Image_pm = br.ReadString(),
		};
	}
}
