/*
 * Holds an event row with two banner ids and two groups of three texts, and copies it to and from
 * a binary stream. The texts live as Symbols in two three-slot lists, and the string properties
 * convert on every get and set, so Write and Read go through them.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Weekly scout event of a season: two banner cards, each with three text ids.
/// </summary>
public class StEvent : IData<int>
{
	/// <summary>
	/// Starts with three default Symbol entries. Each list must keep three entries for the fixed
	/// indexes the properties use.
	/// </summary>
	public List<Symbol> ST_texts1 = new List<Symbol>(new Symbol[3]);
	public List<Symbol> ST_texts2 = new List<Symbol>(new Symbol[3]);

	public int ST_id { get; set; }
	public int ST_banner1 { get; set; }
	public int ST_banner2 { get; set; }
	/// <summary>
	/// The setter replaces the slot with a new Symbol rather than changing the one already there.
	/// </summary>
	public string ST_text1_1 { get { return ST_texts1[0].GetStrSafe(); } set { ST_texts1[0] = new Symbol(value); } }
	public string ST_text1_2 { get { return ST_texts1[1].GetStrSafe(); } set { ST_texts1[1] = new Symbol(value); } }
	public string ST_text1_3 { get { return ST_texts1[2].GetStrSafe(); } set { ST_texts1[2] = new Symbol(value); } }
	public string ST_text2_1 { get { return ST_texts2[0].GetStrSafe(); } set { ST_texts2[0] = new Symbol(value); } }
	public string ST_text2_2 { get { return ST_texts2[1].GetStrSafe(); } set { ST_texts2[1] = new Symbol(value); } }
	public string ST_text2_3 { get { return ST_texts2[2].GetStrSafe(); } set { ST_texts2[2] = new Symbol(value); } }

	public int Key { get { return ST_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		// Texts are written through their string getters as length-prefixed strings, group 1
		// before group 2.
		bw.Write(ST_id);
		bw.Write(ST_banner1);
		bw.Write(ST_banner2);
		bw.Write(ST_text1_1);
		bw.Write(ST_text1_2);
		bw.Write(ST_text1_3);
		bw.Write(ST_text2_1);
		bw.Write(ST_text2_2);
		bw.Write(ST_text2_3);
	}

	public static StEvent Read(BinaryReader br)
	{
		// Reads back in Write's order, and each string setter refills its list slot.
		return new StEvent
		{
			ST_id = br.ReadInt32(),
			ST_banner1 = br.ReadInt32(),
			ST_banner2 = br.ReadInt32(),
			ST_text1_1 = br.ReadString(),
			ST_text1_2 = br.ReadString(),
			ST_text1_3 = br.ReadString(),
			ST_text2_1 = br.ReadString(),
			ST_text2_2 = br.ReadString(),
			ST_text2_3 = br.ReadString(),
		};
	}
}
