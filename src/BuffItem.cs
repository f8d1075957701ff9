using System.IO;

/// <summary>
/// Buff row: type, who it is for (buff_target 3 = the dummy of its type), multiplier and
/// hours.
/// </summary>
public class BuffItem : IData<int>
{
	public int buff_id { get; set; }
	public int buff_type { get; set; }
	public int buff_target { get; set; }
	public int buff_multiple { get; set; }
	public int buff_time { get; set; }

	public int Key { get { return buff_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(buff_id);
		bw.Write(buff_type);
		bw.Write(buff_target);
		bw.Write(buff_multiple);
		bw.Write(buff_time);
	}

	public static BuffItem Read(BinaryReader br)
	{
		return new BuffItem
		{
			buff_id = br.ReadInt32(),
			buff_type = br.ReadInt32(),
			buff_target = br.ReadInt32(),
			buff_multiple = br.ReadInt32(),
			buff_time = br.ReadInt32(),
		};
	}
}
