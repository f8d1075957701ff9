/*
 * Builds and decodes binary network packets for club PvP matches, club weather, club items and
 * balls, board deck views and suit equip and enchant. Each CS_ request class stamps its command
 * and its marshaled size into msgBase in its constructor, and WriteArray hands its fields to
 * CNetConverter.WriteFields in declaration order. Each SC_ response class and each shared record
 * has a static Parse that reads its fields from a BinaryReader in the same order as the declared
 * layout. Nested records are read by calling their own Parse in sequence. Every fixed-size array
 * is read with a constant count equal to its SizeConst, so a wrong count shifts every later field.
 * Parse returns a boxed object, which the caller casts back to the concrete type.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Sequential layout with Pack = 1 leaves no padding between fields, so the size set in the
/// constructor is the marshaled MsgBase size plus 8 bytes for bbs_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Match_BBS_Deck_View
{
	public MsgBase	msgBase;
	public Int64	bbs_sid;

	public CS_Match_BBS_Deck_View()
	{		
		msgBase.msg = MSG_COMMAND.CS_MATCH_BBS_DECK_VIEW;
		msgBase.size = Marshal.SizeOf(typeof(CS_Match_BBS_Deck_View));
	}

    /// <summary>
    /// The arguments follow declaration order, which is the same layout that Marshal.SizeOf
    /// measured for msgBase.size; adding a field means adding it here as well.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, bbs_sid);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Match_BBS_Deck_View
{
	public MsgBase	msgBase;
	public byte 				result;
	public byte 				team_ace_index;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
	public Card_Preview_Info[]	info;

	public SC_Match_BBS_Deck_View()
	{
	}

	/// <summary>
	/// Reads the header, result and team_ace_index, then always exactly 11 preview entries,
	/// whatever result holds. Each entry consumes as many bytes as Card_Preview_Info.Parse reads.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Match_BBS_Deck_View obj = new SC_Match_BBS_Deck_View();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		obj.team_ace_index = br.ReadByte();
		obj.info = new Card_Preview_Info[11];
		for(int i = 0; i < obj.info.Length; ++i)
		{
    		obj.info[i] = (Card_Preview_Info)Card_Preview_Info.Parse(br);
		}

		return obj;
	}
}

/// <summary>
/// Fixed 667-byte record: 4 + 40 + 2 + 4 + 600 + 3 + 1 + 1 + 4 + 4 + 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_Pvp_Member
{
    public Int32 				account_sid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
    public byte[] nickname;
    public short 				home_lv;
    public Int32				ace_player_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 600)]
    public byte[] 				introduce;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] country;
    public byte basic_skin_equip;
    public byte special_skin_equip;
    public Int32				ability;
    public Int32 				win_rate;
    public Int32 				remain_min;

    /// <summary>
    /// The reads follow field order exactly. nickname, introduce and country stay raw bytes and are
    /// decoded by the caller. At the end of the stream, BinaryReader.ReadBytes returns a shorter
    /// array, while ReadInt16 and ReadInt32 throw EndOfStreamException.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        Club_Pvp_Member club_simple_info = new Club_Pvp_Member();

        club_simple_info.account_sid = br.ReadInt32();
        club_simple_info.nickname = br.ReadBytes(40);
        club_simple_info.home_lv = br.ReadInt16();
        club_simple_info.ace_player_id = br.ReadInt32();
        club_simple_info.introduce = br.ReadBytes(600);
        club_simple_info.country = br.ReadBytes(3);
        club_simple_info.basic_skin_equip = br.ReadByte();
        club_simple_info.special_skin_equip = br.ReadByte();
        club_simple_info.ability = br.ReadInt32();
        club_simple_info.win_rate = br.ReadInt32();
        club_simple_info.remain_min = br.ReadInt32();

        return club_simple_info;
    }
}

/// <summary>
/// Fixed 110-byte record: 4 + 40 + 2 + 3 + 4 + 1 + 1 + 1 + 4 + 4 + 1 + 1, plus 11 × 4 for pos_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_Pvp_Matching_Player
{
	public Int32				account_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
	public byte[]				nickname;
	public short				home_lv;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
	public byte[]							country;
	public Int32							ability;
	public byte								vsorder;
	public byte 							camp_sort;
	public byte								match_result;
	public Int32							ace_player_id;
	public Int32							ace_st_lv;
	public byte	 													basic_skin_equip;
	public byte	 													special_skin_equip;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Int32[]							pos_sid;

	public static object Parse(BinaryReader br)
	{
		Club_Pvp_Matching_Player club_simple_info = new Club_Pvp_Matching_Player();
		
		club_simple_info.account_sid = br.ReadInt32();
		club_simple_info.nickname = br.ReadBytes(40);
		club_simple_info.home_lv = br.ReadInt16();
		club_simple_info.country = br.ReadBytes(3);
		club_simple_info.ability = br.ReadInt32();
		club_simple_info.vsorder = br.ReadByte();
		club_simple_info.camp_sort = br.ReadByte();
		club_simple_info.match_result = br.ReadByte();
		club_simple_info.ace_player_id = br.ReadInt32();
		club_simple_info.ace_st_lv = br.ReadInt32();
        club_simple_info.basic_skin_equip = br.ReadByte();
        club_simple_info.special_skin_equip = br.ReadByte();
        // pos_sid always gets 11 entries and comes last in the record, after the two skin bytes.
        club_simple_info.pos_sid = new Int32[11];
		for(int i = 0; i < club_simple_info.pos_sid.Length; ++i)
		{
			club_simple_info.pos_sid[i] = br.ReadInt32();
		}
		
		return club_simple_info;
	}


}

/// <summary>
/// A 93-byte fixed header (4 + 4 + 1 + 1 + 1 + 5 + 4 + 60 + 4 + 5 + 4) is followed by 10 player
/// records of 110 bytes each, 1193 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_Pvp_MatchInfo
{
	public Int32							score;
	public Int32							win_rate;

	public byte								weather;
	public byte								weather_cnt;
	public byte								match_status;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public byte[]							invest;
	public Int32							enemy_club_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=60)]
	public byte[]							enemy_club_name;
	public Int32							enemy_club_emblem;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public byte[]							enemy_club_invest;
	public Int32							enemy_club_rank;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
	public Club_Pvp_Matching_Player		[]	match_player;

	public static object Parse(BinaryReader br)
	{
		Club_Pvp_MatchInfo club_info = new Club_Pvp_MatchInfo();
		
		club_info.score = br.ReadInt32();
		club_info.win_rate = br.ReadInt32();
		club_info.weather = br.ReadByte();
		club_info.weather_cnt = br.ReadByte();
		club_info.match_status = br.ReadByte();
		// invest and enemy_club_invest are each 5 raw bytes. They sit on either side of the enemy
		// club id, name and emblem, so this order must be kept.
		club_info.invest = br.ReadBytes(5);
		club_info.enemy_club_sid = br.ReadInt32();
		club_info.enemy_club_name = br.ReadBytes(60);
		club_info.enemy_club_emblem = br.ReadInt32();
		club_info.enemy_club_invest = br.ReadBytes(5);
		club_info.enemy_club_rank = br.ReadInt32();

		// All 10 player slots are parsed in order, and each one consumes 110 bytes from the
		// reader.
		club_info.match_player = new Club_Pvp_Matching_Player[10];
		for(int i = 0; i < club_info.match_player.Length; ++i)
		{
			club_info.match_player[i] = (Club_Pvp_Matching_Player)Club_Pvp_Matching_Player.Parse(br);
		}
		
		return club_info;
	}
}


/// <summary>
/// Fixed 48-byte record: id and level, then the option arrays.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Item_Simple_Info
{
	public Int32 	id;
	public Int32 	level;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public Int32[] 		option_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public Int32[] 		option_value;
	
	public static object Parse(BinaryReader br)
	{
		Item_Simple_Info obj = new Item_Simple_Info();
		
		obj.id = br.ReadInt32();
		obj.level = br.ReadInt32();
		// The wire holds all five option ids as one block, followed by all five option values as a
		// second block. They are not interleaved as id/value pairs, so index i in one array lines
		// up with index i in the other.
		obj.option_id = new Int32[5];
		for(int i=0; i<5; ++i)
		{
			obj.option_id[i] = br.ReadInt32();
		}
		obj.option_value = new Int32[5];
		for(int i=0; i<5; ++i)
		{
			obj.option_value[i] = br.ReadInt32();
		}
		
		return obj;
	}
}

/// <summary>
/// Fixed 279-byte record: 39 bytes of scalars and small arrays, followed by five 48-byte items.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Card_Pvp
{
	public Int32 		inven_sid;
	public Int32 		player_id;
	public ushort 		player_lv;
	public byte 		st_lv;
	public ushort 		skill_lv;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public byte[] 		passive_skill;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public ushort[] 	plus;
	public Int32 		clover;
	public Int32 		love;
	public byte 		basic_skin_equip;
	public byte 		special_skin_equip;
	public Int32 		suit_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public Item_Simple_Info[] 	item;
	
	public static object Parse(BinaryReader br)
	{
		Card_Pvp obj = new Card_Pvp();
		
		obj.inven_sid = br.ReadInt32();
		obj.player_id = br.ReadInt32();
		obj.player_lv = br.ReadUInt16();
		obj.st_lv = br.ReadByte();
		obj.skill_lv = br.ReadUInt16();
		// passive_skill is four single bytes, while plus is four UInt16 values (8 bytes), read one
		// by one in the loop below.
		obj.passive_skill = br.ReadBytes(4);
		obj.plus = new ushort[4];
		for(int i = 0; i < 4; ++i)
		{
			obj.plus[i] = br.ReadUInt16();
		}
		obj.clover = br.ReadInt32();
		obj.love = br.ReadInt32();
		obj.basic_skin_equip = br.ReadByte();
		obj.special_skin_equip = br.ReadByte();
		obj.suit_id = br.ReadInt32();
		obj.item = new Item_Simple_Info[5];
		for(int i = 0; i < 5; ++i)
		{
			obj.item[i] = (Item_Simple_Info)Item_Simple_Info.Parse(br);
		}
		
		return obj;
	}
}

/// <summary>
/// Fixed 80-byte record: 4 + 4 + 60 + 8 + 4. Here score is an Int64.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClubPvp_Rank
{
    public Int32	rank;
    public Int32	club_sid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
    public byte[]	club_name;
    public Int64	score;
    public Int32	emblem; 
	
	public static object Parse(BinaryReader br)
	{
		ClubPvp_Rank obj = new ClubPvp_Rank();
		
		obj.rank = br.ReadInt32();
		obj.club_sid = br.ReadInt32();
		obj.club_name = br.ReadBytes(60);
		obj.score = br.ReadInt64();
		obj.emblem = br.ReadInt32();

		return obj;
	}
}

/// <summary>
/// Fixed 63-byte record: 4 + 40 + 2 + 4 + 3 + 1 + 1 + 4 + 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClubPvpMemRank
{
    public int account_sid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
    public byte[] nickname;
    public short home_lv;
    public int ace_player_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] country;
    public byte basic_skin_equip;
    public byte special_skin_equip;
    public int score;
    public int rank;
	
	public static object Parse(BinaryReader br)
	{
		ClubPvpMemRank obj = new ClubPvpMemRank();
		
		obj.account_sid = br.ReadInt32();
		obj.nickname = br.ReadBytes(40);
		obj.home_lv = br.ReadInt16();
		obj.ace_player_id = br.ReadInt32();
		obj.country = br.ReadBytes(3);
        obj.basic_skin_equip = br.ReadByte();
        obj.special_skin_equip = br.ReadByte();
		obj.score = br.ReadInt32();
		obj.rank = br.ReadInt32();

		return obj;
	}
}

/// <summary>
/// Same field layout as CS_Club_Pvp_Weather; the only difference is the command stamped into
/// msgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Weather
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	/// <summary>
	/// A single byte on the wire, so the marshaled size is the MsgBase size plus 5.
	/// </summary>
	public byte weather_type;

	public CS_Club_Weather()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_WEATHER;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Weather));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, weather_type);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Weather
{
	public MsgBase	msgBase;
	public byte 				result;

	public SC_Club_Weather()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Club_Weather obj = new SC_Club_Weather();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		
		return obj;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Info
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	
	public CS_Club_Pvp_Info()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Info));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
}

/// <summary>
/// After the header come 17 bytes of scalars (1 + 1 + 4 + 1 + 4 + 4 + 2) and then five 80-byte rank
/// entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Info
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.I1)]
	public Boolean	free_season;
	public byte		reward_ck;
	public Int32	mem_select_free_remain_second;
	public byte 	result_type;
	public Int32 	result;
	public Int32	season_remain;
	public Int16 	club_ball_reset_count;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst =5)]
	public ClubPvp_Rank[]	rank;

	public SC_Club_Pvp_Info()
	{
	}

    public static object Parse(BinaryReader br)
    {
        SC_Club_Pvp_Info obj = new SC_Club_Pvp_Info();
        obj.msgBase = (MsgBase)MsgBase.Parse(br);
        // MarshalAs I1 makes this bool one byte wide. Any nonzero byte reads as true; only 0 reads
        // as false.
        obj.free_season = 0 == br.ReadByte() ? false : true;
        obj.reward_ck = br.ReadByte();
        obj.mem_select_free_remain_second = br.ReadInt32();
        obj.result_type = br.ReadByte();
        obj.result = br.ReadInt32();
        obj.season_remain = br.ReadInt32();
        obj.club_ball_reset_count = br.ReadInt16();

        // Exactly five rank entries are always parsed, with no count field on the wire.
        obj.rank = new ClubPvp_Rank[5];
        for (int i = 0; i < obj.rank.Length; ++i )
        {
            obj.rank[i] = (ClubPvp_Rank)ClubPvp_Rank.Parse(br);
        }
		
		return obj;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Weather
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	public byte weather_type;

	public CS_Club_Pvp_Weather()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_WEATHER;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Weather));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, weather_type);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Weather
{
	public MsgBase	msgBase;
	public byte 	result;
	public Int64 	remain_cost;
	public byte 	weather_type;
	
	public SC_Club_Pvp_Weather()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Club_Pvp_Weather obj = new SC_Club_Pvp_Weather();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		obj.remain_cost = br.ReadInt64();
		obj.weather_type = br.ReadByte();
		
		return obj;
	}
}

/// <summary>
/// The marshaled size counts the four-slot array as 16 bytes, so the payload is the MsgBase size +
/// 4 + 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Setting
{
	public MsgBase	msgBase;
	public Int32 club_sid;

	/// <summary>
	/// 멤버의 계정번호
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
	public Int32[]	alliance_account_sid;

	
	public CS_Club_Pvp_Setting()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_SETTING;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Setting));
		
		// The constructor allocates the array so WriteArray always has four slots to pass; slots
		// the caller leaves unset stay 0. Assigning an array of a different length would no longer
		// match the size computed above.
		alliance_account_sid = new Int32[4];
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, alliance_account_sid);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Setting
{
	public MsgBase	msgBase;
	public byte 		result;

	public SC_Club_Pvp_Setting()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Club_Pvp_Setting obj = new SC_Club_Pvp_Setting();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();

		return obj;
	}
}

/// <summary>
/// Same field layout as CS_Club_Pvp_Match_Start; the only difference is the command stamped into
/// msgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Match_Start_Info
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	public Int32 alliance_account_sid;
	public Int32 enemy_team_account_sid;

	public CS_Club_Pvp_Match_Start_Info()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_MATCH_START_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Match_Start_Info));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, alliance_account_sid, enemy_team_account_sid);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Match_Start_Info
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst =11)]
    public Int32[]  alliance_pos_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst =11)]
    public Int32[]  enemy_pos_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst =11)]
    public Card_Pvp[]  alliance_deck;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst =11)]
	public Card_Pvp[]  enemy_deck;
	public Int32 	account_sid;
	/// <summary>
	/// 남은 쿨타임(초), 무한이면 Int32_MAX
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Int32[] 	reamin_cooltime;
	/// <summary>
	/// 남은 HP (%)
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Int32[] 	reamin_hp;

	public SC_Club_Pvp_Match_Start_Info()
	{
	}

    /// <summary>
    /// After the header the reads go: two 11-entry Int32 position arrays (88 bytes), two 11-card
    /// decks of 279 bytes each (6138 bytes), account_sid (4), then the 11-entry cooldown and HP
    /// arrays (88). That is 6318 bytes in all. All six arrays hold 11 entries in slot order.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        SC_Club_Pvp_Match_Start_Info obj = new SC_Club_Pvp_Match_Start_Info();
        obj.msgBase = (MsgBase)MsgBase.Parse(br);
        obj.alliance_pos_sid = new Int32[11];
        for(int i = 0; i < obj.alliance_pos_sid.Length; ++i)
        {
            obj.alliance_pos_sid[i] = br.ReadInt32();
        }
        obj.enemy_pos_sid = new Int32[11];
        for(int i = 0; i < obj.enemy_pos_sid.Length; ++i)
        {
            obj.enemy_pos_sid[i] = br.ReadInt32();
        }
        obj.alliance_deck = new Card_Pvp[11];
        for (int i = 0; i < obj.alliance_deck.Length; ++i)
        {
            obj.alliance_deck[i] = (Card_Pvp)Card_Pvp.Parse(br);
        }
        obj.enemy_deck = new Card_Pvp[11];
        for (int i = 0; i < obj.enemy_deck.Length; ++i)
        {
            obj.enemy_deck[i] = (Card_Pvp)Card_Pvp.Parse(br);
        }
        obj.account_sid = br.ReadInt32();
        obj.reamin_cooltime = new Int32[11];
        for(int i = 0; i < obj.reamin_cooltime.Length; ++i)
        {
            obj.reamin_cooltime[i] = br.ReadInt32();
        }
        obj.reamin_hp = new Int32[11];
        for (int i = 0; i < obj.reamin_hp.Length; ++i)
        {
            obj.reamin_hp[i] = br.ReadInt32();
        }

        return obj;
    }
}

/// <summary>
/// Same payload as the start-info request: the club plus the two account ids, written in that
/// order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Match_Start
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	public Int32 alliance_account_sid;
	public Int32 enemy_team_account_sid;
	
	public CS_Club_Pvp_Match_Start()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Match_Start));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, alliance_account_sid, enemy_team_account_sid);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Match_Start
{
	public MsgBase	msgBase;
	public byte 		result;
	
	public SC_Club_Pvp_Match_Start()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Club_Pvp_Match_Start obj = new SC_Club_Pvp_Match_Start();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		
		return obj;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_Match_Complete
{
	public MsgBase	msgBase;
	public Int32 club_sid;
	public Int32 my_team_account_sid;
	public Int32 enemy_team_account_sid;
	/// <summary>
	/// 내점수
	/// </summary>
	public Int32 point;
	/// <summary>
	/// 상대점수
	/// </summary>
	public Int32 lose_point;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Int32[] 	reamin_cooltime;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Int32[] 	reamin_hp;

	/// <summary>
	/// The constructor pre-sizes both arrays to 11 so WriteArray has data to pass and the layout
	/// measured for msgBase.size matches what is written.
	/// </summary>
	public CS_Club_Pvp_Match_Complete()
	{
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Match_Complete));
		
		reamin_cooltime = new Int32[11];
		reamin_hp = new Int32[11];
	}
	
	public void WriteArray(BinaryWriter bw)
	{
        CNetConverter.WriteFields(bw, msgBase, club_sid, 
			my_team_account_sid, enemy_team_account_sid,
			point, lose_point,
			reamin_cooltime, reamin_hp);
	}

	/// <summary>
	/// Decodes the request's own layout, reading in the same order as the WriteArray arguments. The
	/// constructor first stamps msg and size, then the parsed header overwrites msgBase, and fresh
	/// 11-slot arrays replace the preallocated ones.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		CS_Club_Pvp_Match_Complete data = new CS_Club_Pvp_Match_Complete();
		data.msgBase = (MsgBase)MsgBase.Parse(br);
		data.club_sid = br.ReadInt32();
		data.my_team_account_sid = br.ReadInt32();
		data.enemy_team_account_sid = br.ReadInt32();
		data.point = br.ReadInt32();
		data.lose_point = br.ReadInt32();
		data.reamin_cooltime = new Int32[11];
		for(int i = 0 ; i < 11 ; ++i)
		{
			data.reamin_cooltime[i] = br.ReadInt32();
		}
		data.reamin_hp = new Int32[11];
		for(int i = 0 ; i < 11 ; ++i)
		{
			data.reamin_hp[i] = br.ReadInt32();
		}
		return data;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_Match_Complete
{
	public MsgBase	msgBase;
	public byte 		result;
	public Int32 	score;
	public Int32 	b_score;
	public Int32 	point;
	public Int32 	b_point;
	public Int32 	m_point;
	public Int32 	win_account_sid;

	public SC_Club_Pvp_Match_Complete()
	{
	}

	/// <summary>
	/// After the header comes 1 + 6 × 4 = 25 bytes: a byte result followed by six Int32 values.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Club_Pvp_Match_Complete obj = new SC_Club_Pvp_Match_Complete();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		obj.score = br.ReadInt32();
		obj.b_score = br.ReadInt32();
		obj.point = br.ReadInt32();
		obj.b_point = br.ReadInt32();
		obj.m_point = br.ReadInt32();
		obj.win_account_sid = br.ReadInt32();
		
		return obj;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Pvp_UserInfo
{
	public MsgBase	msgBase;
	/// <summary>
	/// 클럽 SID
	/// </summary>
	public Int32	club_sid;
	public Int32	view_account_sid;
	
	public CS_Club_Pvp_UserInfo()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_USERINFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_UserInfo));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, view_account_sid);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Pvp_UserInfo
{
	public MsgBase	msgBase;
	public byte 				result;
	public Int32			count;
	
	public SC_Club_Pvp_UserInfo()
	{
	}

	/// <summary>
	/// Reads only result and count after the header; nothing else is consumed from the reader.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Club_Pvp_UserInfo obj = new SC_Club_Pvp_UserInfo();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadByte();
		obj.count = br.ReadInt32();
		
		return obj;
	}
}

/// <summary>
/// Fixed 8-byte record made of two Int32 values.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_Item
{
    public Int32 id;
    public Int32 count;

    /// <summary>
    /// Object initializer assignments run in textual order, so id is read before count. Swapping
    /// the two lines would swap the values.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new Club_Item()
        {
            id =			br.ReadInt32(),
            count =			br.ReadInt32(),
        };
    }
}

/// <summary>
/// Carries only the header, so its size is exactly the marshaled MsgBase size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Update_ClubBall
{
	public MsgBase	msgBase;

	public CS_Update_ClubBall()
	{		
		msgBase.msg = MSG_COMMAND.CS_UPDATE_CLUBBALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_Update_ClubBall));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Update_ClubBall
{
	public MsgBase	msgBase;
    public Int32 remain;
    public Int32 remain_second;	
	
	public SC_Update_ClubBall()
	{
	}

	/// <summary>
	/// The initializer order is the read order: header, then remain, then remain_second.
	/// </summary>
	public static object Parse(BinaryReader br)
	{		
		return new SC_Update_ClubBall() {
			msgBase = (MsgBase)MsgBase.Parse(br),
			remain = br.ReadInt32(),
			remain_second = br.ReadInt32()
		};
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Item_List
{
	public MsgBase	msgBase;
    /// <summary>
    /// I1 marshaling makes the bool one byte, giving a payload of the MsgBase size + 1 + 4.
    /// </summary>
    [MarshalAs(UnmanagedType.I1)]
    public bool master;
    public Int32 club_sid;

	public CS_Club_Item_List()
	{		
		msgBase.msg = MSG_COMMAND.CS_CLUB_ITEM_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Item_List));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, master, club_sid);
    }	
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Item_List
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.I1)]
	public bool master;
	public Int32	count;

	public SC_Club_Item_List()
	{
	}

    /// <summary>
    /// master reads one byte, where nonzero means true, and then count as an Int32. Both follow
    /// initializer order.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Item_List()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            master =(0 == br.ReadByte() ? false : true),
            count = br.ReadInt32()
        };
    }

}

/// <summary>
/// inven_sid is an Int64 here, giving a payload of the MsgBase size + 8 + 4 + 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Suit_Equip
{
	public MsgBase	msgBase;
	public Int64 	inven_sid;
	public Int32 	suit_id;
	public Int32 	new_suit_id;

	public CS_Suit_Equip()
	{		
		msgBase.msg = MSG_COMMAND.CS_SUIT_EQUIP;
		msgBase.size = Marshal.SizeOf(typeof(CS_Suit_Equip));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, inven_sid, suit_id, new_suit_id);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Suit_Equip
{
	public MsgBase	msgBase;
	public Int32 	result;

	public SC_Suit_Equip()
	{
	}

	/// <summary>
	/// result is read as an Int32 (4 bytes) in this response, not as a single byte.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Suit_Equip obj = new SC_Suit_Equip();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadInt32();
		
		return obj;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Suit_Enchant
{
	public MsgBase	msgBase;
	public Int64 	inven_sid;
	public Int32 	suit_id;

	public CS_Suit_Enchant()
	{		
		msgBase.msg = MSG_COMMAND.CS_SUIT_ENCHANT;
		msgBase.size = Marshal.SizeOf(typeof(CS_Suit_Enchant));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, inven_sid, suit_id);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Suit_Enchant
{
	public MsgBase	msgBase;
	public Int32 	result;
	public Int32 	next_id;

	public SC_Suit_Enchant()
	{
	}

	/// <summary>
	/// Reads two Int32 values after the header: result and then next_id.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Suit_Enchant obj = new SC_Suit_Enchant();
		obj.msgBase = (MsgBase)MsgBase.Parse(br);
		obj.result = br.ReadInt32();
		obj.next_id = br.ReadInt32();
		
		return obj;
	}
}
