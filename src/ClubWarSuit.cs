using System.IO;

/// <summary>
/// Club war suit row: its skill, the skill value, the suit it evolves to and the gold to
/// equip it.
/// </summary>
public class ClubWarSuit : IData<int>
{
	public int ClubWar_Suit_id { get; set; }
	public int ClubWar_Suit_Effect { get; set; }
	public int ClubWar_Suit_Effect_Value { get; set; }
	public int ClubWar_Suit_Evolution { get; set; }
	public int ClubWar_Suit_Gold { get; set; }

	public int Key { get { return ClubWar_Suit_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(ClubWar_Suit_id);
		bw.Write(ClubWar_Suit_Effect);
		bw.Write(ClubWar_Suit_Effect_Value);
		bw.Write(ClubWar_Suit_Evolution);
		bw.Write(ClubWar_Suit_Gold);
	}

	public static ClubWarSuit Read(BinaryReader br)
	{
		return new ClubWarSuit
		{
			ClubWar_Suit_id = br.ReadInt32(),
			ClubWar_Suit_Effect = br.ReadInt32(),
			ClubWar_Suit_Effect_Value = br.ReadInt32(),
			ClubWar_Suit_Evolution = br.ReadInt32(),
			ClubWar_Suit_Gold = br.ReadInt32(),
		};
	}
}
