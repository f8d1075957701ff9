using System.IO;

/// <summary>
/// Club rank row: total exp a club rank needs.
/// </summary>
public class ClubRank : IData<int>
{
	public int Club_rank { get; set; }
	public int Club_exp { get; set; }

	public int Key { get { return Club_rank; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Club_rank);
		bw.Write(Club_exp);
	}

	public static ClubRank Read(BinaryReader br)
	{
		return new ClubRank
		{
			Club_rank = br.ReadInt32(),
			Club_exp = br.ReadInt32(),
		};
	}
}
