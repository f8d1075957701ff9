using System.IO;

/// <summary>
/// Spirit stone (item) row. EvolUniqueItem and BaseRareItem link a stone and its unique
/// evolution; DBManager sets them after loading.
/// </summary>
public class Item : IData<int>
{
	public Item EvolUniqueItem;
	public Item BaseRareItem;

	public int It_ID { get; set; }
	public string It_na_id
	{
		get { return It_na_id_Symbol.GetStrSafe(); }
		set { It_na_id_Symbol = new Symbol(value); }
	}
	public Symbol It_na_id_Symbol { get; private set; }
	public int It_rare { get; set; }
	public int It_Value { get; set; }
	public eChElement It_Element { get; set; }
	public string It_Icon_image { get; set; }
	public int It_Icon_word { get; set; }
	public int It_Selling_Price { get; set; }
	public int It_Evolution { get; set; }

	public int Key { get { return It_ID; } }

	public bool IsUnique { get { return It_rare == (int)eSpiritRare.UNIQUE; } }

	/// <summary>
	/// Sprite of the stone's rune word; null when it has none.
	/// </summary>
	public string It_Icon_word_Name { get { return It_Icon_word != 0 ? string.Format("rune_{0:d2}", It_Icon_word) : null; } }

	/// <summary>
	/// Text id of the stone's rarity.
	/// </summary>
	public string RarityTxtID { get { return string.Format("ui_item_rarity_{0}", It_rare); } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(It_ID);
		bw.Write(It_na_id);
		bw.Write(It_rare);
		bw.Write(It_Value);
		bw.Write((int)It_Element);
		bw.Write(It_Icon_image);
		bw.Write(It_Icon_word);
		bw.Write(It_Selling_Price);
		bw.Write(It_Evolution);
	}

	public static Item Read(BinaryReader br)
	{
		return new Item
		{
			It_ID = br.ReadInt32(),
			It_na_id = br.ReadString(),
			It_rare = br.ReadInt32(),
			It_Value = br.ReadInt32(),
			It_Element = (eChElement)br.ReadInt32(),
			It_Icon_image = br.ReadString(),
			It_Icon_word = br.ReadInt32(),
			It_Selling_Price = br.ReadInt32(),
			It_Evolution = br.ReadInt32(),
		};
	}
}
