using System.IO;
using System.Collections.Generic;

/// <summary>
/// Card reward box: up to five drop ids (0 = empty slot), each a Drop of cards.
/// </summary>
public class Box : IData<int>
{
	public int[] Box_Drops = new int[5];

	public int Box_id { get; set; }
	public int Box_Drop1 { get { return Box_Drops[0]; } set { Box_Drops[0] = value; } }
	public int Box_Drop2 { get { return Box_Drops[1]; } set { Box_Drops[1] = value; } }
	public int Box_Drop3 { get { return Box_Drops[2]; } set { Box_Drops[2] = value; } }
	public int Box_Drop4 { get { return Box_Drops[3]; } set { Box_Drops[3] = value; } }
	public int Box_Drop5 { get { return Box_Drops[4]; } set { Box_Drops[4] = value; } }

	public int Key { get { return Box_id; } }

	/// <summary>
	/// The cards the box can give, each once, in drop order (into outList when given); sorted from
	/// the highest Ch_Value down when bSort.
	/// </summary>
	public List<Character> GetDropCharList(List<Character> outList = null, bool bSort = true)
	{
		List<Character> retList = outList ?? new List<Character>();
		foreach (int dropId in Box_Drops) {
			Drop drop = DBManager.Instance.GetDrop(dropId);
			if (drop == null) {
				continue;
			}
			foreach (int charId in drop.Drop_Cards) {
				Character chr = DBManager.Instance.GetCharacter(charId);
				if (chr != null && !retList.Contains(chr)) {
					retList.Add(chr);
				}
			}
		}
		if (bSort) {
			retList.Sort((Character a, Character b) => b.Ch_Value.CompareTo(a.Ch_Value));
		}
		return retList;
	}

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Box_id);
		bw.Write(Box_Drop1);
		bw.Write(Box_Drop2);
		bw.Write(Box_Drop3);
		bw.Write(Box_Drop4);
		bw.Write(Box_Drop5);
	}

	public static Box Read(BinaryReader br)
	{
		return new Box
		{
			Box_id = br.ReadInt32(),
			Box_Drop1 = br.ReadInt32(),
			Box_Drop2 = br.ReadInt32(),
			Box_Drop3 = br.ReadInt32(),
			Box_Drop4 = br.ReadInt32(),
			Box_Drop5 = br.ReadInt32(),
		};
	}
}
