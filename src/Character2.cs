/*
 * Reads a Character2 record from a binary stream with the same field order and types as
 * Character.Read, returning the derived type.
 */
using System.IO;

public class Character2 : Character
{
	/// <summary>
	/// Hides the base Read with new static, so the version called depends on the type named at the
	/// call site. Both must stay in step with Character.Write.
	/// </summary>
	public new static Character2 Read(BinaryReader br)
	{
		// Building a Character2 directly lets the result be returned as the derived type; the base
		// Read creates a plain Character.
		Character2 result = new Character2();
		result.Ch_ID = br.ReadInt32();
		result.Ch_Image_ID = br.ReadInt32();
		result.Ch_Sound_ID = br.ReadInt32();
		result.Ch_Number = br.ReadInt32();
		result.Ch_Chain_Id = br.ReadInt32();
		result.Ch_Name_ID = br.ReadString();
		result.Ch_Value = br.ReadInt32();
		result.Ch_Gender = (eChGender)br.ReadInt32();
		// Element, evolution, weather and skin values go through the same base-class setters, so
		// their slot rules apply unchanged.
		result.Ch_Element = (eChElement)br.ReadInt32();
		result.Ch_Suelectric_Element1 = (eChElement)br.ReadInt32();
		result.Ch_Suelectric_Element2 = (eChElement)br.ReadInt32();
		result.Ch_Suelectric_Element3 = (eChElement)br.ReadInt32();
		result.Ch_Suelectric_Element4 = (eChElement)br.ReadInt32();
		result.Ch_Position = (eChPosition)br.ReadInt32();
		result.Ch_PositionM = (eChExpertPosition)br.ReadInt32();
		result.Ch_PositionS1 = (eChExpertPosition)br.ReadInt32();
		result.Ch_PositionS2 = (eChExpertPosition)br.ReadInt32();
		result.Ch_PositionS3 = (eChExpertPosition)br.ReadInt32();
		result.Ch_Type = (eChType)br.ReadInt32();
		result.Ch_Team_ID = br.ReadInt32();
		result.Ch_Cost = br.ReadInt32();
		result.Ch_MinPOW = br.ReadInt32();
		result.Ch_MinTEC = br.ReadInt32();
		result.Ch_MinPHY = br.ReadInt32();
		result.Ch_MinSPD = br.ReadInt32();
		result.Ch_MaxPOW = br.ReadInt32();
		result.Ch_MaxTEC = br.ReadInt32();
		result.Ch_MaxPHY = br.ReadInt32();
		result.Ch_MaxSPD = br.ReadInt32();
		result.Ch_Price = br.ReadInt32();
		result.Ch_none_elemental = br.ReadInt32();
		result.Ch_Growtype = br.ReadSingle();
		result.Ch_Base_Exp = br.ReadInt32();
		result.Ch_Base_Gp = br.ReadInt32();
		result.Ch_Bonus_Rate = br.ReadInt32();
		result.Ch_Evolution1 = br.ReadInt32();
		result.Ch_Evolution2 = br.ReadInt32();
		result.Ch_Weather_immune1 = br.ReadInt32();
		result.Ch_Weather_immune2 = br.ReadInt32();
		result.Skill_Ace_ID = br.ReadInt32();
		result.Skill_Main_ID = br.ReadInt32();
		result.Skill_Talant_ID1 = br.ReadInt32();
		result.Skill_Talant_ID2 = br.ReadInt32();
		result.Skill_Talant_ID3 = br.ReadInt32();
		result.Ch_Illust = br.ReadString();
		result.Ch_Cv = br.ReadString();
		result.Ch_Story = br.ReadString();
		result.Ch_Season = br.ReadInt32();
		result.Ch_Rotation = (eChRotation)br.ReadInt32();
		result.Ch_Sorttype = br.ReadInt32();
		// Acquisition codes are reparsed from the comma-joined string.
		result.Ch_acquire = br.ReadString();
		result.Ch_7 = br.ReadInt32();
		result.Ch_Legend = br.ReadInt32();
		result.Ch_Event_Type1 = br.ReadInt32();
		result.Ch_Event_Type2 = br.ReadInt32();
		result.Ch_Event_Type3 = br.ReadInt32();
		result.Ch_Event_Type4 = br.ReadInt32();
		result.Ch_Taq = br.ReadInt32();
		result.Ch_Special = br.ReadInt32();
		result.Ch_Appear = br.ReadInt32();
		result.Ch_Skin1 = br.ReadInt32();
		result.Ch_Skin2 = br.ReadInt32();
		result.Ch_Skin3 = br.ReadInt32();
		result.Ch_Skin4 = br.ReadInt32();
		result.Ch_Skin5 = br.ReadInt32();
		result.Ch_Skin6 = br.ReadInt32();
		result.Ch_Skin7 = br.ReadInt32();
		result.Ch_Who = br.ReadInt32();
		return result;
	}
}
