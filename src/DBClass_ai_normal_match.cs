/*
 * Defines binary table records for matches, rewards, character text, gold and crystal shop items.
 * Most records have a static Read that consumes values in exactly the order the matching Write
 * emits them, so the two lists must be edited together or every later field and record shifts.
 * Each plural class only holds a List of one record type behind IDataList with an int key, taken
 * from the record's Key. The A and B match variants reuse CMatch's byte layout, while the C2
 * variants read and write their own layout that adds a difficulty value and three condition
 * triples.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Match record keyed by match_id. Write emits 49 little-endian 4-byte values (all int32 but the
/// float match_time_boost) and two
/// length-prefixed strings, so each record is 196 bytes plus the strings. A three-character ASCII
/// string takes 4 bytes: one length byte, then the characters.
/// </summary>
public class CMatch : Match
{
	public CMatch()
	{
	}
	/// <summary>
	/// These five values are declared here rather than on Match, and on the wire they follow
	/// match_time_boost, closing the record.
	/// </summary>
	public int match_number {get;set;}
	public int match_req_bp {get;set;}
	public int match_hero_lv {get;set;}
	public int match_hero {get;set;}
	public int match_player_exp {get;set;}
	/// <summary>
	/// The record's key is match_id, so two rows with the same match_id share a key.
	/// </summary>
	public int Key{ get{ return match_id; } }

	/// <summary>
	/// Every value has to stay in the same position as its counterpart in Read.
	/// BinaryWriter.Write(string) throws ArgumentNullException on null, so both string fields must
	/// be set before writing. match_type is cast to int so the enum takes 4 bytes.
	/// </summary>
	public void Write( BinaryWriter bw )
	{ 
		bw.Write(match_id);
		bw.Write(match_na_id);
		bw.Write(match_background);
		bw.Write(match_weather);
		bw.Write((int)match_type);
		bw.Write(match_req_st);
		bw.Write(match_enemy_sp);
		bw.Write(match_gold);
		bw.Write(match_exp);
		bw.Write(match_score);
		bw.Write(match_tactics_type);
		bw.Write(match_player_ace_skill);
		bw.Write(match_skill_lv);
		bw.Write(match_player_ace);
		bw.Write(match_player_f1_lv);
		bw.Write(match_player_f1);
		bw.Write(match_player_f2_lv);
		bw.Write(match_player_f2);
		bw.Write(match_player_f3_lv);
		bw.Write(match_player_f3);
		bw.Write(match_player_f4_lv);
		bw.Write(match_player_f4);
		bw.Write(match_player_m1_lv);
		bw.Write(match_player_m1);
		bw.Write(match_player_m2_lv);
		bw.Write(match_player_m2);
		bw.Write(match_player_m3_lv);
		bw.Write(match_player_m3);
		bw.Write(match_player_m4_lv);
		bw.Write(match_player_m4);
		bw.Write(match_player_d1_lv);
		bw.Write(match_player_d1);
		bw.Write(match_player_d2_lv);
		bw.Write(match_player_d2);
		bw.Write(match_player_d3_lv);
		bw.Write(match_player_d3);
		bw.Write(match_player_d4_lv);
		bw.Write(match_player_d4);
		bw.Write(match_player_g_lv);
		bw.Write(match_player_g);
		bw.Write(match_reward);
		bw.Write(match_goal_reward_lv);
		bw.Write(match_goal_reward);
		bw.Write(match_item_id);
		bw.Write(match_open);
		bw.Write(match_time_boost);
		bw.Write(match_number);
		bw.Write(match_req_bp);
		bw.Write(match_hero_lv);
		bw.Write(match_hero);
		bw.Write(match_player_exp);
	}
	/// <summary>
	/// Object initializer assignments run top to bottom, so the order of these lines is the wire
	/// order. The int cast back to eMatchType is not range-checked, so an unknown number becomes an
	/// unnamed enum value. A stream that ends mid-record throws EndOfStreamException.
	/// </summary>
	public static CMatch Read( BinaryReader br )
	{
		return new CMatch(){
match_id = br.ReadInt32(),
match_na_id = br.ReadString(),
match_background = br.ReadString(),
match_weather = br.ReadInt32(),
match_type = (eMatchType)br.ReadInt32(),
match_req_st = br.ReadInt32(),
match_enemy_sp = br.ReadInt32(),
match_gold = br.ReadInt32(),
match_exp = br.ReadInt32(),
match_score = br.ReadInt32(),
match_tactics_type = br.ReadInt32(),
match_player_ace_skill = br.ReadInt32(),
match_skill_lv = br.ReadInt32(),
match_player_ace = br.ReadInt32(),
match_player_f1_lv = br.ReadInt32(),
match_player_f1 = br.ReadInt32(),
match_player_f2_lv = br.ReadInt32(),
match_player_f2 = br.ReadInt32(),
match_player_f3_lv = br.ReadInt32(),
match_player_f3 = br.ReadInt32(),
match_player_f4_lv = br.ReadInt32(),
match_player_f4 = br.ReadInt32(),
match_player_m1_lv = br.ReadInt32(),
match_player_m1 = br.ReadInt32(),
match_player_m2_lv = br.ReadInt32(),
match_player_m2 = br.ReadInt32(),
match_player_m3_lv = br.ReadInt32(),
match_player_m3 = br.ReadInt32(),
match_player_m4_lv = br.ReadInt32(),
match_player_m4 = br.ReadInt32(),
match_player_d1_lv = br.ReadInt32(),
match_player_d1 = br.ReadInt32(),
match_player_d2_lv = br.ReadInt32(),
match_player_d2 = br.ReadInt32(),
match_player_d3_lv = br.ReadInt32(),
match_player_d3 = br.ReadInt32(),
match_player_d4_lv = br.ReadInt32(),
match_player_d4 = br.ReadInt32(),
match_player_g_lv = br.ReadInt32(),
match_player_g = br.ReadInt32(),
match_reward = br.ReadInt32(),
match_goal_reward_lv = br.ReadInt32(),
match_goal_reward = br.ReadInt32(),
match_item_id = br.ReadInt32(),
match_open = br.ReadInt32(),
match_time_boost = br.ReadSingle(),
match_number = br.ReadInt32(),
match_req_bp = br.ReadInt32(),
match_hero_lv = br.ReadInt32(),
match_hero = br.ReadInt32(),
match_player_exp = br.ReadInt32(),
				}
				;
	}
}

/// <summary>
/// DataList is not created by the constructor and stays null until something assigns it. The same
/// holds for every plural holder below.
/// </summary>
public class CMatchs : IDataList<CMatch,int> 
{
	public CMatchs()
	{
	}
	public List<CMatch> DataList {get;set;}
}

/// <summary>
/// Inherits all properties, Key and Write from CMatch. Only the static Read differs, and only in
/// the type it constructs.
/// </summary>
public class CMatchA : CMatch {
	public CMatchA()
	{
	}

	/// <summary>
	/// Hides CMatch.Read and consumes the identical byte sequence. Because the method is static,
	/// the caller picks the result type: CMatch.Read on the same bytes returns a plain CMatch, not
	/// a CMatchA.
	/// </summary>
	public static new CMatchA Read( BinaryReader br )
	{
		return new CMatchA(){
match_id = br.ReadInt32(),
match_na_id = br.ReadString(),
match_background = br.ReadString(),
match_weather = br.ReadInt32(),
match_type = (eMatchType)br.ReadInt32(),
match_req_st = br.ReadInt32(),
match_enemy_sp = br.ReadInt32(),
match_gold = br.ReadInt32(),
match_exp = br.ReadInt32(),
match_score = br.ReadInt32(),
match_tactics_type = br.ReadInt32(),
match_player_ace_skill = br.ReadInt32(),
match_skill_lv = br.ReadInt32(),
match_player_ace = br.ReadInt32(),
match_player_f1_lv = br.ReadInt32(),
match_player_f1 = br.ReadInt32(),
match_player_f2_lv = br.ReadInt32(),
match_player_f2 = br.ReadInt32(),
match_player_f3_lv = br.ReadInt32(),
match_player_f3 = br.ReadInt32(),
match_player_f4_lv = br.ReadInt32(),
match_player_f4 = br.ReadInt32(),
match_player_m1_lv = br.ReadInt32(),
match_player_m1 = br.ReadInt32(),
match_player_m2_lv = br.ReadInt32(),
match_player_m2 = br.ReadInt32(),
match_player_m3_lv = br.ReadInt32(),
match_player_m3 = br.ReadInt32(),
match_player_m4_lv = br.ReadInt32(),
match_player_m4 = br.ReadInt32(),
match_player_d1_lv = br.ReadInt32(),
match_player_d1 = br.ReadInt32(),
match_player_d2_lv = br.ReadInt32(),
match_player_d2 = br.ReadInt32(),
match_player_d3_lv = br.ReadInt32(),
match_player_d3 = br.ReadInt32(),
match_player_d4_lv = br.ReadInt32(),
match_player_d4 = br.ReadInt32(),
match_player_g_lv = br.ReadInt32(),
match_player_g = br.ReadInt32(),
match_reward = br.ReadInt32(),
match_goal_reward_lv = br.ReadInt32(),
match_goal_reward = br.ReadInt32(),
match_item_id = br.ReadInt32(),
match_open = br.ReadInt32(),
match_time_boost = br.ReadSingle(),
match_number = br.ReadInt32(),
match_req_bp = br.ReadInt32(),
match_hero_lv = br.ReadInt32(),
match_hero = br.ReadInt32(),
match_player_exp = br.ReadInt32(),
				}
				;
	}
}

/// <summary>
/// Holds CMatchA rows, keyed by the inherited match_id.
/// </summary>
public class CMatchAs : IDataList<CMatchA,int> 
{
	public CMatchAs()
	{
	}
	public List<CMatchA> DataList {get;set;}
}

/// <summary>
/// Same arrangement as CMatchA: inherited Write, plus a Read that reads CMatch's layout into a
/// CMatchB.
/// </summary>
public class CMatchB : CMatch {
	public CMatchB()
	{
	}

	/// <summary>
	/// Field order matches CMatch.Read line for line, so a CMatch record and a CMatchB record are
	/// byte-identical.
	/// </summary>
	public static new CMatchB Read( BinaryReader br )
	{
		return new CMatchB(){
match_id = br.ReadInt32(),
match_na_id = br.ReadString(),
match_background = br.ReadString(),
match_weather = br.ReadInt32(),
match_type = (eMatchType)br.ReadInt32(),
match_req_st = br.ReadInt32(),
match_enemy_sp = br.ReadInt32(),
match_gold = br.ReadInt32(),
match_exp = br.ReadInt32(),
match_score = br.ReadInt32(),
match_tactics_type = br.ReadInt32(),
match_player_ace_skill = br.ReadInt32(),
match_skill_lv = br.ReadInt32(),
match_player_ace = br.ReadInt32(),
match_player_f1_lv = br.ReadInt32(),
match_player_f1 = br.ReadInt32(),
match_player_f2_lv = br.ReadInt32(),
match_player_f2 = br.ReadInt32(),
match_player_f3_lv = br.ReadInt32(),
match_player_f3 = br.ReadInt32(),
match_player_f4_lv = br.ReadInt32(),
match_player_f4 = br.ReadInt32(),
match_player_m1_lv = br.ReadInt32(),
match_player_m1 = br.ReadInt32(),
match_player_m2_lv = br.ReadInt32(),
match_player_m2 = br.ReadInt32(),
match_player_m3_lv = br.ReadInt32(),
match_player_m3 = br.ReadInt32(),
match_player_m4_lv = br.ReadInt32(),
match_player_m4 = br.ReadInt32(),
match_player_d1_lv = br.ReadInt32(),
match_player_d1 = br.ReadInt32(),
match_player_d2_lv = br.ReadInt32(),
match_player_d2 = br.ReadInt32(),
match_player_d3_lv = br.ReadInt32(),
match_player_d3 = br.ReadInt32(),
match_player_d4_lv = br.ReadInt32(),
match_player_d4 = br.ReadInt32(),
match_player_g_lv = br.ReadInt32(),
match_player_g = br.ReadInt32(),
match_reward = br.ReadInt32(),
match_goal_reward_lv = br.ReadInt32(),
match_goal_reward = br.ReadInt32(),
match_item_id = br.ReadInt32(),
match_open = br.ReadInt32(),
match_time_boost = br.ReadSingle(),
match_number = br.ReadInt32(),
match_req_bp = br.ReadInt32(),
match_hero_lv = br.ReadInt32(),
match_hero = br.ReadInt32(),
match_player_exp = br.ReadInt32(),
				}
				;
	}
}

/// <summary>
/// Holds CMatchB rows, keyed by match_id.
/// </summary>
public class CMatchBs : IDataList<CMatchB,int> 
{
	public CMatchBs()
	{
	}
	public List<CMatchB> DataList {get;set;}
}

/// <summary>
/// One condition triple. In the C2 layout it takes 12 bytes, written as condition, value1, value2.
/// </summary>
public class C2MatchCondition
{
	public int condition;
	public int condition_value1;
	public int condition_value2;
};

/// <summary>
/// Adds difficulty and three condition triples on top of CMatch. It has no Read or Write of its
/// own, so calling Write through this type uses CMatch's layout.
/// </summary>
public class C2Match : CMatch
{
	public int match_difficulty { get; set; }
	/// <summary>
	/// Three instances are created when each object is built, so the indexed accessors below work
	/// on a new object without setup. The field is public and replaceable. Read and Write loop over
	/// its Length, so an array of another length changes the record size, and one shorter than 3
	/// makes the condition3 accessors throw IndexOutOfRangeException.
	/// </summary>
	public C2MatchCondition[] C2MatchConditionList = new C2MatchCondition[]{ 
		new C2MatchCondition(),
		new C2MatchCondition(),
		new C2MatchCondition()
	};
    /// <summary>
    /// The flat match_condition1 accessors read and write slot 0 of the array, so they and
    /// C2MatchConditionList[0] always show the same values.
    /// </summary>
    public int match_condition1 { 
		get { return C2MatchConditionList[0].condition; }
		set { C2MatchConditionList[0].condition = value; }
	}
	public int match_condition1_value1 { 
		get { return C2MatchConditionList[0].condition_value1; }
		set { C2MatchConditionList[0].condition_value1 = value; }
	}
	public int match_condition1_value2 { 
		get { return C2MatchConditionList[0].condition_value2; }
		set { C2MatchConditionList[0].condition_value2 = value; }
	}

	/// <summary>
	/// The match_condition2 accessors map onto slot 1.
	/// </summary>
	public int match_condition2 { 
		get { return C2MatchConditionList[1].condition; }
		set { C2MatchConditionList[1].condition = value; }
	}
	public int match_condition2_value1 { 
		get { return C2MatchConditionList[1].condition_value1; }
		set { C2MatchConditionList[1].condition_value1 = value; }
	}
	public int match_condition2_value2 { 
		get { return C2MatchConditionList[1].condition_value2; }
		set { C2MatchConditionList[1].condition_value2 = value; }
	}

	/// <summary>
	/// The match_condition3 accessors map onto slot 2.
	/// </summary>
	public int match_condition3 { 
		get { return C2MatchConditionList[2].condition; }
		set { C2MatchConditionList[2].condition = value; }
	}
	public int match_condition3_value1 { 
		get { return C2MatchConditionList[2].condition_value1; }
		set { C2MatchConditionList[2].condition_value1 = value; }
	}
	public int match_condition3_value2 { 
		get { return C2MatchConditionList[2].condition_value2; }
		set { C2MatchConditionList[2].condition_value2 = value; }
	}

	/// <summary>
	/// Neither C2 Read nor C2 Write touches IsComplete or TeamCapacity. After Read they hold false
	/// and 0, and they are never persisted.
	/// </summary>
	public bool IsComplete { get; set; }	// 완료된 경기인지 여부
	public int TeamCapacity { get; set; }	// 팀 수용정원
}

public class C2MatchA : C2Match
{
	public C2MatchA()
	{
	}

	/// <summary>
	/// Shares CMatch's order up to match_req_bp, then skips match_hero_lv and match_hero, which
	/// stay 0. After that come match_player_exp, match_difficulty and the condition triples. That
	/// is 48 four-byte values before the loop and 9 in it, 57 in total. With two three-character
	/// strings a record is 228 + 4 + 4 = 236 bytes.
	/// </summary>
	public static new C2MatchA Read( BinaryReader br )
	{
		C2MatchA temp = new C2MatchA();

		temp.match_id = br.ReadInt32();
		temp.match_na_id = br.ReadString();
		temp.match_background = br.ReadString();
		temp.match_weather = br.ReadInt32();
		temp.match_type = (eMatchType)br.ReadInt32();
		temp.match_req_st = br.ReadInt32();
		temp.match_enemy_sp = br.ReadInt32();
		temp.match_gold = br.ReadInt32();
		temp.match_exp = br.ReadInt32();
		temp.match_score = br.ReadInt32();
		temp.match_tactics_type = br.ReadInt32();
		temp.match_player_ace_skill = br.ReadInt32();
		temp.match_skill_lv = br.ReadInt32();
		temp.match_player_ace = br.ReadInt32();
		temp.match_player_f1_lv = br.ReadInt32();
		temp.match_player_f1 = br.ReadInt32();
		temp.match_player_f2_lv = br.ReadInt32();
		temp.match_player_f2 = br.ReadInt32();
		temp.match_player_f3_lv = br.ReadInt32();
		temp.match_player_f3 = br.ReadInt32();
		temp.match_player_f4_lv = br.ReadInt32();
		temp.match_player_f4 = br.ReadInt32();
		temp.match_player_m1_lv = br.ReadInt32();
		temp.match_player_m1 = br.ReadInt32();
		temp.match_player_m2_lv = br.ReadInt32();
		temp.match_player_m2 = br.ReadInt32();
		temp.match_player_m3_lv = br.ReadInt32();
		temp.match_player_m3 = br.ReadInt32();
		temp.match_player_m4_lv = br.ReadInt32();
		temp.match_player_m4 = br.ReadInt32();
		temp.match_player_d1_lv = br.ReadInt32();
		temp.match_player_d1 = br.ReadInt32();
		temp.match_player_d2_lv = br.ReadInt32();
		temp.match_player_d2 = br.ReadInt32();
		temp.match_player_d3_lv = br.ReadInt32();
		temp.match_player_d3 = br.ReadInt32();
		temp.match_player_d4_lv = br.ReadInt32();
		temp.match_player_d4 = br.ReadInt32();
		temp.match_player_g_lv = br.ReadInt32();
		temp.match_player_g = br.ReadInt32();
		temp.match_reward = br.ReadInt32();
		temp.match_goal_reward_lv = br.ReadInt32();
		temp.match_goal_reward = br.ReadInt32();
		temp.match_item_id = br.ReadInt32();
		temp.match_open = br.ReadInt32();
		temp.match_time_boost = br.ReadSingle();
		temp.match_number = br.ReadInt32();
		temp.match_req_bp = br.ReadInt32();
		temp.match_player_exp = br.ReadInt32();
		temp.match_difficulty = br.ReadInt32();

		// Reads one triple per array slot, slot by slot, so the byte order is c1, v1a, v1b, c2,
		// and so on. Write must loop in the same order.
		for( int i = 0; i < temp.C2MatchConditionList.Length; ++i )
		{
			temp.C2MatchConditionList[i].condition		  = br.ReadInt32(); 
			temp.C2MatchConditionList[i].condition_value1 = br.ReadInt32();
			temp.C2MatchConditionList[i].condition_value2 = br.ReadInt32();
		}
		return temp;
	}

	/// <summary>
	/// Hides CMatch.Write without overriding it. A C2MatchA held in a CMatch variable is written
	/// with CMatch's layout, so call Write through a C2 type to get the layout that C2MatchA.Read
	/// expects.
	/// </summary>
	public void Write( BinaryWriter bw )
	{ 
		bw.Write(match_id);
		bw.Write(match_na_id);
		bw.Write(match_background);
		bw.Write(match_weather);
		bw.Write((int)match_type);
		bw.Write(match_req_st);
		bw.Write(match_enemy_sp);
		bw.Write(match_gold);
		bw.Write(match_exp);
		bw.Write(match_score);
		bw.Write(match_tactics_type);
		bw.Write(match_player_ace_skill);
		bw.Write(match_skill_lv);
		bw.Write(match_player_ace);
		bw.Write(match_player_f1_lv);
		bw.Write(match_player_f1);
		bw.Write(match_player_f2_lv);
		bw.Write(match_player_f2);
		bw.Write(match_player_f3_lv);
		bw.Write(match_player_f3);
		bw.Write(match_player_f4_lv);
		bw.Write(match_player_f4);
		bw.Write(match_player_m1_lv);
		bw.Write(match_player_m1);
		bw.Write(match_player_m2_lv);
		bw.Write(match_player_m2);
		bw.Write(match_player_m3_lv);
		bw.Write(match_player_m3);
		bw.Write(match_player_m4_lv);
		bw.Write(match_player_m4);
		bw.Write(match_player_d1_lv);
		bw.Write(match_player_d1);
		bw.Write(match_player_d2_lv);
		bw.Write(match_player_d2);
		bw.Write(match_player_d3_lv);
		bw.Write(match_player_d3);
		bw.Write(match_player_d4_lv);
		bw.Write(match_player_d4);
		bw.Write(match_player_g_lv);
		bw.Write(match_player_g);
		bw.Write(match_reward);
		bw.Write(match_goal_reward_lv);
		bw.Write(match_goal_reward);
		bw.Write(match_item_id);
		bw.Write(match_open);
		bw.Write(match_time_boost);
		bw.Write(match_number);
		bw.Write(match_req_bp);
		bw.Write(match_player_exp);
		bw.Write(match_difficulty);

		// Mirrors the Read loop: one triple per slot, in the same field order.
		for( int i = 0; i < C2MatchConditionList.Length; ++i )
		{
			bw.Write(C2MatchConditionList[i].condition);
			bw.Write(C2MatchConditionList[i].condition_value1);
			bw.Write(C2MatchConditionList[i].condition_value2);
		}
	}
}

/// <summary>
/// Holds C2MatchA rows, keyed by match_id.
/// </summary>
public class C2MatchAs : IDataList<C2MatchA,int> 
{
	public C2MatchAs()
	{
	}
	public List<C2MatchA> DataList {get;set;}
}

public class C2MatchB : C2Match
{
	public C2MatchB()
	{
	}

	/// <summary>
	/// Same layout as C2MatchA.Read, including the missing hero fields, so the A and B records are
	/// interchangeable on the wire.
	/// </summary>
	public static new C2MatchB Read( BinaryReader br )
	{
		C2MatchB temp = new C2MatchB();

		temp.match_id = br.ReadInt32();
		temp.match_na_id = br.ReadString();
		temp.match_background = br.ReadString();
		temp.match_weather = br.ReadInt32();
		temp.match_type = (eMatchType)br.ReadInt32();
		temp.match_req_st = br.ReadInt32();
		temp.match_enemy_sp = br.ReadInt32();
		temp.match_gold = br.ReadInt32();
		temp.match_exp = br.ReadInt32();
		temp.match_score = br.ReadInt32();
		temp.match_tactics_type = br.ReadInt32();
		temp.match_player_ace_skill = br.ReadInt32();
		temp.match_skill_lv = br.ReadInt32();
		temp.match_player_ace = br.ReadInt32();
		temp.match_player_f1_lv = br.ReadInt32();
		temp.match_player_f1 = br.ReadInt32();
		temp.match_player_f2_lv = br.ReadInt32();
		temp.match_player_f2 = br.ReadInt32();
		temp.match_player_f3_lv = br.ReadInt32();
		temp.match_player_f3 = br.ReadInt32();
		temp.match_player_f4_lv = br.ReadInt32();
		temp.match_player_f4 = br.ReadInt32();
		temp.match_player_m1_lv = br.ReadInt32();
		temp.match_player_m1 = br.ReadInt32();
		temp.match_player_m2_lv = br.ReadInt32();
		temp.match_player_m2 = br.ReadInt32();
		temp.match_player_m3_lv = br.ReadInt32();
		temp.match_player_m3 = br.ReadInt32();
		temp.match_player_m4_lv = br.ReadInt32();
		temp.match_player_m4 = br.ReadInt32();
		temp.match_player_d1_lv = br.ReadInt32();
		temp.match_player_d1 = br.ReadInt32();
		temp.match_player_d2_lv = br.ReadInt32();
		temp.match_player_d2 = br.ReadInt32();
		temp.match_player_d3_lv = br.ReadInt32();
		temp.match_player_d3 = br.ReadInt32();
		temp.match_player_d4_lv = br.ReadInt32();
		temp.match_player_d4 = br.ReadInt32();
		temp.match_player_g_lv = br.ReadInt32();
		temp.match_player_g = br.ReadInt32();
		temp.match_reward = br.ReadInt32();
		temp.match_goal_reward_lv = br.ReadInt32();
		temp.match_goal_reward = br.ReadInt32();
		temp.match_item_id = br.ReadInt32();
		temp.match_open = br.ReadInt32();
		temp.match_time_boost = br.ReadSingle();
		temp.match_number = br.ReadInt32();
		temp.match_req_bp = br.ReadInt32();
		temp.match_player_exp = br.ReadInt32();
		temp.match_difficulty = br.ReadInt32();

		for( int i = 0; i < temp.C2MatchConditionList.Length; ++i )
		{
			temp.C2MatchConditionList[i].condition		  = br.ReadInt32(); 
			temp.C2MatchConditionList[i].condition_value1 = br.ReadInt32();
			temp.C2MatchConditionList[i].condition_value2 = br.ReadInt32();
		}
		return temp;
	}

	/// <summary>
	/// Same as C2MatchA.Write, and hidden in the same way: it only runs when the call is made
	/// through a C2MatchB-typed reference.
	/// </summary>
	public void Write( BinaryWriter bw )
	{ 
		bw.Write(match_id);
		bw.Write(match_na_id);
		bw.Write(match_background);
		bw.Write(match_weather);
		bw.Write((int)match_type);
		bw.Write(match_req_st);
		bw.Write(match_enemy_sp);
		bw.Write(match_gold);
		bw.Write(match_exp);
		bw.Write(match_score);
		bw.Write(match_tactics_type);
		bw.Write(match_player_ace_skill);
		bw.Write(match_skill_lv);
		bw.Write(match_player_ace);
		bw.Write(match_player_f1_lv);
		bw.Write(match_player_f1);
		bw.Write(match_player_f2_lv);
		bw.Write(match_player_f2);
		bw.Write(match_player_f3_lv);
		bw.Write(match_player_f3);
		bw.Write(match_player_f4_lv);
		bw.Write(match_player_f4);
		bw.Write(match_player_m1_lv);
		bw.Write(match_player_m1);
		bw.Write(match_player_m2_lv);
		bw.Write(match_player_m2);
		bw.Write(match_player_m3_lv);
		bw.Write(match_player_m3);
		bw.Write(match_player_m4_lv);
		bw.Write(match_player_m4);
		bw.Write(match_player_d1_lv);
		bw.Write(match_player_d1);
		bw.Write(match_player_d2_lv);
		bw.Write(match_player_d2);
		bw.Write(match_player_d3_lv);
		bw.Write(match_player_d3);
		bw.Write(match_player_d4_lv);
		bw.Write(match_player_d4);
		bw.Write(match_player_g_lv);
		bw.Write(match_player_g);
		bw.Write(match_reward);
		bw.Write(match_goal_reward_lv);
		bw.Write(match_goal_reward);
		bw.Write(match_item_id);
		bw.Write(match_open);
		bw.Write(match_time_boost);
		bw.Write(match_number);
		bw.Write(match_req_bp);
		bw.Write(match_player_exp);
		bw.Write(match_difficulty);

		for( int i = 0; i < C2MatchConditionList.Length; ++i )
		{
			bw.Write(C2MatchConditionList[i].condition);
			bw.Write(C2MatchConditionList[i].condition_value1);
			bw.Write(C2MatchConditionList[i].condition_value2);
		}
	}
}

/// <summary>
/// Holds C2MatchB rows, keyed by match_id.
/// </summary>
public class C2MatchBs : IDataList<C2MatchB,int> 
{
	public C2MatchBs()
	{
	}
	public List<C2MatchB> DataList {get;set;}
}






/// <summary>
/// Five 4-byte values, so each record is exactly 20 bytes, with creward_index as the key.
/// </summary>
public class CReward : IData<int>
{
	public CReward()
	{
	}
	public int creward_index {get;set;}
	public eMissionRewardType creward_content{get;set;}
	public int creward_value{get;set;}
	public int creward_min{get;set;}
	public int creward_max{get;set;}
	public int Key{ get{ return creward_index; } }

	public void Write( BinaryWriter bw )
	{ 
		bw.Write(creward_index);
		// The reward type is stored as its int value. Read casts it back without checking the
		// range.
		bw.Write((int)creward_content);
		bw.Write(creward_value);
		bw.Write(creward_min);
		bw.Write(creward_max);
	}
	/// <summary>
	/// Consumes the five values in Write's order.
	/// </summary>
	public static CReward Read( BinaryReader br )
	{
		return new CReward(){
creward_index = br.ReadInt32(),
creward_content = (eMissionRewardType)br.ReadInt32(),
creward_value = br.ReadInt32(),
creward_min = br.ReadInt32(),
creward_max = br.ReadInt32(),
				}
				;
	}
}

/// <summary>
/// Holds CReward rows, keyed by creward_index.
/// </summary>
public class CRewards : IDataList<CReward,int> 
{
	public CRewards()
	{
	}
	public List<CReward> DataList {get;set;}
}
/// <summary>
/// Has no Read or Write here. Key is chero_season, not chero_id, so two rows for the same season
/// share a key.
/// </summary>
public class CHero : IData<int>
{
	public CHero()
	{
	}
	public int chero_season {get;set;}
	public int chero_lv{get;set;}
	public int chero_id{get;set;}
	public int Key { get{ return chero_season; } }
}

/// <summary>
/// Holds CHero rows, keyed by season.
/// </summary>
public class CHeros : IDataList<CHero,int> 
{
	public CHeros()
	{
	}
	public List<CHero> DataList {get;set;}
}
/// <summary>
/// An int index, an int id and a text id held as a Symbol. The record is 8 bytes plus the
/// length-prefixed string.
/// </summary>
public class LtCharacter : IData<int>
{
	public LtCharacter()
	{
	}
	public int Lt_character_index {get;set;}
	public int Lt_character_id{get;set;}
	/// <summary>
	/// Each set wraps the string in a new Symbol. Each get converts it back through GetStrSafe, so
	/// reads always pass through the Symbol.
	/// </summary>
	public string Lt_character_text_id{ get{return Lt_character_text_id_Symbol.GetStrSafe();} set{Lt_character_text_id_Symbol = new Symbol(value);} }
	/// <summary>
	/// The private setter means the Symbol can only be replaced through the string property.
	/// </summary>
	public Symbol Lt_character_text_id_Symbol { get; private set; }
	public int Key { get{ return Lt_character_index; } }

	/// <summary>
	/// The text goes out through the string getter, so what is written is GetStrSafe's result.
	/// </summary>
	public void Write( BinaryWriter bw )
	{ 
		bw.Write(Lt_character_index);
		bw.Write(Lt_character_id);
		bw.Write(Lt_character_text_id);
	}
	/// <summary>
	/// ReadString feeds the string setter, which builds the Symbol.
	/// </summary>
	public static LtCharacter Read( BinaryReader br )
	{
		return new LtCharacter(){
Lt_character_index = br.ReadInt32(),
Lt_character_id = br.ReadInt32(),
Lt_character_text_id = br.ReadString(),
				}
				;
	}
}

public class LtCharacters : IDataList<LtCharacter,int> 
{
	public LtCharacters()
	{
	}
	public List<LtCharacter> DataList {get;set;}
}
/// <summary>
/// Three 4-byte values per record, 12 bytes, keyed by Gold_id.
/// </summary>
public class Gold : IData<int>
{
	public Gold()
	{
	}
	public int Gold_id {get;set;}
	public int Gold_number{get;set;}
	public int Gold_price{get;set;}
	public int Key { get{ return Gold_id; } }

	public void Write( BinaryWriter bw )
	{ 
		bw.Write(Gold_id);
		bw.Write(Gold_number);
		bw.Write(Gold_price);
	}
	/// <summary>
	/// Reads in the same order Write emits: id, number, price.
	/// </summary>
	public static Gold Read( BinaryReader br )
	{
		return new Gold(){
Gold_id = br.ReadInt32(),
Gold_number = br.ReadInt32(),
Gold_price = br.ReadInt32(),
				}
				;
	}
}

public class Golds : IDataList<Gold,int> 
{
	public Golds()
	{
	}
	public List<Gold> DataList {get;set;}
}
/// <summary>
/// Shop item row. Several values are persisted, and the flags below are computed from crystal_type
/// or crystal_package_id on each access.
/// </summary>
public class crystal : IData<int>
{
	public crystal()
	{
	}
	public int crystal_id {get;set;}
	/// <summary>
	/// Backed by crystal_text_id_Symbol, which has a public setter, unlike the price Symbol below.
	/// </summary>
	public string crystal_text_id{ get{return crystal_text_id_Symbol.GetStrSafe();} set{crystal_text_id_Symbol = new Symbol(value);} }
	public Symbol crystal_text_id_Symbol { get; set; }
	public int crystal_package_id{get;set;}
	public int crystal_beginner_id{get;set;}
	public string crystal_product {get;set;}
	public string crystal_product_lebi {get;set;}
	public int crystal_type {get;set;}
	public string crystal_price_text{ get{return crystal_price_text_Symbol.GetStrSafe();} set{crystal_price_text_Symbol = new Symbol(value);} }
	public Symbol crystal_price_text_Symbol { get; private set; }
	public string crystal_product_iOS {get;set;}
	public string crystal_price_iOS {get;set;}
	/// <summary>
	/// The formatted iOS price is not read or written, so it is empty after Read until something
	/// assigns it.
	/// </summary>
	public string crystal_price_iOS_formattedString {get;set;}

	/// <summary>
	/// The choice between crystal_product_lebi and crystal_product is made on every get from the
	/// purchase manager singleton's flag, so the result can change if that flag changes.
	/// </summary>
	public string product_id
	{
		get { return SingletonBehaviour<C2SInAppPurchaseManager>.Instance.IsBillingTargetLebi ? crystal_product_lebi : crystal_product; }
	}
	/// <summary>
	/// Each type flag tests one distinct crystal_type value (1 to 6, and 8 below), so at most one
	/// of them is true. A type outside that set makes all of them false.
	/// </summary>
	public bool IsNormalCashItem
	{
		get { return crystal_type == 1; }
	}
	public bool IsPackageItem
	{
		get { return crystal_type == 2; }
	}
	public bool IsGiftBox
	{
		get { return crystal_type == 3; }
	}
	public bool IsBeginnerPackage
	{
		get { return crystal_type == 4; }
	}
	public bool IsBonusPackage
	{
		get { return crystal_type == 5; }
	}
	public bool IsDailyPackage
	{
		get { return crystal_type == 6; }
	}
	/// <summary>
	/// The answer depends on crystal_package_id, as decided by MsgBoxMonthlyPackage, not on
	/// crystal_type.
	/// </summary>
	public bool IsMonthlyPackage
	{
		get { return MsgBoxMonthlyPackage.IsMonthlyPackage(crystal_package_id); }
	}
	/// <summary>
	/// This tests crystal_package_id against 12, not crystal_type, so it can be true alongside any
	/// type flag.
	/// </summary>
	public bool Is1YearPackage
	{
		get { return crystal_package_id == 12; }
	}
	public bool Is30DaysPackage
	{
		get { return crystal_type == 8; }
	}
	/// <summary>
	/// Like IsMonthlyPackage, the answer depends on package id and is delegated to
	/// MsgBoxReleasePackage.
	/// </summary>
	public bool IsReleasePackage
	{
		get { return MsgBoxReleasePackage.IsReleasePackage(crystal_package_id); }
	}
	/// <summary>
	/// True only if the formatted price is non-null and non-empty. That is never the case straight
	/// after Read.
	/// </summary>
	public bool IsiOSPriceLoaded
	{
		get { return crystal_price_iOS_formattedString != null && crystal_price_iOS_formattedString.Length > 0; }
	}
	public int Key{ get{ return crystal_id; } }

	/// <summary>
	/// Orders items ascending by crystal_id. Example: ids 3 and 5 give -1, and 5 and 3 give 1. A
	/// null other throws NullReferenceException.
	/// </summary>
	public int CompareSortOrder( crystal other )
	{
		if( crystal_id == other.crystal_id ) return 0;
		return crystal_id < other.crystal_id ? -1 : 1;
	}

	/// <summary>
	/// The wire order differs from the declaration order: price_text sits between beginner_id and
	/// product, and type between product and product_lebi. The plain string fields must be non-null
	/// or BinaryWriter throws.
	/// </summary>
	public void Write( BinaryWriter bw )
	{ 
		bw.Write(crystal_id);
		bw.Write(crystal_text_id);
		bw.Write(crystal_package_id);
		bw.Write(crystal_beginner_id);
		bw.Write(crystal_price_text);
		bw.Write(crystal_product);
		bw.Write(crystal_type);
		bw.Write(crystal_product_lebi);
		bw.Write(crystal_price_iOS);
		bw.Write(crystal_product_iOS);
	}
	/// <summary>
	/// Consumes fields in exactly Write's order. Both Symbol-backed strings are set through their
	/// string setters, which create the Symbols.
	/// </summary>
	public static crystal Read( BinaryReader br )
	{
		return new crystal(){
crystal_id = br.ReadInt32(),
crystal_text_id = br.ReadString(),
crystal_package_id = br.ReadInt32(),
crystal_beginner_id = br.ReadInt32(),
crystal_price_text = br.ReadString(),
crystal_product = br.ReadString(),
crystal_type = br.ReadInt32(),
crystal_product_lebi = br.ReadString(),
crystal_price_iOS = br.ReadString(),
crystal_product_iOS = br.ReadString(),
				}
				;
	}
}

/// <summary>
/// Holds crystal rows, keyed by crystal_id.
/// </summary>
public class crystals : IDataList<crystal,int> 
{
	public crystals()
	{
	}
	public List<crystal> DataList {get;set;}
}
