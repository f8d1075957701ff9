using System.IO;

/// <summary>
/// Club member grade row: exp a grade needs.
/// </summary>
public class ClubUser : IData<int>
{
	public int Club_user_grade { get; set; }
	public int Club_user_exp { get; set; }

	public int Key { get { return Club_user_grade; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Club_user_grade);
		bw.Write(Club_user_exp);
	}

	public static ClubUser Read(BinaryReader br)
	{
		return new ClubUser
		{
			Club_user_grade = br.ReadInt32(),
			Club_user_exp = br.ReadInt32(),
		};
	}
}
