using System.IO;

/// <summary>
/// Event box row, found by its category.
/// </summary>
public class EventBox : IData<int>
{
	public int Eb_Category { get; set; }
	public string Eb_Name { get; set; }
	public string Eb_Icon { get; set; }

	public int Key { get { return Eb_Category; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Eb_Category);
		bw.Write(Eb_Name);
		bw.Write(Eb_Icon);
	}

	public static EventBox Read(BinaryReader br)
	{
		return new EventBox
		{
			Eb_Category = br.ReadInt32(),
			Eb_Name = br.ReadString(),
			Eb_Icon = br.ReadString(),
		};
	}
}
