/*
 * Holds one skin record and judges its sale dates against server time rather than the device
 * clock, parsing the stored strings through Util.GetDateTime on every call. Write and Read
 * round-trip every field in one fixed order, and Key exposes skin_id for IData lookups.
 */
using System.IO;
using System;

/// <summary>
/// A skin of a base character: its images and voice, what it adds (status, luck), its prices
/// (Eb_Value1 crystals and Eb_Value2 stones; 3 and 4 while discounted) and sale dates (date strings
/// for Util.GetDateTime; package_end_dc "0" = no discount).
/// </summary>
public class CharacterSkin : IData<int>
{
	public int skin_id { get; set; }
	public int base_id { get; set; }
	public int image_id { get; set; }
	public int sound_id { get; set; }
	public string skinName_id
	{
		// Text properties are stored as Symbol objects; reads go through GetStrSafe, and each set
		// builds a new Symbol.
		get { return skinName_id_Symbol.GetStrSafe(); }
		set { skinName_id_Symbol = new Symbol(value); }
	}
	public Symbol skinName_id_Symbol { get; private set; }
	public int skinClass { get; set; }
	public int Ch_gender { get; set; }
	public int Ch_Season { get; set; }
	public eChRotation Ch_Rotation { get; set; }
	public string Ch_Illust
	{
		get { return Ch_Illust_Symbol.GetStrSafe(); }
		set { Ch_Illust_Symbol = new Symbol(value); }
	}
	public Symbol Ch_Illust_Symbol { get; private set; }
	public string Ch_Cv
	{
		get { return Ch_Cv_Symbol.GetStrSafe(); }
		set { Ch_Cv_Symbol = new Symbol(value); }
	}
	public Symbol Ch_Cv_Symbol { get; private set; }
	public int Ch_status { get; set; }
	public int Ch_luck { get; set; }
	public int Ch_sound_change { get; set; }
	public int Eb_Value1 { get; set; }
	public int Eb_Value2 { get; set; }
	public int Eb_Value3 { get; set; }
	public int Eb_Value4 { get; set; }
	public string package_start { get; set; }
	public string package_end { get; set; }
	public string package_end_dc { get; set; }
	public int skin_not_forsale { get; set; }

	public int Key { get { return skin_id; } }

	/// <summary>
	/// Local time plus the server offset: with an offset of +30 s, a device reading 12:00:00 yields
	/// 12:00:30.
	/// </summary>
	static DateTime ServerNow { get { return DateTime.Now.AddSeconds(NetworkManager.Instance.m_ServerTimeSpan.TotalSeconds); } }

	public string GetLuckStr()
	{
		return string.Format(DBManager.Instance.GetText("ui_ch_skin_addluck"), Ch_luck);
	}

	/// <summary>
	/// Length of the sale, in seconds.
	/// </summary>
	public int GetSaleTermSec()
	{
		// Parses both dates and truncates the result to whole seconds; a sale ending two days
		// after it starts gives 172800, and an end before the start gives a negative value.
		return (int)(Util.GetDateTime(package_end) - Util.GetDateTime(package_start)).TotalSeconds;
	}

	public bool IsDiscounting()
	{
		// The "0" check short-circuits, so that marker is never parsed; otherwise the discount
		// holds only while its end is strictly after server time.
		return package_end_dc != "0" && Util.GetDateTime(package_end_dc) > ServerNow;
	}

	/// <summary>
	/// A skin whose sale has not started yet.
	/// </summary>
	public bool IsFutureSkin()
	{
		// Only a strictly later start counts; a sale starting at this exact moment counts as
		// current.
		return Util.GetDateTime(package_start) > ServerNow;
	}

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(skin_id);
		bw.Write(base_id);
		bw.Write(image_id);
		bw.Write(sound_id);
		bw.Write(skinName_id);
		bw.Write(skinClass);
		bw.Write(Ch_gender);
		bw.Write(Ch_Season);
		// The enum travels as its int value.
		bw.Write((int)Ch_Rotation);
		bw.Write(Ch_Illust);
		bw.Write(Ch_Cv);
		bw.Write(Ch_status);
		bw.Write(Ch_luck);
		bw.Write(Ch_sound_change);
		bw.Write(Eb_Value1);
		bw.Write(Eb_Value2);
		bw.Write(Eb_Value3);
		bw.Write(Eb_Value4);
		bw.Write(package_start);
		bw.Write(package_end);
		bw.Write(package_end_dc);
		bw.Write(skin_not_forsale);
	}

	public static CharacterSkin Read(BinaryReader br)
	{
		// Initializer assignments run top to bottom, so the reads happen in Write's order;
		// reordering a field in only one of the two methods misaligns everything after it.
		return new CharacterSkin
		{
			skin_id = br.ReadInt32(),
			base_id = br.ReadInt32(),
			image_id = br.ReadInt32(),
			sound_id = br.ReadInt32(),
			skinName_id = br.ReadString(),
			skinClass = br.ReadInt32(),
			Ch_gender = br.ReadInt32(),
			Ch_Season = br.ReadInt32(),
			Ch_Rotation = (eChRotation)br.ReadInt32(),
			Ch_Illust = br.ReadString(),
			Ch_Cv = br.ReadString(),
			Ch_status = br.ReadInt32(),
			Ch_luck = br.ReadInt32(),
			Ch_sound_change = br.ReadInt32(),
			Eb_Value1 = br.ReadInt32(),
			Eb_Value2 = br.ReadInt32(),
			Eb_Value3 = br.ReadInt32(),
			Eb_Value4 = br.ReadInt32(),
			package_start = br.ReadString(),
			package_end = br.ReadString(),
			package_end_dc = br.ReadString(),
			skin_not_forsale = br.ReadInt32(),
		};
	}
}
