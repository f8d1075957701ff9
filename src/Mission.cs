/*
 * Holds one mission row whose three slots are split over four parallel arrays, with numbered
 * properties mapping slot N to index N-1. The name string is kept as a Symbol that is rebuilt on
 * each set. Write and Read move the row through a binary stream, with enums stored as 32-bit ints.
 */
using System.IO;

/// <summary>
/// A match's missions: three slots, each a type, a target, a reward type and a reward rate, kept
/// in four parallel arrays (slot N is index N-1; SMission makes them 18 long).
/// </summary>
public class Mission : IData<int>
{
	/// <summary>
	/// Index i belongs to the same slot in all four arrays, so mission_type2, mission_target2,
	/// mission_reword2 and mission_rewordrate2 all use index 1.
	/// </summary>
	public eMissionType[] arMissionType = new eMissionType[3];
	public int[] arMissionTarget = new int[3];
	public eMissionRewardType[] arMissionRewardType = new eMissionRewardType[3];
	public int[] arMissionRewardRate = new int[3];

	public int mission_id { get; set; }
	/// <summary>
	/// Setting the string replaces the whole Symbol, and reading goes through that Symbol, so
	/// mission_na_id1_Symbol is null until the first set.
	/// </summary>
	public string mission_na_id1
	{
		get { return mission_na_id1_Symbol.GetStrSafe(); }
		set { mission_na_id1_Symbol = new Symbol(value); }
	}
	public Symbol mission_na_id1_Symbol { get; private set; }
	public eMissionType mission_type1 { get { return arMissionType[0]; } set { arMissionType[0] = value; } }
	public int mission_target1 { get { return arMissionTarget[0]; } set { arMissionTarget[0] = value; } }
	public eMissionRewardType mission_reword1 { get { return arMissionRewardType[0]; } set { arMissionRewardType[0] = value; } }
	public int mission_rewordrate1 { get { return arMissionRewardRate[0]; } set { arMissionRewardRate[0] = value; } }
	public eMissionType mission_type2 { get { return arMissionType[1]; } set { arMissionType[1] = value; } }
	public int mission_target2 { get { return arMissionTarget[1]; } set { arMissionTarget[1] = value; } }
	public eMissionRewardType mission_reword2 { get { return arMissionRewardType[1]; } set { arMissionRewardType[1] = value; } }
	public int mission_rewordrate2 { get { return arMissionRewardRate[1]; } set { arMissionRewardRate[1] = value; } }
	public eMissionType mission_type3 { get { return arMissionType[2]; } set { arMissionType[2] = value; } }
	public int mission_target3 { get { return arMissionTarget[2]; } set { arMissionTarget[2] = value; } }
	public eMissionRewardType mission_reword3 { get { return arMissionRewardType[2]; } set { arMissionRewardType[2] = value; } }
	public int mission_rewordrate3 { get { return arMissionRewardRate[2]; } set { arMissionRewardRate[2] = value; } }
	public string mission_sponser_info { get; set; }
	public int mission_manager { get; set; }

	public int Key { get { return mission_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(mission_id);
		bw.Write(mission_na_id1);
		// Enums go out as their int32 value. Within each slot the stream order is type, target,
		// reward type, then rate, unlike the array grouping.
		bw.Write((int)mission_type1);
		bw.Write(mission_target1);
		bw.Write((int)mission_reword1);
		bw.Write(mission_rewordrate1);
		bw.Write((int)mission_type2);
		bw.Write(mission_target2);
		bw.Write((int)mission_reword2);
		bw.Write(mission_rewordrate2);
		bw.Write((int)mission_type3);
		bw.Write(mission_target3);
		bw.Write((int)mission_reword3);
		bw.Write(mission_rewordrate3);
		// BinaryWriter.Write(string) throws ArgumentNullException on null, so mission_sponser_info
		// must be set before Write.
		bw.Write(mission_sponser_info);
		bw.Write(mission_manager);
	}

	/// <summary>
	/// Assignments run in the written order, so mission_na_id1 passes through its setter and its
	/// Symbol is built during Read.
	/// </summary>
	public static Mission Read(BinaryReader br)
	{
		return new Mission
		{
			mission_id = br.ReadInt32(),
			mission_na_id1 = br.ReadString(),
			mission_type1 = (eMissionType)br.ReadInt32(),
			mission_target1 = br.ReadInt32(),
			mission_reword1 = (eMissionRewardType)br.ReadInt32(),
			mission_rewordrate1 = br.ReadInt32(),
			mission_type2 = (eMissionType)br.ReadInt32(),
			mission_target2 = br.ReadInt32(),
			mission_reword2 = (eMissionRewardType)br.ReadInt32(),
			mission_rewordrate2 = br.ReadInt32(),
			mission_type3 = (eMissionType)br.ReadInt32(),
			mission_target3 = br.ReadInt32(),
			mission_reword3 = (eMissionRewardType)br.ReadInt32(),
			mission_rewordrate3 = br.ReadInt32(),
			mission_sponser_info = br.ReadString(),
			mission_manager = br.ReadInt32(),
		};
	}
}
