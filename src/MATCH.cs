/*
 * Holds battle (match) records that are written to and read back from a binary stream, plus list
 * containers for each record type. Match carries the shared fields. SMatch, HMatch, H2Match and
 * RMatch derive from it, and each has its own Write and static Read pair. MatchMarket is a
 * separate small record keyed by its own id. BinaryWriter and BinaryReader store no field names,
 * so each Read must consume exactly the types and order its matching Write produced. Adding,
 * removing or reordering a field means changing both methods of that pair and regenerating any
 * existing data.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 戦闘
/// </summary>
public class Match : IData<int>
{
	/// <summary>
	/// The empty constructor lets the static Read methods build instances through object
	/// initializers, where each property is set in the order it is listed.
	/// </summary>
	public Match(){}

	//戦闘ID
	public int match_id{get;set;}
	
	//戦闘共通ID
	public int match_base_id{get;set;}
	
	/// <summary>
	/// Falls back to the record's own id when no shared id is set. For example, with match_id 1201
	/// and match_base_id 0 it returns 1201, and with match_base_id 1200 it returns 1200. Layouts
	/// that never store match_base_id (SMatch, RMatch) leave it at 0, so for them this always
	/// equals match_id.
	/// </summary>
	public int MatchBaseID{get{return (match_base_id != 0)? match_base_id : match_id;}}

	//名前ID
	public string match_na_id
	{
	    // The string itself is not kept; the getter returns the stored Symbol's text through
	    // GetStrSafe.
	    get { return match_na_id_Symbol.GetStrSafe(); }
	    // Every assignment, including the one made in Read, builds a new Symbol from the given
	    // string and replaces the previous one.
	    set { this.match_na_id_Symbol = new Symbol( value ); }
	}
	
	/// <summary>
	/// The setter is private, so the Symbol can only be replaced by assigning match_na_id.
	/// </summary>
	public Symbol match_na_id_Symbol { get; private set; }
	
	//戦闘タイプ
	public eMatchType match_type{get;set;}
	
	//戦闘概要
	public string match_notice{get;set;}
	
	//戦闘背景
	public string match_background{get;set;}
	
	//戦闘天気
	public int match_weather{get;set;}
	
	//必要ST
	public int match_req_st{get;set;}
	
	//敵強さ
	public int match_enemy_sp{get;set;}
	
	//獲得ゴールド
	public int match_gold{get;set;}
	
	//獲得経験値
	public int match_exp{get;set;}

	//獲得力量点
	public int match_score{get;set;}
	
	//先攻敵陣形
	public int match_tactics_type{get;set;}

//プレイヤー

	//プレイヤー監督スキル
	public int match_player_ace_skill{get;set;}
	
	//プレイヤー監督スキルLv
	public int match_skill_lv{get;set;}
	
	//プレイヤー監督
	public int match_player_ace{get;set;}
	
	//プレイヤーFWLv1
	public int match_player_f1_lv{get;set;}
	
	//プレイヤーFW1
	public int match_player_f1{get;set;}
	
	//プレイヤーFWLv2
	public int match_player_f2_lv{get;set;}
	
	//プレイヤーFW2
	public int match_player_f2{get;set;}
	
	//プレイヤーFWLv3
	public int match_player_f3_lv{get;set;}
	
	//プレイヤーFW3
	public int match_player_f3{get;set;}
	
	//プレイヤーFWLv4
	public int match_player_f4_lv{get;set;}
	
	//プレイヤーFW4
	public int match_player_f4{get;set;}
	
	//プレイヤーMFLv1
	public int match_player_m1_lv{get;set;}
	
	//プレイヤーMF1
	public int match_player_m1{get;set;}
	
	//プレイヤーMFLv2
	public int match_player_m2_lv{get;set;}
	
	//プレイヤーMF2
	public int match_player_m2{get;set;}
	
	//プレイヤーMFLv3
	public int match_player_m3_lv{get;set;}
	
	//プレイヤーMF3
	public int match_player_m3{get;set;}
	
	//プレイヤーMFLv4
	public int match_player_m4_lv{get;set;}
	
	//プレイヤーMF4
	public int match_player_m4{get;set;}
	
	//プレイヤーDFLv1
	public int match_player_d1_lv{get;set;}
	
	//プレイヤーDF1
	public int match_player_d1{get;set;}
	
	//プレイヤーDFLv2
	public int match_player_d2_lv{get;set;}
	
	//プレイヤーDF2
	public int match_player_d2{get;set;}
	
	//プレイヤーDFLv3
	public int match_player_d3_lv{get;set;}
	
	//プレイヤーDF3
	public int match_player_d3{get;set;}
	
	//プレイヤーDFLv4
	public int match_player_d4_lv{get;set;}
	
	//プレイヤーDF4
	public int match_player_d4{get;set;}
	
	//プレイヤーGKLv
	public int match_player_g_lv{get;set;}

	//プレイヤーGK
	public int match_player_g{get;set;}

//報酬

	//ドロップアイテムID
	public int match_reward{get;set;}
	
	//最低目標フォーメーション
	public int match_goal_reward_lv{get;set;}
	
	//最低目標ドロップアイテムID
	public int match_goal_reward{get;set;}
	
	//ドロップ選手
	public int match_item_id{get;set;}
	
	/// <summary>
	/// This is the only float in the record. It is written with BinaryWriter.Write(float) and must
	/// be read back with ReadSingle (4 bytes), not ReadInt32.
	/// </summary>
	public float match_time_boost{get;set;}

	//機能開放時の表示期間
	public int match_open{get;set;}
	
	/// <summary>
	/// Virtual so that subclasses can report their own mode: HMatch returns CHALLENGE and H2Match
	/// returns HELL, while Match, SMatch and RMatch return NORMAL.
	/// </summary>
	public virtual eSTORYMODE GetMatchStoryMode() { return eSTORYMODE.NORMAL; }

	/// <summary>
	/// Satisfies IData&lt;int&gt;. The record's key is match_id, not match_base_id.
	/// </summary>
	public int Key{get {return match_id;}}
	/// <summary>
	/// Stream order follows this method, not the order the properties are declared in. For example,
	/// match_open is written before match_time_boost, and match_notice is not part of this layout
	/// at all, so it is null after Read. BinaryWriter.Write(string) throws on a null string, so
	/// match_na_id and match_background must be set before writing. match_type is cast to int so
	/// the enum takes 4 bytes.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(match_id);
		bw.Write(match_base_id);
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
	}

	/// <summary>
	/// Object initializer members run top to bottom, so the listed order is the read order and must
	/// mirror Match.Write exactly. A stream that ends early makes the reader throw
	/// EndOfStreamException partway through, and no object is returned.
	/// </summary>
	public static Match Read(BinaryReader br)
	{
		return new Match()
		{
			match_id = br.ReadInt32(),
			match_base_id = br.ReadInt32(),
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
		};
	}
}


/// <summary>
/// 戦闘管理
/// </summary>
public class Matchs : IDataList<Match, int>
{
	/// <summary>
	/// Container for Match records, used through IDataList&lt;Match, int&gt;.
	/// </summary>
	public Matchs() {}

	/// <summary>
	/// Not initialized here, so DataList is null until a caller assigns a list.
	/// </summary>
	public List<Match> DataList { get; set; }
}

/// <summary>
/// 戦闘
/// </summary>
public class SMatch : Match
{
	/// <summary>
	/// Stores a different layout from Match. match_base_id is omitted, and chapter_id and
	/// match_notice follow match_na_id. Five extra ints are appended after match_time_boost.
	/// </summary>
	public SMatch(){}

	//章ID
	public int chapter_id{get;set;}

	//連敗時ボーナス可否
	public int match_lose_bonus_skill{get;set;}
	
	//連敗時ボーナス倍率
	public int match_lose_bonus_number{get;set;}
	
	//ボーナス分獲得量
	public int match_lose_bonus_accumulate{get;set;}
	
	//条件設定の有無
	public int match_limit_type{get;set;}
	
	//最低限必要なレベル
	public int match_limit_value{get;set;}
	
	/// <summary>
	/// Declared with the same signature instead of overriding Match.Write, which is not virtual. A
	/// call made through a Match-typed reference therefore runs the base layout, not this one.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		// match_base_id is never written in this layout, so after Read it stays 0.
		bw.Write(match_id);
		bw.Write(match_na_id);
		bw.Write(chapter_id);
		// match_notice is a string in this layout and must be non-null for
		// BinaryWriter.Write(string).
		bw.Write(match_notice);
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
		// The float sits between the shared fields and the appended SMatch-only ints. Moving it
		// would shift every later read by its 4 bytes.
		bw.Write(match_time_boost);
		bw.Write(match_lose_bonus_skill);
		bw.Write(match_lose_bonus_number);
		bw.Write(match_lose_bonus_accumulate);
		bw.Write(match_limit_type);
		bw.Write(match_limit_value);
	}

	/// <summary>
	/// Mirrors SMatch.Write field for field, starting with match_id, match_na_id and chapter_id.
	/// Using Match.Read on this data would misread from the second field on, because Match expects
	/// match_base_id there.
	/// </summary>
	public static SMatch Read(BinaryReader br)
	{
		return new SMatch()
		{
			match_id = br.ReadInt32(),
			match_na_id = br.ReadString(),
			chapter_id = br.ReadInt32(),
			match_notice = br.ReadString(),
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
			match_lose_bonus_skill = br.ReadInt32(),
			match_lose_bonus_number = br.ReadInt32(),
			match_lose_bonus_accumulate = br.ReadInt32(),
			match_limit_type = br.ReadInt32(),
			match_limit_value = br.ReadInt32(),
		};
	}
}

/// <summary>
/// 戦闘管理
/// </summary>
public class SMatchs : IDataList<SMatch, int>
{
	/// <summary>
	/// Container for SMatch records. DataList is null until assigned.
	/// </summary>
	public SMatchs() {}

	public List<SMatch> DataList { get; set; }
}

/// <summary>
/// 戦闘
/// </summary>
public class HMatch : Match
{
	/// <summary>
	/// Adds no fields. It differs from Match only in the story mode it reports.
	/// </summary>
	public HMatch(){}

	/// <summary>
	/// Calls made through a Match reference reach this override, because the base method is
	/// virtual.
	/// </summary>
	public override eSTORYMODE GetMatchStoryMode() { return eSTORYMODE.CHALLENGE; }

	/// <summary>
	/// Produces the same byte layout as Match.Write, so the two formats can read each other's data.
	/// It hides the base method rather than overriding it, so the static type of the reference
	/// decides which one runs.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(match_id);
		bw.Write(match_base_id);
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
	}

	/// <summary>
	/// Reads the same sequence as Match.Read but returns an HMatch, so GetMatchStoryMode on the
	/// result reports CHALLENGE.
	/// </summary>
	public static HMatch Read(BinaryReader br)
	{
		return new HMatch()
		{
			match_id = br.ReadInt32(),
			match_base_id = br.ReadInt32(),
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
		};
	}
}

/// <summary>
/// 戦闘管理
/// </summary>
public class HMatchs : IDataList<HMatch, int>
{
	/// <summary>
	/// Container for HMatch records. DataList is null until assigned.
	/// </summary>
	public HMatchs() {}

	public List<HMatch> DataList { get; set; }
}

/// <summary>
/// 戦闘
/// </summary>
public class H2Match : Match
{
	/// <summary>
	/// Like HMatch, it adds no fields and shares Match's byte layout.
	/// </summary>
	public H2Match(){}

	/// <summary>
	/// Overrides the virtual base method, so any Match reference to this object reports HELL.
	/// </summary>
	public override eSTORYMODE GetMatchStoryMode() { return eSTORYMODE.HELL; }

	/// <summary>
	/// Same field sequence as Match.Write and HMatch.Write. It hides rather than overrides the base
	/// method.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(match_id);
		bw.Write(match_base_id);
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
	}

	/// <summary>
	/// Reads the Match layout and returns an H2Match.
	/// </summary>
	public static H2Match Read(BinaryReader br)
	{
		return new H2Match()
		{
			match_id = br.ReadInt32(),
			match_base_id = br.ReadInt32(),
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
		};
	}
}

/// <summary>
/// 戦闘管理
/// </summary>
public class H2Matchs : IDataList<H2Match, int>
{
	/// <summary>
	/// Container for H2Match records. DataList is null until assigned.
	/// </summary>
	public H2Matchs() {}

	public List<H2Match> DataList { get; set; }
}

/// <summary>
/// レイド用
/// </summary>
public class RMatch : Match
{
	/// <summary>
	/// Uses a layout without match_base_id or match_notice. Two ints, match_supporter and
	/// match_hero, are appended after match_time_boost.
	/// </summary>
	public RMatch(){}

	//レイド選手
	public int match_supporter{get;set;}

	//出場選手
	public int match_hero{get;set;}
	
	/// <summary>
	/// Sets all thirteen slot levels (four FW, four MF, four DF and the GK) to one level, but only
	/// for slots whose level is currently positive. For example, with lv 30, match_player_f1_lv 5
	/// becomes 30, while match_player_f2_lv 0 stays 0. A negative level also becomes 0. The player
	/// id fields and match_skill_lv are not changed. Calling it again with a new positive lv
	/// replaces the previous level, but after a call with lv 0 every slot is 0 and later calls
	/// leave them at 0.
	/// </summary>
	public void SetRaidLv(int lv)
	{
		match_player_f1_lv = (match_player_f1_lv > 0) ? lv : 0;
		match_player_f2_lv = (match_player_f2_lv > 0) ? lv : 0;
		match_player_f3_lv = (match_player_f3_lv > 0) ? lv : 0;
		match_player_f4_lv = (match_player_f4_lv > 0) ? lv : 0;
		match_player_m1_lv = (match_player_m1_lv > 0) ? lv : 0;
		match_player_m2_lv = (match_player_m2_lv > 0) ? lv : 0;
		match_player_m3_lv = (match_player_m3_lv > 0) ? lv : 0;
		match_player_m4_lv = (match_player_m4_lv > 0) ? lv : 0;
		match_player_d1_lv = (match_player_d1_lv > 0) ? lv : 0;
		match_player_d2_lv = (match_player_d2_lv > 0) ? lv : 0;
		match_player_d3_lv = (match_player_d3_lv > 0) ? lv : 0;
		match_player_d4_lv = (match_player_d4_lv > 0) ? lv : 0;
		match_player_g_lv = (match_player_g_lv > 0) ? lv : 0;
	}

	/// <summary>
	/// Hides Match.Write rather than overriding it. The second field is match_na_id, not
	/// match_base_id, so this data cannot be read with Match.Read.
	/// </summary>
	public void Write(BinaryWriter bw)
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
		// The two RMatch-only fields come last, after the float.
		bw.Write(match_supporter);
		bw.Write(match_hero);
	}

	/// <summary>
	/// Mirrors RMatch.Write. match_base_id is never read, so it stays 0 and MatchBaseID returns
	/// match_id.
	/// </summary>
	public static RMatch Read(BinaryReader br)
	{
		return new RMatch()
		{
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
			match_supporter = br.ReadInt32(),
			match_hero = br.ReadInt32()
		};
	}
}

/// <summary>
/// 戦闘管理
/// </summary>
public class RMatchs : IDataList<RMatch, int>
{
	/// <summary>
	/// Container for RMatch records. DataList is null until assigned.
	/// </summary>
	public RMatchs() {}

	public List<RMatch> DataList { get; set; }
}

/// <summary>
/// 戦闘(市場)
/// </summary>
public class MatchMarket : IData<int>
{
	/// <summary>
	/// Not derived from Match and shares none of its layout. It stores two ints followed by two
	/// strings.
	/// </summary>
	public MatchMarket(){}

	//市場用ID
	public int market_id{get;set;}
	
	//戦闘ID
	public int market_match_id{get;set;}
	
	//市場レベル
	public string market_level
	{
	    // As with match_na_id, only the Symbol is stored, and the getter returns its text through
	    // GetStrSafe.
	    get { return market_level_Symbol.GetStrSafe(); }
	    set { this.market_level_Symbol = new Symbol( value ); }
	}
	
	/// <summary>
	/// Replaced only through the market_level setter, because the setter is private.
	/// </summary>
	public Symbol market_level_Symbol { get; private set; }
	
	//ワーニング
	public string market_caution
	{
	    // Uses the same Symbol pattern as market_level, and each assignment replaces
	    // market_caution_Symbol.
	    get { return market_caution_Symbol.GetStrSafe(); }
	    set { this.market_caution_Symbol = new Symbol( value ); }
	}
	
	public Symbol market_caution_Symbol { get; private set; }

	/// <summary>
	/// The key is market_id, so several records can share the same market_match_id.
	/// </summary>
	public int Key{get {return market_id;}}
	/// <summary>
	/// Both strings are written length-prefixed after the two ints, and each must be non-null for
	/// BinaryWriter.Write(string).
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(market_id);
		bw.Write(market_match_id);
		bw.Write(market_level);
		bw.Write(market_caution);
	}

	/// <summary>
	/// Reads two ints and then two strings in the order Write produced them. The string reads go
	/// through the property setters, which build new Symbols.
	/// </summary>
	public static MatchMarket Read(BinaryReader br)
	{
		return new MatchMarket()
		{
			market_id = br.ReadInt32(),
			market_match_id = br.ReadInt32(),
			market_level = br.ReadString(),
			market_caution = br.ReadString(),
		};
	}
}
