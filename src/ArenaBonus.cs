using System.IO;

/// <summary>
/// Arena winning-streak bonus for AB_Victory wins: a buff skill, gold and GP.
/// </summary>
public class ArenaBonus : IData<int>
{
	public int AB_Victory { get; set; }
	public string AB_Bonus_Text
	{
		get { return AB_Bonus_Text_Symbol.GetStrSafe(); }
		set { AB_Bonus_Text_Symbol = new Symbol(value); }
	}
	public Symbol AB_Bonus_Text_Symbol { get; private set; }
	public int AB_Bonus_Buff { get; set; }
	public int AB_Bonus_Gold { get; set; }
	public int AB_Bonus_GP { get; set; }

	public int Key { get { return AB_Victory; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(AB_Victory);
		bw.Write(AB_Bonus_Text);
		bw.Write(AB_Bonus_Buff);
		bw.Write(AB_Bonus_Gold);
		bw.Write(AB_Bonus_GP);
	}

	public static ArenaBonus Read(BinaryReader br)
	{
		return new ArenaBonus
		{
			AB_Victory = br.ReadInt32(),
			AB_Bonus_Text = br.ReadString(),
			AB_Bonus_Buff = br.ReadInt32(),
			AB_Bonus_Gold = br.ReadInt32(),
			AB_Bonus_GP = br.ReadInt32(),
		};
	}
}
