/*
 * Stores a season row as twenty-four plain int properties with no arrays. Write and Read move it
 * as twenty-four 32-bit ints, 96 bytes, in declaration order. The row is keyed by Pr_id, not by
 * Pr_season.
 */
using System.IO;

/// <summary>
/// PvP season row: per league (1 to 7) the reward, its number and cost. A row with Pr_season 0
/// stands for the Pr_prev_season row.
/// </summary>
public class Pvpseason : IData<int>
{
	public int Pr_id { get; set; }
	public int Pr_season { get; set; }
	public int Pr_prev_season { get; set; }
	/// <summary>
	/// Each league N has its own triple Pr_rewardN, Pr_numberN and Pr_costN. Since there is no
	/// array, code that picks a league by number has to map it to these names, so league 3 maps to
	/// Pr_reward3, Pr_number3 and Pr_cost3.
	/// </summary>
	public int Pr_reward1 { get; set; }
	public int Pr_number1 { get; set; }
	public int Pr_cost1 { get; set; }
	public int Pr_reward2 { get; set; }
	public int Pr_number2 { get; set; }
	public int Pr_cost2 { get; set; }
	public int Pr_reward3 { get; set; }
	public int Pr_number3 { get; set; }
	public int Pr_cost3 { get; set; }
	public int Pr_reward4 { get; set; }
	public int Pr_number4 { get; set; }
	public int Pr_cost4 { get; set; }
	public int Pr_reward5 { get; set; }
	public int Pr_number5 { get; set; }
	public int Pr_cost5 { get; set; }
	public int Pr_reward6 { get; set; }
	public int Pr_number6 { get; set; }
	public int Pr_cost6 { get; set; }
	public int Pr_reward7 { get; set; }
	public int Pr_number7 { get; set; }
	public int Pr_cost7 { get; set; }

	public int Key { get { return Pr_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Pr_id);
		bw.Write(Pr_season);
		bw.Write(Pr_prev_season);
		// The stream keeps each league's three values together, reward then number then cost, so
		// league 2 starts at byte offset 12 + 12 = 24.
		bw.Write(Pr_reward1);
		bw.Write(Pr_number1);
		bw.Write(Pr_cost1);
		bw.Write(Pr_reward2);
		bw.Write(Pr_number2);
		bw.Write(Pr_cost2);
		bw.Write(Pr_reward3);
		bw.Write(Pr_number3);
		bw.Write(Pr_cost3);
		bw.Write(Pr_reward4);
		bw.Write(Pr_number4);
		bw.Write(Pr_cost4);
		bw.Write(Pr_reward5);
		bw.Write(Pr_number5);
		bw.Write(Pr_cost5);
		bw.Write(Pr_reward6);
		bw.Write(Pr_number6);
		bw.Write(Pr_cost6);
		bw.Write(Pr_reward7);
		bw.Write(Pr_number7);
		bw.Write(Pr_cost7);
	}

	public static Pvpseason Read(BinaryReader br)
	{
		// Initializer assignments run in the order shown, matching Write. A stream shorter than 96
		// bytes ends in EndOfStreamException.
		return new Pvpseason
		{
			Pr_id = br.ReadInt32(),
			Pr_season = br.ReadInt32(),
			Pr_prev_season = br.ReadInt32(),
			Pr_reward1 = br.ReadInt32(),
			Pr_number1 = br.ReadInt32(),
			Pr_cost1 = br.ReadInt32(),
			Pr_reward2 = br.ReadInt32(),
			Pr_number2 = br.ReadInt32(),
			Pr_cost2 = br.ReadInt32(),
			Pr_reward3 = br.ReadInt32(),
			Pr_number3 = br.ReadInt32(),
			Pr_cost3 = br.ReadInt32(),
			Pr_reward4 = br.ReadInt32(),
			Pr_number4 = br.ReadInt32(),
			Pr_cost4 = br.ReadInt32(),
			Pr_reward5 = br.ReadInt32(),
			Pr_number5 = br.ReadInt32(),
			Pr_cost5 = br.ReadInt32(),
			Pr_reward6 = br.ReadInt32(),
			Pr_number6 = br.ReadInt32(),
			Pr_cost6 = br.ReadInt32(),
			Pr_reward7 = br.ReadInt32(),
			Pr_number7 = br.ReadInt32(),
			Pr_cost7 = br.ReadInt32(),
		};
	}
}
