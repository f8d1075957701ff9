/*
 * Defines fixed-layout data records for packages, beginner settings, gacha events, gacha card
 * tables, draw lists and draw boxes, each exposing an int Key through IData<int>. Each record with
 * a Write method has a matching static Read, either on the same type or on its subclasses, that
 * rebuilds it by reading the same fields in the same order, so the binary format is purely
 * positional with no tags or field count. Several records expose numbered properties that are
 * views over one backing list or array, which keeps the stream flat while letting callers index
 * the values. The small classes holding a DataList group records of one type for IDataList.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

#region bravazoSystem
/// <summary>
/// パッケージ課金データ
/// </summary>
public class package : IData<int>
{
	public int package_id { get; set; }
	public int package_start { get; set; }
	public int package_end { get; set; }
	public int package_start_day { get; set; }
	public int package_end_day { get; set; }
	public int package_start_time { get; set; }
	public int package_end_time { get; set; }
	public int package_day { get; set; }
	public int package_loop_time { get; set; }
	public int package_vip_id1 { get; set; }
	public int package_vip_id2 { get; set; }




	/// <summary>
	/// The getter returns 0 when the list has no entry at this position. The setter ignores 0, so
	/// zeros are never stored, and it appends when the list is too short instead of writing at this
	/// index. Nonzero values are therefore packed toward the front in the order they are set.
	/// Example: setting package_number1 to 0 on an empty list leaves it empty, and the getter still
	/// returns 0.
	/// </summary>
	public int package_number1 { get { return package_numbers.Count > 0 ? package_numbers[0] : 0; } set {
		if(value == 0)
			return;
		if(package_numbers.Count > 0)
			package_numbers[0] = value;
		else
			package_numbers.Add(value);
	} }

	public int package_number2 { get { return package_numbers.Count > 1 ? package_numbers[1] : 0; } set {
		if(value == 0)
			return;
		if(package_numbers.Count > 1)
			package_numbers[1] = value;
		else
			package_numbers.Add(value);
	} }

	public int package_number3 { get { return package_numbers.Count > 2 ? package_numbers[2] : 0; } set {
		if(value == 0)
			return;
		if(package_numbers.Count > 2)
			package_numbers[2] = value;
		else
			package_numbers.Add(value);
	} }

	public int package_number4 { get { return package_numbers.Count > 3 ? package_numbers[3] : 0; } set {
		if(value == 0)
			return;
		if(package_numbers.Count > 3)
			package_numbers[3] = value;
		else
			package_numbers.Add(value);
	} }

	public int package_number5 { get { return package_numbers.Count > 4 ? package_numbers[4] : 0; } set {
		if(value == 0)
			return;
		if(package_numbers.Count > 4)
			package_numbers[4] = value;
		else
			package_numbers.Add(value);
	} }






	/// <summary>
	/// Backing store for package_number1 to package_number5. Write emits only the first five
	/// entries, through those properties, with 0 for any missing one. Any entries beyond five stay
	/// in memory but are not serialized.
	/// </summary>
	public List<int> package_numbers = new List<int>();



	public int Key { get { return package_id; } }
	/// <summary>
	/// Writes sixteen Int32 values at 4 bytes each, 64 bytes per record. The order must stay
	/// identical to Read, because the reader has no other way to tell fields apart.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(package_id);
		bw.Write(package_start);
		bw.Write(package_end);
		bw.Write(package_start_day);
		bw.Write(package_end_day);
		bw.Write(package_start_time);
		bw.Write(package_end_time);
		bw.Write(package_day);
		bw.Write(package_loop_time);
		bw.Write(package_vip_id1);
		bw.Write(package_vip_id2);
		bw.Write(package_number1);
		bw.Write(package_number2);
		bw.Write(package_number3);
		bw.Write(package_number4);
		bw.Write(package_number5);
	}

	/// <summary>
	/// Consumes exactly the 64 bytes produced by Write. The five number slots fill package_numbers
	/// through the property setters, so zero slots add nothing to the list.
	/// </summary>
	public static package Read(BinaryReader br)
	{
		package t = new package();
		t.package_id = br.ReadInt32();
		t.package_start = br.ReadInt32();
		t.package_end = br.ReadInt32();
		t.package_start_day = br.ReadInt32();
		t.package_end_day = br.ReadInt32();
		t.package_start_time = br.ReadInt32();
		t.package_end_time = br.ReadInt32();
		t.package_day = br.ReadInt32();
		t.package_loop_time = br.ReadInt32();
		t.package_vip_id1 = br.ReadInt32();
		t.package_vip_id2 = br.ReadInt32();
		// These must be assigned in order 1 to 5, because each setter appends when its own index
		// is not yet present in the list.
		t.package_number1 = br.ReadInt32();
		t.package_number2 = br.ReadInt32();
		t.package_number3 = br.ReadInt32();
		t.package_number4 = br.ReadInt32();
		t.package_number5 = br.ReadInt32();

		return t;
	}

}
/// <summary>
/// Five Int32 fields serialized in declaration order, 20 bytes per record, keyed by beginner_id.
/// </summary>
public class Beginner : IData<int>
{
	public int beginner_id { get; set; }
	public int beginner_start_rank { get; set; }
	public int beginner_period { get; set; }
	public int beginner_crystaldb_1 { get; set; }
	public int beginner_crystaldb_2 { get; set; }

	public int Key { get { return beginner_id; } }
	public void Write(BinaryWriter bw)
	{
		bw.Write(beginner_id);
		bw.Write(beginner_start_rank);
		bw.Write(beginner_period);
		bw.Write(beginner_crystaldb_1);
		bw.Write(beginner_crystaldb_2);
	}

	public static Beginner Read(BinaryReader br)
	{
		Beginner t = new Beginner();
		t.beginner_id = br.ReadInt32();
		t.beginner_start_rank = br.ReadInt32();
		t.beginner_period = br.ReadInt32();
		t.beginner_crystaldb_1 = br.ReadInt32();
		t.beginner_crystaldb_2 = br.ReadInt32();

		return t;
	}


	/// <summary>
	/// Maps a zero-based slot to one of the two crystal fields. Example: idx 0 returns
	/// beginner_crystaldb_1 and idx 1 returns beginner_crystaldb_2. Any other value, including
	/// negatives, returns 0, so callers can loop until they get 0 or a fixed count.
	/// </summary>
	public int GetCrystalID(int idx)
	{
		switch (idx)
		{
			case 0:
				return beginner_crystaldb_1;
			case 1:
				return beginner_crystaldb_2;
			default:
				return 0;
		}
	}
}
public class GachaEvent : IData<int>
{
	public int Gacha_id { get; set; }

	public int Gacha_main_red { get; set; }
	public int Gacha_main_blue { get; set; }
	public int Gacha_main_green { get; set; }
	public int Gacha_main_yellow { get; set; }
	public int Gacha_main_pupple { get; set; }
	public int Gacha_main_legend { get; set; }

	public eGachaTable Gacha_table { get; set; }
	/// <summary>
	/// The text is held as a Symbol created on every set and turned back into a string through
	/// GetStrSafe on every get. The Symbol property has a private setter, so it changes only
	/// through this string property.
	/// </summary>
	public string Gacha_table_5 { get { return Gacha_table_5_Symbol.GetStrSafe(); } set { Gacha_table_5_Symbol = new Symbol(value); } }
	public Symbol Gacha_table_5_Symbol { get; private set; }

	public string Gacha_table_4 { get { return Gacha_table_4_Symbol.GetStrSafe(); } set { Gacha_table_4_Symbol = new Symbol(value); } }
	public Symbol Gacha_table_4_Symbol { get; private set; }

	public string Gacha_table_3 { get { return Gacha_table_3_Symbol.GetStrSafe(); } set { Gacha_table_3_Symbol = new Symbol(value); } }
	public Symbol Gacha_table_3_Symbol { get; private set; }

	public string Gacha_Bonus_Color { get { return Gacha_Bonus_Color_Symbol.GetStrSafe(); } set { Gacha_Bonus_Color_Symbol = new Symbol(value); } }
	/// <summary>
	/// Unlike the table Symbols, this one has a public setter, so it can be replaced directly
	/// without going through the string property.
	/// </summary>
	public Symbol Gacha_Bonus_Color_Symbol { get; set; }

	public string Gacha_Bonus_main { get { return Gacha_Bonus_main_Symbol.GetStrSafe(); } set { Gacha_Bonus_main_Symbol = new Symbol(value); } }
	public Symbol Gacha_Bonus_main_Symbol { get; set; }

	/// <summary>
	/// A plain string with no Symbol behind it. It must be non-null before Write, because
	/// BinaryWriter.Write(string) throws on null.
	/// </summary>
	public string Gacha_banner { get; set; }

	public eChElement Gacha_Color { get; set; }



	public int Key { get { return Gacha_id; } }
	/// <summary>
	/// Writes the id and six color ints, the table enum as an Int32, five strings, the banner and
	/// the color enum as an Int32. Strings are length-prefixed by BinaryWriter, so the record has
	/// no fixed size, and Read must use the same sequence.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Gacha_id);

		bw.Write(Gacha_main_red);
		bw.Write(Gacha_main_blue);
		bw.Write(Gacha_main_green);
		bw.Write(Gacha_main_yellow);
		bw.Write(Gacha_main_pupple);
		bw.Write(Gacha_main_legend);

		bw.Write((int)Gacha_table);
		bw.Write(Gacha_table_5);
		bw.Write(Gacha_table_4);
		bw.Write(Gacha_table_3);

		bw.Write(Gacha_Bonus_Color);
		bw.Write(Gacha_Bonus_main);

		bw.Write(Gacha_banner);

		bw.Write((int)Gacha_Color);
	}


	public static GachaEvent Read(BinaryReader br)
	{
		GachaEvent t = new GachaEvent();
		t.Gacha_id = br.ReadInt32();

		t.Gacha_main_red = br.ReadInt32();
		t.Gacha_main_blue = br.ReadInt32();
		t.Gacha_main_green = br.ReadInt32();
		t.Gacha_main_yellow = br.ReadInt32();
		t.Gacha_main_pupple = br.ReadInt32();
		t.Gacha_main_legend = br.ReadInt32();

		// Casting an int to an enum does not check it against the defined members, so a value read
		// from the stream that matches none is kept unchanged.
		t.Gacha_table = (eGachaTable)br.ReadInt32();
		t.Gacha_table_5 = br.ReadString();
		t.Gacha_table_4 = br.ReadString();
		t.Gacha_table_3 = br.ReadString();

		t.Gacha_Bonus_Color = br.ReadString();
		t.Gacha_Bonus_main = br.ReadString();

		t.Gacha_banner = br.ReadString();

		t.Gacha_Color = (eChElement)br.ReadInt32();

		return t;
	}
}



/// <summary>
/// Collection of GachaEvent records for IDataList. The auto-property is null until a list is
/// assigned.
/// </summary>
public class GachaEvents : IDataList<GachaEvent, int>
{
	public List<GachaEvent> DataList { get; set; }
}
/// <summary>
/// Shared two-int layout, 8 bytes per row, keyed by Gacha_ID. Write lives here, while each subclass
/// supplies its own static Read, because a static method cannot return the subclass type from the
/// base.
/// </summary>
public class GachaTable : IData<int>
{
	public int Gacha_ID { get; set; }
	public int Gacha_CardID { get; set; }
	public int Key { get { return Gacha_ID; } }
	public void Write(BinaryWriter bw)
	{
		bw.Write(Gacha_ID);
		bw.Write(Gacha_CardID);
	}

}




/// <summary>
/// Same fields and format as GachaTable. The separate type only lets this table be kept in its own
/// list type.
/// </summary>
public class GERC : GachaTable
{
	public static GERC Read(BinaryReader br)
	{
		// Reads Gacha_ID and then Gacha_CardID, matching the order in GachaTable.Write.
		GERC t = new GERC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}

}
/// <summary>
/// Collection of GERC rows. DataList is null until assigned.
/// </summary>
public class GERCs : IDataList<GERC, int>
{
	public List<GERC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GEGC : GachaTable
{
	public static GEGC Read(BinaryReader br)
	{
		GEGC t = new GEGC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GEGCs : IDataList<GEGC, int>
{
	public List<GEGC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GEBC : GachaTable
{
	public static GEBC Read(BinaryReader br)
	{
		GEBC t = new GEBC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GEBCs : IDataList<GEBC, int>
{
	public List<GEBC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GEYC : GachaTable
{
	public static GEYC Read(BinaryReader br)
	{
		GEYC t = new GEYC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GEYCs : IDataList<GEYC, int>
{
	public List<GEYC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GEPC : GachaTable
{
	public static GEPC Read(BinaryReader br)
	{
		GEPC t = new GEPC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GEPCs : IDataList<GEPC, int>
{
	public List<GEPC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GRC : GachaTable
{
	public static GRC Read(BinaryReader br)
	{
		GRC t = new GRC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GRCs : IDataList<GRC, int>
{
	public List<GRC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GGC : GachaTable
{
	public static GGC Read(BinaryReader br)
	{
		GGC t = new GGC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GGCs : IDataList<GGC, int>
{
	public List<GGC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GBC : GachaTable
{
	public static GBC Read(BinaryReader br)
	{
		GBC t = new GBC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GBCs : IDataList<GBC, int>
{
	public List<GBC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GYC : GachaTable
{
	public static GYC Read(BinaryReader br)
	{
		GYC t = new GYC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GYCs : IDataList<GYC, int>
{
	public List<GYC> DataList { get; set; }
}
/// <summary>
/// Identical layout to GERC, distinguished only by type.
/// </summary>
public class GPC : GachaTable
{
	public static GPC Read(BinaryReader br)
	{
		GPC t = new GPC();
		t.Gacha_ID = br.ReadInt32();
		t.Gacha_CardID = br.ReadInt32();
		return t;
	}
}
public class GPCs : IDataList<GPC, int>
{
	public List<GPC> DataList { get; set; }
}
/// <summary>
/// Eleven of these properties are views into Draw_Box_IDs: index 0 weekday, 1 friend, 2 to 6 the
/// five attributes, 7 to 9 mileage, and 10 weekend. The rest are ordinary fields.
/// </summary>
public class DrawList : IData<int>
{
	public int Draw_index { get; set; }
	public int Draw_Start_Day { get; set; }
	public int Draw_End_Day { get; set; }
	public int Draw_Weekday_Event { get { return Draw_Box_IDs[0]; } set { Draw_Box_IDs[0] = value; } }
	public int Draw_Weekend_Event { get { return Draw_Box_IDs[10]; } set { Draw_Box_IDs[10] = value; } }
	public int Draw_main_red { get; set; }
	public int Draw_main_blue { get; set; }
	public int Draw_main_green { get; set; }
	public int Draw_main_yellow { get; set; }
	public int Draw_main_pupple { get; set; }
	public int Draw_main_legend1 { get; set; }
	public int Draw_main_legend2 { get; set; }
	public int Draw_Attribute_Red { get { return Draw_Box_IDs[2]; } set { Draw_Box_IDs[2] = value; } }
	public int Draw_Attribute_Blue { get { return Draw_Box_IDs[3]; } set { Draw_Box_IDs[3] = value; } }
	public int Draw_Attribute_Green { get { return Draw_Box_IDs[4]; } set { Draw_Box_IDs[4] = value; } }
	public int Draw_Attribute_Yellow { get { return Draw_Box_IDs[5]; } set { Draw_Box_IDs[5] = value; } }
	public int Draw_Attribute_Pupple { get { return Draw_Box_IDs[6]; } set { Draw_Box_IDs[6] = value; } }
	public int Draw_Friend { get { return Draw_Box_IDs[1]; } set { Draw_Box_IDs[1] = value; } }
	public int Draw_Friend_Main { get; set; }
	public int Draw_Mileage1 { get { return Draw_Box_IDs[7]; } set { Draw_Box_IDs[7] = value; } }
	public int Draw_Mileage2 { get { return Draw_Box_IDs[8]; } set { Draw_Box_IDs[8] = value; } }
	public int Draw_Mileage3 { get { return Draw_Box_IDs[9]; } set { Draw_Box_IDs[9] = value; } }

	/// <summary>
	/// Fixed length 11, and every slot is backed by one of the properties above, so all eleven
	/// values are serialized. Code that loops over the array sees them in index order, which
	/// differs from the order used in the stream.
	/// </summary>
	public int[] Draw_Box_IDs = new int[11];


	public int Key { get { return Draw_index; } }
	
	
	/// <summary>
	/// Converts a Draw_Box_IDs index to an element for the attribute slots only. Example: index 4,
	/// which backs Draw_Attribute_Green, returns wind. Indices 0, 1, 7 to 10 and any out-of-range
	/// value return nothing.
	/// </summary>
	public static eChElement BoxIndexToElement(int idx)
	{
		switch (idx)
		{
			case 2:
				return eChElement.fire;
			case 3:
				return eChElement.electric;
			case 4:
				return eChElement.wind;
			case 5:
				return eChElement.light;
			case 6:
				return eChElement.darkness;
		}
		return eChElement.nothing;
	}


	/// <summary>
	/// Writes 22 Int32 values, 88 bytes. The stream follows the declared property order, not the
	/// array order. For example, the weekend value at array index 10 comes fifth, and
	/// Draw_Friend_Main, which has no array slot, comes between friend and mileage.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Draw_index);
		bw.Write(Draw_Start_Day);
		bw.Write(Draw_End_Day);
		bw.Write(Draw_Weekday_Event);
		bw.Write(Draw_Weekend_Event);
		bw.Write(Draw_main_red);
		bw.Write(Draw_main_blue);
		bw.Write(Draw_main_green);
		bw.Write(Draw_main_yellow);
		bw.Write(Draw_main_pupple);
		bw.Write(Draw_main_legend1);
		bw.Write(Draw_main_legend2);
		bw.Write(Draw_Attribute_Red);
		bw.Write(Draw_Attribute_Blue);
		bw.Write(Draw_Attribute_Green);
		bw.Write(Draw_Attribute_Yellow);
		bw.Write(Draw_Attribute_Pupple);
		bw.Write(Draw_Friend);
		bw.Write(Draw_Friend_Main);
		bw.Write(Draw_Mileage1);
		bw.Write(Draw_Mileage2);
		bw.Write(Draw_Mileage3);
	}

	/// <summary>
	/// Reads the same 88 bytes in the same order as Write. Assignments through the view properties
	/// fill Draw_Box_IDs directly, so the array is complete once this returns.
	/// </summary>
	public static DrawList Read(BinaryReader br)
	{
		DrawList t = new DrawList();
		t.Draw_index = br.ReadInt32();
		t.Draw_Start_Day = br.ReadInt32();
		t.Draw_End_Day = br.ReadInt32();
		t.Draw_Weekday_Event = br.ReadInt32();
		t.Draw_Weekend_Event = br.ReadInt32();
		t.Draw_main_red = br.ReadInt32();
		t.Draw_main_blue = br.ReadInt32();
		t.Draw_main_green = br.ReadInt32();
		t.Draw_main_yellow = br.ReadInt32();
		t.Draw_main_pupple = br.ReadInt32();
		t.Draw_main_legend1 = br.ReadInt32();
		t.Draw_main_legend2 = br.ReadInt32();
		t.Draw_Attribute_Red = br.ReadInt32();
		t.Draw_Attribute_Blue = br.ReadInt32();
		t.Draw_Attribute_Green = br.ReadInt32();
		t.Draw_Attribute_Yellow = br.ReadInt32();
		t.Draw_Attribute_Pupple = br.ReadInt32();
		t.Draw_Friend = br.ReadInt32();
		t.Draw_Friend_Main = br.ReadInt32();
		t.Draw_Mileage1 = br.ReadInt32();
		t.Draw_Mileage2 = br.ReadInt32();
		t.Draw_Mileage3 = br.ReadInt32();
		return t;
	}
}
/// <summary>
/// Twenty drop properties map one-to-one onto Draw_Box_Drop_IDs indices 0 to 19. Example:
/// Draw_Box_Drop13 is index 12.
/// </summary>
public class DrawBox : IData<int>
{
	public int Draw_Box_id { get; set; }
	public int Draw_Box_Drop1 { get { return Draw_Box_Drop_IDs[0]; } set { Draw_Box_Drop_IDs[0] = value; } }
	public int Draw_Box_Drop2 { get { return Draw_Box_Drop_IDs[1]; } set { Draw_Box_Drop_IDs[1] = value; } }
	public int Draw_Box_Drop3 { get { return Draw_Box_Drop_IDs[2]; } set { Draw_Box_Drop_IDs[2] = value; } }
	public int Draw_Box_Drop4 { get { return Draw_Box_Drop_IDs[3]; } set { Draw_Box_Drop_IDs[3] = value; } }
	public int Draw_Box_Drop5 { get { return Draw_Box_Drop_IDs[4]; } set { Draw_Box_Drop_IDs[4] = value; } }
	public int Draw_Box_Drop6 { get { return Draw_Box_Drop_IDs[5]; } set { Draw_Box_Drop_IDs[5] = value; } }
	public int Draw_Box_Drop7 { get { return Draw_Box_Drop_IDs[6]; } set { Draw_Box_Drop_IDs[6] = value; } }
	public int Draw_Box_Drop8 { get { return Draw_Box_Drop_IDs[7]; } set { Draw_Box_Drop_IDs[7] = value; } }
	public int Draw_Box_Drop9 { get { return Draw_Box_Drop_IDs[8]; } set { Draw_Box_Drop_IDs[8] = value; } }
	public int Draw_Box_Drop10 { get { return Draw_Box_Drop_IDs[9]; } set { Draw_Box_Drop_IDs[9] = value; } }
	public int Draw_Box_Drop11 { get { return Draw_Box_Drop_IDs[10]; } set { Draw_Box_Drop_IDs[10] = value; } }
	public int Draw_Box_Drop12 { get { return Draw_Box_Drop_IDs[11]; } set { Draw_Box_Drop_IDs[11] = value; } }
	public int Draw_Box_Drop13 { get { return Draw_Box_Drop_IDs[12]; } set { Draw_Box_Drop_IDs[12] = value; } }
	public int Draw_Box_Drop14 { get { return Draw_Box_Drop_IDs[13]; } set { Draw_Box_Drop_IDs[13] = value; } }
	public int Draw_Box_Drop15 { get { return Draw_Box_Drop_IDs[14]; } set { Draw_Box_Drop_IDs[14] = value; } }
	public int Draw_Box_Drop16 { get { return Draw_Box_Drop_IDs[15]; } set { Draw_Box_Drop_IDs[15] = value; } }
	public int Draw_Box_Drop17 { get { return Draw_Box_Drop_IDs[16]; } set { Draw_Box_Drop_IDs[16] = value; } }
	public int Draw_Box_Drop18 { get { return Draw_Box_Drop_IDs[17]; } set { Draw_Box_Drop_IDs[17] = value; } }
	public int Draw_Box_Drop19 { get { return Draw_Box_Drop_IDs[18]; } set { Draw_Box_Drop_IDs[18] = value; } }
	public int Draw_Box_Drop20 { get { return Draw_Box_Drop_IDs[19]; } set { Draw_Box_Drop_IDs[19] = value; } }

	/// <summary>
	/// Fixed at 20 entries, and each one is serialized. Unset drops are written as 0, because new
	/// int arrays start zeroed.
	/// </summary>
	public int[] Draw_Box_Drop_IDs = new int[20];

	public int Key { get { return Draw_Box_id; } }


	/// <summary>
	/// Writes the id followed by the 20 drops in index order, 21 Int32 values and 84 bytes per
	/// record.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Draw_Box_id);
		bw.Write(Draw_Box_Drop1);
		bw.Write(Draw_Box_Drop2);
		bw.Write(Draw_Box_Drop3);
		bw.Write(Draw_Box_Drop4);
		bw.Write(Draw_Box_Drop5);
		bw.Write(Draw_Box_Drop6);
		bw.Write(Draw_Box_Drop7);
		bw.Write(Draw_Box_Drop8);
		bw.Write(Draw_Box_Drop9);
		bw.Write(Draw_Box_Drop10);
		bw.Write(Draw_Box_Drop11);
		bw.Write(Draw_Box_Drop12);
		bw.Write(Draw_Box_Drop13);
		bw.Write(Draw_Box_Drop14);
		bw.Write(Draw_Box_Drop15);
		bw.Write(Draw_Box_Drop16);
		bw.Write(Draw_Box_Drop17);
		bw.Write(Draw_Box_Drop18);
		bw.Write(Draw_Box_Drop19);
		bw.Write(Draw_Box_Drop20);
	}

	/// <summary>
	/// Mirrors Write exactly. Each drop property setter stores into the array slot of the same
	/// number minus one.
	/// </summary>
	public static DrawBox Read(BinaryReader br)
	{
		DrawBox t = new DrawBox();
		t.Draw_Box_id = br.ReadInt32();
		t.Draw_Box_Drop1 = br.ReadInt32();
		t.Draw_Box_Drop2 = br.ReadInt32();
		t.Draw_Box_Drop3 = br.ReadInt32();
		t.Draw_Box_Drop4 = br.ReadInt32();
		t.Draw_Box_Drop5 = br.ReadInt32();
		t.Draw_Box_Drop6 = br.ReadInt32();
		t.Draw_Box_Drop7 = br.ReadInt32();
		t.Draw_Box_Drop8 = br.ReadInt32();
		t.Draw_Box_Drop9 = br.ReadInt32();
		t.Draw_Box_Drop10 = br.ReadInt32();
		t.Draw_Box_Drop11 = br.ReadInt32();
		t.Draw_Box_Drop12 = br.ReadInt32();
		t.Draw_Box_Drop13 = br.ReadInt32();
		t.Draw_Box_Drop14 = br.ReadInt32();
		t.Draw_Box_Drop15 = br.ReadInt32();
		t.Draw_Box_Drop16 = br.ReadInt32();
		t.Draw_Box_Drop17 = br.ReadInt32();
		t.Draw_Box_Drop18 = br.ReadInt32();
		t.Draw_Box_Drop19 = br.ReadInt32();
		t.Draw_Box_Drop20 = br.ReadInt32();
		return t;
	}
}
#endregion
