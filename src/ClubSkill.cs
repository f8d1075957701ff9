/*
 * Holds one club building row: six skill values and six x/y pairs kept in arrays, which the
 * numbered properties read and write in place. Write and Read move a row as two 32-bit ints and
 * then eighteen 32-bit floats, 80 bytes in all. Lookups find the row by its building number
 * through Key.
 */
using System.IO;

/// <summary>
/// Club building row: its skill and, for levels 1 to 6, the bonus value and the speech
/// bubble position (x, y).
/// </summary>
public class ClubSkill : IData<int>
{
	/// <summary>
	/// Backing store for Club_skill1 to Club_skill6, where property N reads index N-1, so
	/// Club_skill4 is Club_Skill_List[3]. This is a public field, so writes made through it show up
	/// in the properties and in what Write emits.
	/// </summary>
	public float[] Club_Skill_List = new float[6];
	/// <summary>
	/// The row index is the level minus one, column 0 is x and column 1 is y, so Club_speech_y5 is
	/// Club_speech_pos[4, 1].
	/// </summary>
	public float[,] Club_speech_pos = new float[6, 2];

	public int Club_build { get; set; }
	public int Club_skill_id { get; set; }
	public float Club_skill1 { get { return Club_Skill_List[0]; } set { Club_Skill_List[0] = value; } }
	public float Club_skill2 { get { return Club_Skill_List[1]; } set { Club_Skill_List[1] = value; } }
	public float Club_skill3 { get { return Club_Skill_List[2]; } set { Club_Skill_List[2] = value; } }
	public float Club_skill4 { get { return Club_Skill_List[3]; } set { Club_Skill_List[3] = value; } }
	public float Club_skill5 { get { return Club_Skill_List[4]; } set { Club_Skill_List[4] = value; } }
	public float Club_skill6 { get { return Club_Skill_List[5]; } set { Club_Skill_List[5] = value; } }
	public float Club_speech_x1 { get { return Club_speech_pos[0, 0]; } set { Club_speech_pos[0, 0] = value; } }
	public float Club_speech_x2 { get { return Club_speech_pos[1, 0]; } set { Club_speech_pos[1, 0] = value; } }
	public float Club_speech_x3 { get { return Club_speech_pos[2, 0]; } set { Club_speech_pos[2, 0] = value; } }
	public float Club_speech_x4 { get { return Club_speech_pos[3, 0]; } set { Club_speech_pos[3, 0] = value; } }
	public float Club_speech_x5 { get { return Club_speech_pos[4, 0]; } set { Club_speech_pos[4, 0] = value; } }
	public float Club_speech_x6 { get { return Club_speech_pos[5, 0]; } set { Club_speech_pos[5, 0] = value; } }
	public float Club_speech_y1 { get { return Club_speech_pos[0, 1]; } set { Club_speech_pos[0, 1] = value; } }
	public float Club_speech_y2 { get { return Club_speech_pos[1, 1]; } set { Club_speech_pos[1, 1] = value; } }
	public float Club_speech_y3 { get { return Club_speech_pos[2, 1]; } set { Club_speech_pos[2, 1] = value; } }
	public float Club_speech_y4 { get { return Club_speech_pos[3, 1]; } set { Club_speech_pos[3, 1] = value; } }
	public float Club_speech_y5 { get { return Club_speech_pos[4, 1]; } set { Club_speech_pos[4, 1] = value; } }
	public float Club_speech_y6 { get { return Club_speech_pos[5, 1]; } set { Club_speech_pos[5, 1] = value; } }

	/// <summary>
	/// Rows are keyed by Club_build, not by Club_skill_id, so two rows for the same building would
	/// share a key.
	/// </summary>
	public int Key { get { return Club_build; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Club_build);
		bw.Write(Club_skill_id);
		bw.Write(Club_skill1);
		bw.Write(Club_skill2);
		bw.Write(Club_skill3);
		bw.Write(Club_skill4);
		bw.Write(Club_skill5);
		bw.Write(Club_skill6);
		// The stream keeps all six x values together and then all six y values, not one x,y pair
		// per level as the array holds them.
		bw.Write(Club_speech_x1);
		bw.Write(Club_speech_x2);
		bw.Write(Club_speech_x3);
		bw.Write(Club_speech_x4);
		bw.Write(Club_speech_x5);
		bw.Write(Club_speech_x6);
		bw.Write(Club_speech_y1);
		bw.Write(Club_speech_y2);
		bw.Write(Club_speech_y3);
		bw.Write(Club_speech_y4);
		bw.Write(Club_speech_y5);
		bw.Write(Club_speech_y6);
	}

	/// <summary>
	/// Object initializer members are assigned in the order written, so the reads follow Write's
	/// order exactly. A stream that ends early makes BinaryReader throw EndOfStreamException
	/// partway through.
	/// </summary>
	public static ClubSkill Read(BinaryReader br)
	{
		return new ClubSkill
		{
			Club_build = br.ReadInt32(),
			Club_skill_id = br.ReadInt32(),
			Club_skill1 = br.ReadSingle(),
			Club_skill2 = br.ReadSingle(),
			Club_skill3 = br.ReadSingle(),
			Club_skill4 = br.ReadSingle(),
			Club_skill5 = br.ReadSingle(),
			Club_skill6 = br.ReadSingle(),
			Club_speech_x1 = br.ReadSingle(),
			Club_speech_x2 = br.ReadSingle(),
			Club_speech_x3 = br.ReadSingle(),
			Club_speech_x4 = br.ReadSingle(),
			Club_speech_x5 = br.ReadSingle(),
			Club_speech_x6 = br.ReadSingle(),
			Club_speech_y1 = br.ReadSingle(),
			Club_speech_y2 = br.ReadSingle(),
			Club_speech_y3 = br.ReadSingle(),
			Club_speech_y4 = br.ReadSingle(),
			Club_speech_y5 = br.ReadSingle(),
			Club_speech_y6 = br.ReadSingle(),
		};
	}
}
