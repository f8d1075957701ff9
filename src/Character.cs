/*
 * Serializes a character record to and from a binary stream, with Key exposing Ch_ID as the int
 * key required by IData<int>. Write and Read handle the same fields in the same order, so that
 * sequence is the format. Any change must be made in both, and in Character2.Read too. Values pass
 * through the public properties, so lists and arrays are rebuilt by their setters on read.
 */
using UnityEngine;
using System.IO;
using ICSharpCode.SharpZipLib;

public partial class Character : IData<int>
{
	public int Key
	{
		get
		{
			return Ch_ID;
		}
	}

	/// <summary>
	/// Element, evolution and weather slots are written through their getters, so empty slots are
	/// written as their default values. Strings use BinaryWriter's length-prefixed form.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Ch_ID);
		bw.Write(Ch_Image_ID);
		bw.Write(Ch_Sound_ID);
		bw.Write(Ch_Number);
		bw.Write(Ch_Chain_Id);
		bw.Write(Ch_Name_ID);
		bw.Write(Ch_Value);
		bw.Write((int)Ch_Gender);
		// Five element ints are always written, whatever the list length.
		bw.Write((int)Ch_Element);
		bw.Write((int)Ch_Suelectric_Element1);
		bw.Write((int)Ch_Suelectric_Element2);
		bw.Write((int)Ch_Suelectric_Element3);
		bw.Write((int)Ch_Suelectric_Element4);
		bw.Write((int)Ch_Position);
		bw.Write((int)Ch_PositionM);
		bw.Write((int)Ch_PositionS1);
		bw.Write((int)Ch_PositionS2);
		bw.Write((int)Ch_PositionS3);
		bw.Write((int)Ch_Type);
		bw.Write(Ch_Team_ID);
		bw.Write(Ch_Cost);
		bw.Write(Ch_MinPOW);
		bw.Write(Ch_MinTEC);
		bw.Write(Ch_MinPHY);
		bw.Write(Ch_MinSPD);
		bw.Write(Ch_MaxPOW);
		bw.Write(Ch_MaxTEC);
		bw.Write(Ch_MaxPHY);
		bw.Write(Ch_MaxSPD);
		bw.Write(Ch_Price);
		bw.Write(Ch_none_elemental);
		// Ch_Growtype is the only float field; Read must use ReadSingle at the same place.
		bw.Write(Ch_Growtype);
		bw.Write(Ch_Base_Exp);
		bw.Write(Ch_Base_Gp);
		bw.Write(Ch_Bonus_Rate);
		bw.Write(Ch_Evolution1);
		bw.Write(Ch_Evolution2);
		bw.Write(Ch_Weather_immune1);
		bw.Write(Ch_Weather_immune2);
		bw.Write(Skill_Ace_ID);
		bw.Write(Skill_Main_ID);
		bw.Write(Skill_Talant_ID1);
		bw.Write(Skill_Talant_ID2);
		bw.Write(Skill_Talant_ID3);
		bw.Write(Ch_Illust);
		bw.Write(Ch_Cv);
		bw.Write(Ch_Story);
		bw.Write(Ch_Season);
		bw.Write((int)Ch_Rotation);
		bw.Write(Ch_Sorttype);
		// The acquisition list is written as its comma-joined string and parsed back by the
		// Ch_acquire setter.
		bw.Write(Ch_acquire);
		bw.Write(Ch_7);
		bw.Write(Ch_Legend);
		bw.Write(Ch_Event_Type1);
		bw.Write(Ch_Event_Type2);
		bw.Write(Ch_Event_Type3);
		bw.Write(Ch_Event_Type4);
		bw.Write(Ch_Taq);
		bw.Write(Ch_Special);
		bw.Write(Ch_Appear);
		bw.Write(Ch_Skin1);
		bw.Write(Ch_Skin2);
		bw.Write(Ch_Skin3);
		bw.Write(Ch_Skin4);
		bw.Write(Ch_Skin5);
		bw.Write(Ch_Skin6);
		bw.Write(Ch_Skin7);
		bw.Write(Ch_Who);
	}

	public static Character Read(BinaryReader br)
	{
		// A fresh instance starts with empty lists, so the appending setters fill slots from index
		// 0 in read order.
		Character data = new Character();
		data.Ch_ID = br.ReadInt32();
		data.Ch_Image_ID = br.ReadInt32();
		data.Ch_Sound_ID = br.ReadInt32();
		data.Ch_Number = br.ReadInt32();
		data.Ch_Chain_Id = br.ReadInt32();
		data.Ch_Name_ID = br.ReadString();
		data.Ch_Value = br.ReadInt32();
		data.Ch_Gender = (eChGender)br.ReadInt32();
		// Zero element values are dropped by the setters, so later elements move up to fill their
		// slots.
		data.Ch_Element = (eChElement)br.ReadInt32();
		data.Ch_Suelectric_Element1 = (eChElement)br.ReadInt32();
		data.Ch_Suelectric_Element2 = (eChElement)br.ReadInt32();
		data.Ch_Suelectric_Element3 = (eChElement)br.ReadInt32();
		data.Ch_Suelectric_Element4 = (eChElement)br.ReadInt32();
		data.Ch_Position = (eChPosition)br.ReadInt32();
		data.Ch_PositionM = (eChExpertPosition)br.ReadInt32();
		data.Ch_PositionS1 = (eChExpertPosition)br.ReadInt32();
		data.Ch_PositionS2 = (eChExpertPosition)br.ReadInt32();
		data.Ch_PositionS3 = (eChExpertPosition)br.ReadInt32();
		data.Ch_Type = (eChType)br.ReadInt32();
		data.Ch_Team_ID = br.ReadInt32();
		data.Ch_Cost = br.ReadInt32();
		data.Ch_MinPOW = br.ReadInt32();
		data.Ch_MinTEC = br.ReadInt32();
		data.Ch_MinPHY = br.ReadInt32();
		data.Ch_MinSPD = br.ReadInt32();
		data.Ch_MaxPOW = br.ReadInt32();
		data.Ch_MaxTEC = br.ReadInt32();
		data.Ch_MaxPHY = br.ReadInt32();
		data.Ch_MaxSPD = br.ReadInt32();
		data.Ch_Price = br.ReadInt32();
		data.Ch_none_elemental = br.ReadInt32();
		data.Ch_Growtype = br.ReadSingle();
		data.Ch_Base_Exp = br.ReadInt32();
		data.Ch_Base_Gp = br.ReadInt32();
		data.Ch_Bonus_Rate = br.ReadInt32();
		// Zero evolution ids are skipped as well, while weather immune values are stored even when
		// zero.
		data.Ch_Evolution1 = br.ReadInt32();
		data.Ch_Evolution2 = br.ReadInt32();
		data.Ch_Weather_immune1 = br.ReadInt32();
		data.Ch_Weather_immune2 = br.ReadInt32();
		data.Skill_Ace_ID = br.ReadInt32();
		data.Skill_Main_ID = br.ReadInt32();
		data.Skill_Talant_ID1 = br.ReadInt32();
		data.Skill_Talant_ID2 = br.ReadInt32();
		data.Skill_Talant_ID3 = br.ReadInt32();
		data.Ch_Illust = br.ReadString();
		data.Ch_Cv = br.ReadString();
		data.Ch_Story = br.ReadString();
		data.Ch_Season = br.ReadInt32();
		data.Ch_Rotation = (eChRotation)br.ReadInt32();
		data.Ch_Sorttype = br.ReadInt32();
		data.Ch_acquire = br.ReadString();
		data.Ch_7 = br.ReadInt32();
		data.Ch_Legend = br.ReadInt32();
		data.Ch_Event_Type1 = br.ReadInt32();
		data.Ch_Event_Type2 = br.ReadInt32();
		data.Ch_Event_Type3 = br.ReadInt32();
		data.Ch_Event_Type4 = br.ReadInt32();
		data.Ch_Taq = br.ReadInt32();
		data.Ch_Special = br.ReadInt32();
		data.Ch_Appear = br.ReadInt32();
		data.Ch_Skin1 = br.ReadInt32();
		data.Ch_Skin2 = br.ReadInt32();
		data.Ch_Skin3 = br.ReadInt32();
		data.Ch_Skin4 = br.ReadInt32();
		data.Ch_Skin5 = br.ReadInt32();
		data.Ch_Skin6 = br.ReadInt32();
		data.Ch_Skin7 = br.ReadInt32();
		data.Ch_Who = br.ReadInt32();

		return data;
	}
}
