using System.IO;

/// <summary>
/// Spirit stone added-option row.
/// </summary>
public class ItemAddOpt : IData<int>
{
	public int Io_id { get; set; }

	public int Key { get { return Io_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Io_id);
	}

	public static ItemAddOpt Read(BinaryReader br)
	{
		return new ItemAddOpt
		{
			Io_id = br.ReadInt32(),
		};
	}
}
