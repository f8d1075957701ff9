/*
 * Holds one colosseum clear reward row, keyed by its clear count, with two reward sets of type,
 * value, dimension and term; Write and Read move all nine fields as 32-bit ints in one fixed
 * order.
 */
using System.IO;

/// <summary>
/// Colosseum clear reward: what Match_Last_Clear clears give, for season type 0 and the
/// other (the 2 fields).
/// </summary>
public class C2MatchItem : IData<int>
{
	public int Match_Last_Clear { get; set; }
	public eRewardType Match_Item_Type { get; set; }
	public int Match_Item_Value { get; set; }
	public int Match_Dimension { get; set; }
	public int Match_Item_Term { get; set; }
	public eRewardType Match_Item_Type2 { get; set; }
	public int Match_Item_Value2 { get; set; }
	public int Match_Dimension2 { get; set; }
	public int Match_Item_Term2 { get; set; }

	public int Key { get { return Match_Last_Clear; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Match_Last_Clear);
		// The reward type is stored as its int value and cast back in Read, so renumbering
		// eRewardType would change what stored rows mean.
		bw.Write((int)Match_Item_Type);
		bw.Write(Match_Item_Value);
		bw.Write(Match_Dimension);
		bw.Write(Match_Item_Term);
		bw.Write((int)Match_Item_Type2);
		bw.Write(Match_Item_Value2);
		bw.Write(Match_Dimension2);
		bw.Write(Match_Item_Term2);
	}

	public static C2MatchItem Read(BinaryReader br)
	{
		// Initializer members run top to bottom, so each ReadInt32 takes the field that Write put
		// at that place.
		return new C2MatchItem
		{
			Match_Last_Clear = br.ReadInt32(),
			Match_Item_Type = (eRewardType)br.ReadInt32(),
			Match_Item_Value = br.ReadInt32(),
			Match_Dimension = br.ReadInt32(),
			Match_Item_Term = br.ReadInt32(),
			Match_Item_Type2 = (eRewardType)br.ReadInt32(),
			Match_Item_Value2 = br.ReadInt32(),
			Match_Dimension2 = br.ReadInt32(),
			Match_Item_Term2 = br.ReadInt32(),
		};
	}
}
