/*
 * Holds one skill row and copies it to and from a binary stream. The numbered condition and effect
 * properties keep no state of their own: they read and write slots of SkSkConditionInfoList and
 * SkEffectInfoList, and Write and Read both pass through them. The name is kept only as a Symbol,
 * and its string property converts on every get and set. GetDescStr has NumValCalculator compute
 * the five effect values for a card and skill level, then formats them into the text DBManager
 * returns for Sk_effect_text.
 */
using System.IO;

/// <summary>
/// Skill row: kind, target, chances, timing, two conditions and five effects (an empty
/// effect slot holds SK_EFFECT.index.EMPTY). Sk_effect_text is the id of the description, a format
/// of the five effect values ("0" = none).
/// </summary>
public class Skill : IData<int>
{
	/// <summary>
	/// Five fresh slot objects per row, so rows never share effect data. The length must stay five,
	/// because the numbered properties index 0 to 4 and GetDescStr passes exactly five values on.
	/// </summary>
	public SkEffectInfo[] SkEffectInfoList = { new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo() };
	/// <summary>
	/// Two slots. Sk_condition1 and Sk_condition_value1 use slot 0, Sk_condition2 and
	/// Sk_condition_value2 use slot 1, and IsHaveConditionSkill scans both.
	/// </summary>
	public SkConditionInfo[] SkSkConditionInfoList = { new SkConditionInfo(), new SkConditionInfo() };

	public int Sk_ID { get; set; }
	/// <summary>
	/// Only the Symbol is stored. The getter rebuilds the string from it each time, so Write
	/// serialises whatever GetStrSafe gives back.
	/// </summary>
	public string Sk_na_id
	{
		get { return Sk_na_id_Symbol.GetStrSafe(); }
		set { Sk_na_id_Symbol = new Symbol(value); }
	}
	/// <summary>
	/// The private setter means only the Sk_na_id setter replaces it, always with a new Symbol.
	/// </summary>
	public Symbol Sk_na_id_Symbol { get; private set; }
	public string Sk_effect_text { get; set; }
	public string Sk_icon { get; set; }
	public eSkType Sk_Type { get; set; }
	public ePASSIVETYPE ePassiveType { get; set; }
	public int Sk_Target_Section { get; set; }
	public int Sk_Max_Level { get; set; }
	public float Sk_Success_Per { get; set; }
	public float Sk_Success_Per_Growth { get; set; }
	public int Sk_Cool { get; set; }
	public float Sk_Cool_Growth { get; set; }
	public int Sk_Count { get; set; }
	public int Sk_sustainment_time { get; set; }
	public int Sk_addon_max { get; set; }
	public int Sk_skill_addon { get; set; }
	public int Sk_skill_buffeffect { get; set; }
	public int Sk_buff_check { get; set; }
	public int Sk_condition_check { get; set; }
	/// <summary>
	/// Each of these forwards to a fixed condition slot, so setting Sk_condition2 changes
	/// SkSkConditionInfoList[1] directly.
	/// </summary>
	public int Sk_condition1 { get { return SkSkConditionInfoList[0].Sk_condition; } set { SkSkConditionInfoList[0].Sk_condition = value; } }
	public int Sk_condition_value1 { get { return SkSkConditionInfoList[0].Sk_condition_value; } set { SkSkConditionInfoList[0].Sk_condition_value = value; } }
	public int Sk_condition2 { get { return SkSkConditionInfoList[1].Sk_condition; } set { SkSkConditionInfoList[1].Sk_condition = value; } }
	public int Sk_condition_value2 { get { return SkSkConditionInfoList[1].Sk_condition_value; } set { SkSkConditionInfoList[1].Sk_condition_value = value; } }
	/// <summary>
	/// Each group of four properties maps one effect slot. Sk_Effect1 through Sk_Card_Growth1 use
	/// SkEffectInfoList[0], and so on up to group 5 on slot 4.
	/// </summary>
	public int Sk_Effect1 { get { return SkEffectInfoList[0].Sk_Effect; } set { SkEffectInfoList[0].Sk_Effect = value; } }
	public float Sk_Effect_Value1 { get { return SkEffectInfoList[0].Sk_Effect_Value; } set { SkEffectInfoList[0].Sk_Effect_Value = value; } }
	public float Sk_Level_Growth1 { get { return SkEffectInfoList[0].Sk_Level_Growth; } set { SkEffectInfoList[0].Sk_Level_Growth = value; } }
	public float Sk_Card_Growth1 { get { return SkEffectInfoList[0].Sk_Card_Growth; } set { SkEffectInfoList[0].Sk_Card_Growth = value; } }
	public int Sk_Effect2 { get { return SkEffectInfoList[1].Sk_Effect; } set { SkEffectInfoList[1].Sk_Effect = value; } }
	public float Sk_Effect_Value2 { get { return SkEffectInfoList[1].Sk_Effect_Value; } set { SkEffectInfoList[1].Sk_Effect_Value = value; } }
	public float Sk_Level_Growth2 { get { return SkEffectInfoList[1].Sk_Level_Growth; } set { SkEffectInfoList[1].Sk_Level_Growth = value; } }
	public float Sk_Card_Growth2 { get { return SkEffectInfoList[1].Sk_Card_Growth; } set { SkEffectInfoList[1].Sk_Card_Growth = value; } }
	public int Sk_Effect3 { get { return SkEffectInfoList[2].Sk_Effect; } set { SkEffectInfoList[2].Sk_Effect = value; } }
	public float Sk_Effect_Value3 { get { return SkEffectInfoList[2].Sk_Effect_Value; } set { SkEffectInfoList[2].Sk_Effect_Value = value; } }
	public float Sk_Level_Growth3 { get { return SkEffectInfoList[2].Sk_Level_Growth; } set { SkEffectInfoList[2].Sk_Level_Growth = value; } }
	public float Sk_Card_Growth3 { get { return SkEffectInfoList[2].Sk_Card_Growth; } set { SkEffectInfoList[2].Sk_Card_Growth = value; } }
	public int Sk_Effect4 { get { return SkEffectInfoList[3].Sk_Effect; } set { SkEffectInfoList[3].Sk_Effect = value; } }
	public float Sk_Effect_Value4 { get { return SkEffectInfoList[3].Sk_Effect_Value; } set { SkEffectInfoList[3].Sk_Effect_Value = value; } }
	public float Sk_Level_Growth4 { get { return SkEffectInfoList[3].Sk_Level_Growth; } set { SkEffectInfoList[3].Sk_Level_Growth = value; } }
	public float Sk_Card_Growth4 { get { return SkEffectInfoList[3].Sk_Card_Growth; } set { SkEffectInfoList[3].Sk_Card_Growth = value; } }
	public int Sk_Effect5 { get { return SkEffectInfoList[4].Sk_Effect; } set { SkEffectInfoList[4].Sk_Effect = value; } }
	public float Sk_Effect_Value5 { get { return SkEffectInfoList[4].Sk_Effect_Value; } set { SkEffectInfoList[4].Sk_Effect_Value = value; } }
	public float Sk_Level_Growth5 { get { return SkEffectInfoList[4].Sk_Level_Growth; } set { SkEffectInfoList[4].Sk_Level_Growth = value; } }
	public float Sk_Card_Growth5 { get { return SkEffectInfoList[4].Sk_Card_Growth; } set { SkEffectInfoList[4].Sk_Card_Growth = value; } }

	/// <summary>
	/// The IData&lt;int&gt; key is the skill id itself.
	/// </summary>
	public int Key { get { return Sk_ID; } }

	/// <summary>
	/// Returns true as soon as either slot's stored int, cast to eSKCONDITION, equals condition;
	/// the value kept with it is not checked. For example, with Sk_condition1 = 0 and Sk_condition2
	/// = 5, asking for (eSKCONDITION)5 matches at slot 1 and returns true.
	/// </summary>
	public bool IsHaveConditionSkill(eSKCONDITION condition)
	{
		foreach (SkConditionInfo info in SkSkConditionInfoList) {
			if ((eSKCONDITION)info.Sk_condition == condition) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The description with the effect values of this card and skill level.
	/// </summary>
	public string GetDescStr(int cardLv = 1, int skLv = 1)
	{
		// One value per effect slot, with slot index i passed to the calculator together with both
		// levels, which default to 1.
		float[] values = new float[SkEffectInfoList.Length];
		for (int i = 0; i < values.Length; i++) {
			values[i] = NumValCalculator.CalcSkillEffectValue(this, i, cardLv, skLv);
		}
		// Exactly five values go out, one for each of the {0} to {4} placeholders. string.Format
		// throws FormatException if the text uses an index above 4.
		return GetDescStrBySKCardEffect(values[0], values[1], values[2], values[3], values[4]);
	}

	/// <summary>
	/// Looks up the format text by the id in Sk_effect_text and fills {0} to {4} with the values in
	/// slot order. Placeholders the text does not use are skipped, and numbers follow the current
	/// culture.
	/// </summary>
	public string GetDescStrBySKCardEffect(float value1, float value2, float value3, float value4, float value5)
	{
		return string.Format(DBManager.Instance.GetText(Sk_effect_text), value1, value2, value3, value4, value5);
	}

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		// BinaryWriter writes strings length-prefixed and throws on a null string, so
		// Sk_effect_text and Sk_icon must be set before writing.
		bw.Write(Sk_ID);
		bw.Write(Sk_na_id);
		bw.Write(Sk_effect_text);
		bw.Write(Sk_icon);
		// Enums are written as their int values and Read casts them back, so renumbering eSkType
		// or ePASSIVETYPE members changes what stored data means.
		bw.Write((int)Sk_Type);
		bw.Write((int)ePassiveType);
		bw.Write(Sk_Target_Section);
		bw.Write(Sk_Max_Level);
		bw.Write(Sk_Success_Per);
		bw.Write(Sk_Success_Per_Growth);
		bw.Write(Sk_Cool);
		bw.Write(Sk_Cool_Growth);
		bw.Write(Sk_Count);
		bw.Write(Sk_sustainment_time);
		bw.Write(Sk_addon_max);
		bw.Write(Sk_skill_addon);
		bw.Write(Sk_skill_buffeffect);
		bw.Write(Sk_buff_check);
		bw.Write(Sk_condition_check);
		// From here the stream holds condition 1 and its value, then condition 2 and its value,
		// then four numbers for each effect slot 1 to 5: an int effect followed by three floats.
		bw.Write(Sk_condition1);
		bw.Write(Sk_condition_value1);
		bw.Write(Sk_condition2);
		bw.Write(Sk_condition_value2);
		bw.Write(Sk_Effect1);
		bw.Write(Sk_Effect_Value1);
		bw.Write(Sk_Level_Growth1);
		bw.Write(Sk_Card_Growth1);
		bw.Write(Sk_Effect2);
		bw.Write(Sk_Effect_Value2);
		bw.Write(Sk_Level_Growth2);
		bw.Write(Sk_Card_Growth2);
		bw.Write(Sk_Effect3);
		bw.Write(Sk_Effect_Value3);
		bw.Write(Sk_Level_Growth3);
		bw.Write(Sk_Card_Growth3);
		bw.Write(Sk_Effect4);
		bw.Write(Sk_Effect_Value4);
		bw.Write(Sk_Level_Growth4);
		bw.Write(Sk_Card_Growth4);
		bw.Write(Sk_Effect5);
		bw.Write(Sk_Effect_Value5);
		bw.Write(Sk_Level_Growth5);
		bw.Write(Sk_Card_Growth5);
	}

	public static Skill Read(BinaryReader br)
	{
		// Object initializer assignments run in the order written, which is what lines each ReadX
		// call up with the field Write put there. Moving one line in either method misaligns every
		// field after it. The numbered setters fill the slot arrays that the new Skill already
		// created, and a stream that ends early throws EndOfStreamException.
		return new Skill
		{
			Sk_ID = br.ReadInt32(),
			Sk_na_id = br.ReadString(),
			Sk_effect_text = br.ReadString(),
			Sk_icon = br.ReadString(),
			Sk_Type = (eSkType)br.ReadInt32(),
			ePassiveType = (ePASSIVETYPE)br.ReadInt32(),
			Sk_Target_Section = br.ReadInt32(),
			Sk_Max_Level = br.ReadInt32(),
			Sk_Success_Per = br.ReadSingle(),
			Sk_Success_Per_Growth = br.ReadSingle(),
			Sk_Cool = br.ReadInt32(),
			Sk_Cool_Growth = br.ReadSingle(),
			Sk_Count = br.ReadInt32(),
			Sk_sustainment_time = br.ReadInt32(),
			Sk_addon_max = br.ReadInt32(),
			Sk_skill_addon = br.ReadInt32(),
			Sk_skill_buffeffect = br.ReadInt32(),
			Sk_buff_check = br.ReadInt32(),
			Sk_condition_check = br.ReadInt32(),
			Sk_condition1 = br.ReadInt32(),
			Sk_condition_value1 = br.ReadInt32(),
			Sk_condition2 = br.ReadInt32(),
			Sk_condition_value2 = br.ReadInt32(),
			Sk_Effect1 = br.ReadInt32(),
			Sk_Effect_Value1 = br.ReadSingle(),
			Sk_Level_Growth1 = br.ReadSingle(),
			Sk_Card_Growth1 = br.ReadSingle(),
			Sk_Effect2 = br.ReadInt32(),
			Sk_Effect_Value2 = br.ReadSingle(),
			Sk_Level_Growth2 = br.ReadSingle(),
			Sk_Card_Growth2 = br.ReadSingle(),
			Sk_Effect3 = br.ReadInt32(),
			Sk_Effect_Value3 = br.ReadSingle(),
			Sk_Level_Growth3 = br.ReadSingle(),
			Sk_Card_Growth3 = br.ReadSingle(),
			Sk_Effect4 = br.ReadInt32(),
			Sk_Effect_Value4 = br.ReadSingle(),
			Sk_Level_Growth4 = br.ReadSingle(),
			Sk_Card_Growth4 = br.ReadSingle(),
			Sk_Effect5 = br.ReadInt32(),
			Sk_Effect_Value5 = br.ReadSingle(),
			Sk_Level_Growth5 = br.ReadSingle(),
			Sk_Card_Growth5 = br.ReadSingle(),
		};
	}
}
