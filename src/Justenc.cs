using System.IO;

/// <summary>
/// Definite enchant row for a stone level: the material element and how many cards.
/// </summary>
public class Justenc : IData<int>
{
	public int Je_level { get; set; }
	public int Je_element_id { get; set; }
	public int Je_material_number { get; set; }

	public int Key { get { return Je_level; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Je_level);
		bw.Write(Je_element_id);
		bw.Write(Je_material_number);
	}

	public static Justenc Read(BinaryReader br)
	{
		return new Justenc
		{
			Je_level = br.ReadInt32(),
			Je_element_id = br.ReadInt32(),
			Je_material_number = br.ReadInt32(),
		};
	}
}
