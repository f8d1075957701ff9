/*
 * Defines fixed-layout network messages for items, a VIP store, character chains, collections,
 * support cards and a league mode. Each message takes one of two shapes, and only
 * CS_GalaxyMatchComplete has both. Outgoing types set their header's command and byte size in the
 * constructor, and WriteArray hands the header and fields, in declaration order, to
 * CNetConverter.WriteFields. Incoming types expose a static Parse that reads the header through
 * MsgBase.Parse, then reads every field from a BinaryReader in the same order, and returns the
 * result as object for the caller to cast. Header-less record structs are parsed in fixed-count
 * loops by the message that holds them, and Pack = 1 keeps every marshaled layout free of padding.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Enchant request. With Pack = 1 the marshaled size is the header plus one 8-byte id, which comes
/// to 16 bytes if the header is the 8 bytes its comment gives.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Enchant
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public long item_sid; //	  Uint64 item_sid  -  8
	public CS_Item_Enchant ()
	{ //	initial
		msgBase.msg = MSG_COMMAND.CS_ITEM_ENCHANT;
		// Marshal.SizeOf measures the unmanaged layout of the whole class, header included, so the
		// size field counts the header itself. Adding, removing or reordering a field changes this
		// value automatically, but WriteArray must be changed to match.
		msgBase.size = Marshal.SizeOf (typeof(CS_Item_Enchant));
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		// The fields passed here must match the declared fields in number and order, because the
		// header size comes from the declaration and not from what is written.
		CNetConverter.WriteFields (bw, msgBase, item_sid);
	}
	
}

/// <summary>
/// Enchant reply whose body is five 4-byte ints after the header, 20 bytes in all.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Enchant
{
	public MsgBase msgBase; //	  message  header  -  8
	public int result; //	result  -  4
	public int id; //	 id  -  4
	public int value; //	value  -  4
	public int event_percent; //	 event_percent  -  4
	public int remain_second; //	remain_second  -  4
	

	
	/// <summary>
	/// BinaryReader reads little-endian. If the stream ends before any of the five ints, it throws
	/// EndOfStreamException instead of returning a partly filled object.
	/// </summary>
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_Item_Enchant rv = new SC_Item_Enchant ();
		// The header is read first so the reader sits on the first body byte. The cast unwraps the
		// object that MsgBase.Parse returns.
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.result = br.ReadInt32 ();
		rv.id = br.ReadInt32 ();
		rv.value = br.ReadInt32 ();
		rv.event_percent = br.ReadInt32 ();
		rv.remain_second = br.ReadInt32 ();
		
		return rv;
	}
	
}

/// <summary>
/// Sell request carrying a fixed block of 12 item ids. The array must stay at length 12, because
/// SizeConst = 12 makes the marshaled size the header plus 12 × 8 = 96 bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Sell
{
	public MsgBase msgBase; //	  messageheader header  -  8
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
	public long[] sell_item_sid; //	  Uint64 item_sid  -  0
	public CS_Item_Sell() {
		msgBase.msg = MSG_COMMAND.CS_ITEM_SELL;
		msgBase.size = Marshal.SizeOf (typeof(CS_Item_Sell));
		// Allocated here so that WriteArray never receives a null array. Slots that are not filled
		// stay 0.
		sell_item_sid = new long[12];
	}

	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase, sell_item_sid);
	}
	
}

/// <summary>
/// Sell reply whose id block mirrors the request's 12 entries.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Sell
{
	public MsgBase msgBase; //	  message  header  -  8
	public int result; //	result  -  4
	public int get_gold; //	get_gold  -  4
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
	public long[] sell_item_sid; //	 item_sid - MAX_BAG_ITEM_PACK_SELL - 48
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_Item_Sell rv = new SC_Item_Sell ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.result = br.ReadInt32 ();
		rv.get_gold = br.ReadInt32 ();
		
		// The loop always makes 12 reads of 8 bytes, 96 bytes after get_gold, whether or not the
		// ids are zero. A shorter array here would leave the rest of the block unread.
		rv.sell_item_sid = new long[12];
		for (int i1 = 0; i1 < rv.sell_item_sid.Length; i1++) {
			rv.sell_item_sid [i1] = br.ReadInt64 ();
		}
		
		return rv;
	}
	
}

/// <summary>
/// Evol request. The 1-byte slot sits directly before the 8-byte id with no padding between them,
/// so the body is 9 bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Evol
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public byte slot; //	  Uint8 transform_card_position  -  0
	public long card_sid; //	 Uint64 using_card_sid  -  8
	
	public CS_Item_Evol ()
	{ //	initial
		msgBase.msg = MSG_COMMAND.CS_ITEM_EVOL;
		msgBase.size = Marshal.SizeOf (typeof(CS_Item_Evol));
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase, slot, card_sid);
	}
	
}

/// <summary>
/// Evol reply with a 4-byte result followed by an 8-byte id read with ReadInt64, 12 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Evol
{
	public MsgBase msgBase; //	  message  header  -  8
	public int result; //	result  -  4
	public long item_sid; //	item_sid  -  8
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_Item_Evol rv = new SC_Item_Evol ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.result = br.ReadInt32 ();
		rv.item_sid = br.ReadInt64 ();
		
		return rv;
	}
	
}

/// <summary>
/// Equip request laid out as id, slot byte, then card id. That is 8 + 1 + 8 = 17 body bytes, or 25
/// in all with an 8-byte header.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Equip
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public long item_sid; //	  Uint64 item_sid  -  8
	public byte slot; //	  Uint8 block_position  -  0
	public long card_sid; //	 Uint64 card_sid  -  8
	
	public CS_Item_Equip ()
	{ //	initial
		msgBase.msg = MSG_COMMAND.CS_ITEM_EQUIP;
		msgBase.size = Marshal.SizeOf (typeof(CS_Item_Equip));
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase, item_sid, slot, card_sid);
	}
	
}

/// <summary>
/// Equip reply containing only a 4-byte result.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Equip
{
	public MsgBase msgBase; //	  message  header  -  8
	public int result; //	result  -  4
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_Item_Equip rv = new SC_Item_Equip ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.result = br.ReadInt32 ();
		
		return rv;
	}
	
}

/// <summary>
/// Incoming-only message with a single 4-byte count after the header.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Count
{
	public MsgBase msgBase; //	  message  header  -  8
	public int count; //	   count  -  4
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_Item_Count rv = new SC_Item_Count ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.count = br.ReadInt32 ();
		
		return rv;
	}
	
}

/// <summary>
/// Lock request. MarshalAs I1 makes the bool one byte in the marshaled size instead of the default
/// 4-byte BOOL, so the body is 8 + 1 = 9 bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_ItemLock
{
	public MsgBase msgBase; //  message header  -  8
	public long item_sid; //   Uint64 item_sid  -  8
	[MarshalAs (UnmanagedType.I1)]
	public bool iFavorite; //   Uint8 locked  -  1
	
	public CS_ItemLock ()
	{ //	initial
		msgBase.msg = MSG_COMMAND.CS_ITEM_LOCK;
		msgBase.size = Marshal.SizeOf (typeof(CS_ItemLock));
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase, item_sid, iFavorite);
	}
	
}

/// <summary>
/// Lock reply with a single 4-byte result.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_ItemLock
{
	public MsgBase msgBase; //  message  header  -  8
	public int result; //  result  -  4
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_ItemLock rv = new SC_ItemLock ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.result = br.ReadInt32 ();
		
		return rv;
	}
	
}

/// <summary>
/// VIP store purchase request with two 4-byte ids, 8 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_BuyVipStore 
{
	public MsgBase msgBase; //  message  header  -  8
	public int vip_category_id; //	category_id  -  4
	public int selection_id; //	selection_id  -  4
	
	public CS_BuyVipStore ()
	{ //	initial
		msgBase.msg = MSG_COMMAND.CS_BUY_VIP_STORE;
		msgBase.size = Marshal.SizeOf (typeof(CS_BuyVipStore));
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase, vip_category_id, selection_id);
	}
	
}

/// <summary>
/// Purchase reply read as three ints followed by two single bytes, selection_type and then
/// error_code, 14 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_BuyVipStore
{
	public MsgBase msgBase; //  message  header  -  8
	public int vip_category_id; //	category_id  -  4
	public int selection_goods_id; //	selection_goods_id  -  4
	public int remain_buyable_count; //	remain_buyable_cnt  -  4
	public byte selection_type; //	selection_type  -  1
	public byte error_code; //	error_code  -  1
	
	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_BuyVipStore rv = new SC_BuyVipStore ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.vip_category_id = br.ReadInt32 ();
		rv.selection_goods_id = br.ReadInt32 ();
		rv.remain_buyable_count = br.ReadInt32 ();
		rv.selection_type = br.ReadByte ();
		rv.error_code = br.ReadByte ();
		
		return rv;
	}
	
}

/// <summary>
/// Header-less per-category record of two ints, 8 bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public struct VipStoreBuyable {
	public int category_id; //	category_id  -  4
	public int remain_buyable_count; //	remain_buyable_count  -  4

	/// <summary>
	/// The struct is returned boxed as object, and a caller's cast unboxes a copy of it.
	/// </summary>
	public static object Parse (BinaryReader br)
	{ //	 parsing
		VipStoreBuyable rv = new VipStoreBuyable ();
		rv.category_id = br.ReadInt32 ();
		rv.remain_buyable_count = br.ReadInt32 ();
		
		return rv;
	}
}

/// <summary>
/// Header-only request, so its size field equals the size of the header alone.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_VipStoreBuyable
{
	public MsgBase msgBase; //  message  header  -  8

	public CS_VipStoreBuyable ()
	{   //	initial
		msgBase.msg = MSG_COMMAND.CS_VIP_STORE_BUYABLE;
		msgBase.size = Marshal.SizeOf (typeof(CS_VipStoreBuyable)); 
	}
	
	public void WriteArray (BinaryWriter bw)
	{ //	 write _array
		CNetConverter.WriteFields (bw, msgBase);
	}

}

/// <summary>
/// This reply reads two ints after the header and then stops, 8 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_VipStoreBuyable {
	public MsgBase msgBase; //  message  header  -  8
	public int remain_reset_time; //  remain_reset_time  -  4
	public int count; //	 count  -  4

	public static object Parse (BinaryReader br)
	{ //	 parsing
		SC_VipStoreBuyable rv = new SC_VipStoreBuyable ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.remain_reset_time = br.ReadInt32 ();
		rv.count = br.ReadInt32 ();
		
		return rv;
	}

}

/// <summary>
/// Chain request made of two single bytes followed by a 4-byte id, 6 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_CharacterChain
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public byte chain_command; //	  Uint8 chain_command  -  0
	public byte chain_position; //	  Uint8 chain_position  -  0
	public int card_base_id; //	  Uint32 card_base_id  -  0

	public CS_CharacterChain ()
		{	//	initial
		msgBase.msg = MSG_COMMAND.CS_CHARACTER_CHAIN;
		msgBase.size = Marshal.SizeOf (typeof(CS_CharacterChain));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, chain_command, chain_position, card_base_id);
	}
	
}

/// <summary>
/// Chain reply. error_code comes first, then the command, position and id, then mission_value, for
/// 1 + 1 + 1 + 4 + 4 = 11 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_CharacterChain
{
	public  MsgBase msgBase; //	  message	header  -  8
	public byte error_code; //	 Uint8 error_code  -  1
	public byte chain_command; //	 Uint8 chain_command  -  1
	public byte chain_position; //	 Uint8 chain_position  -  1
	public int card_base_id;//	 Uint32 card_base_id  -  4
	public int mission_value;//	 Int32 mission_value  -  4
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_CharacterChain rv = new SC_CharacterChain ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.error_code = br.ReadByte ();
		rv.chain_command = br.ReadByte ();
		rv.chain_position = br.ReadByte ();
		rv.card_base_id = br.ReadInt32 ();
		rv.mission_value = br.ReadInt32 ();
		
		return rv;
	}
	
}

/// <summary>
/// Only the completion count is read, 4 bytes after the header.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_CharacterChainList
{
	public MsgBase msgBase; //	  messageheader header  -	8
	public int complete_mission_cnt; //	 Int32 complete_mission_cnt  -  4
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_CharacterChainList rv = new SC_CharacterChainList ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.complete_mission_cnt = br.ReadInt32 ();
		
		return rv;
	}

}

/// <summary>
/// Unlike the chain request, this request puts the 4-byte id before the position byte, so the body
/// is 5 bytes in that order.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_MiniCollection
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public int card_base_id; //	  Uint32 card_base_id  -  0
	public byte chain_position; //	  Uint8 chain_position  -  0
	
	public CS_MiniCollection ()
		{	//	initial
		msgBase.msg = MSG_COMMAND.CS_MINI_COLLECTION;
		msgBase.size = Marshal.SizeOf (typeof(CS_MiniCollection));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, card_base_id, chain_position);
	}
	
}

/// <summary>
/// Collection reply laid out as a 4-byte id, a 5-byte history block, then position and error bytes,
/// 11 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_MiniCollection
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public int card_base_id; //	 Uint32 card_base_id  -  0
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 5)]
	public byte[] collection_history; //	 Uint8 chain_position - MAX_CHARACTER_CHAIN_CARUSEL - 5
	public byte chain_position; //	 Uint8 chain_position  -  0
	public byte error_code; //	 Uint8 error_code  -  0
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_MiniCollection rv = new SC_MiniCollection ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.card_base_id = br.ReadInt32 ();
		
		// If the stream runs out, ReadBytes returns fewer than 5 bytes instead of throwing.
		// collection_history can then be shorter than its marshaled size, and the next ReadByte
		// throws.
		rv.collection_history = br.ReadBytes (5);
		
		rv.chain_position = br.ReadByte ();
		rv.error_code = br.ReadByte ();
		
		return rv;
	}

}

/// <summary>
/// Header-less 5-byte record: a 4-byte id followed by a position byte.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public struct BasicCompletedCharChain
{
	public int	card_id; //	 Uint32  card_id  -  0
	public byte position; //	 Uint8  position  -  0

	public static object Parse (BinaryReader br)
	{	//	 parsing
		BasicCompletedCharChain rv = new BasicCompletedCharChain ();
		rv.card_id = br.ReadInt32 ();
		rv.position = br.ReadByte ();
		
		return rv;
	}
}

/// <summary>
/// Support registration request carrying a single 8-byte card id.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_RegisterSupport
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public long card_sid; //	 Uint64 card_sid  -  8
	
	public CS_RegisterSupport ()
		{	//	initial
		msgBase.msg = MSG_COMMAND.CS_REGISTER_SUPPORT;
		msgBase.size = Marshal.SizeOf (typeof(CS_RegisterSupport));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, card_sid);
	}
	
}

/// <summary>
/// Registration reply with a single error byte.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_RegisterSupport
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte error_code; //	 Uint8 error_code  -  0
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_RegisterSupport rv = new SC_RegisterSupport ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.error_code = br.ReadByte ();
		
		return rv;
	}

}

/// <summary>
/// Header-only request for the galaxy state.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyInfo
{
	public MsgBase msgBase; //	  messageheader header  -  8
	
	public CS_GalaxyInfo ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_INFO;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyInfo));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase);
	}
	
}

/// <summary>
/// The largest reply in this file. Its scalars are three ints, three bytes, three uints and two
/// flag bytes (12 + 3 + 12 + 2 = 29 bytes), followed by 16 GalaxySlot records of 121 bytes each,
/// 1936 bytes of slots.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyInfo
{
	public MsgBase msgBase; //	  message	header  -  8
	public int season_id; //	 Uint32 season_id  -  4
	public int pvp_score; //	 Uint32 pvp_score  -  4
	public int match_score; //	 Uint32 match_score  -  4

	public byte now_league; //	 Uint8 now_league  -  1
	public byte league_result; //	 Uint8 league_result  -  1
	public byte league_ck; //	 Uint8 league_ck  -  1
	public uint remain_reset_time; //	 Uint32 remain_reset_time  -  4
	public uint remain_season_reset_time; //	 Uint32 remain_season_reset_time  -  4
	public uint remain_season_start_reward_time; //	 Uint32 remain_season_start_reward_time  -  4
	[MarshalAs (UnmanagedType.I1)]
	public bool isPreseason; //	 Uint8 is_corosa_season  -  1
	[MarshalAs (UnmanagedType.I1)]
	public bool isPrevSeasonReward; //	 Uint8 is_prev_reward_done  -  1
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 16)]
	public GalaxySlot[] slot; //	 GalaxySlot slot - 16 - 384

	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyInfo rv = new SC_GalaxyInfo ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.season_id = br.ReadInt32 ();
		rv.pvp_score = br.ReadInt32 ();
		rv.match_score = br.ReadInt32 ();
		
		rv.now_league = br.ReadByte ();
		rv.league_result = br.ReadByte ();
		rv.league_ck = br.ReadByte ();
		// The three timers are read as unsigned, unlike the signed scores above, so values above
		// 2147483647 stay positive.
		rv.remain_reset_time = br.ReadUInt32 ();
		rv.remain_season_reset_time = br.ReadUInt32 ();
		rv.remain_season_start_reward_time = br.ReadUInt32 ();
		// Any nonzero byte maps to true, and only 0 gives false.
		rv.isPreseason = (br.ReadByte () == 0) ? false : true;
		rv.isPrevSeasonReward = (br.ReadByte () == 0) ? false : true;

		// The count is fixed at 16, and the slots are parsed one after another. Any change in how
		// many bytes GalaxySlot.Parse reads shifts every later slot.
		rv.slot = new GalaxySlot[16];
		for (int i1 = 0; i1 < rv.slot.Length; i1++) {
			rv.slot [i1] = (GalaxySlot)GalaxySlot.Parse (br);
		}
		
		return rv;
	}

}

/// <summary>
/// Header-less 121-byte slot record. It holds two ints (8), six single bytes (6), a 40-byte
/// nickname, a 3-byte country, an int ability (4) and a 60-byte club name: 8 + 6 + 40 + 3 + 4 + 60
/// = 121.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public struct GalaxySlot
{
	public int sid;
	public int card_id; //	 Uint32 card_id  -  0
	public byte final_league; //	 Uint8 final_league  -  0
	public byte slot_index; //	 Uint8 slot_index  -  0
	public byte special_enchant_lv;
	public byte overdrive_lv;
	public byte basic_skin;
	public byte special_skin;
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname; //	 Uint8 nickname - MAX_NICKNAME - 40
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] country; //	 Uint8 country_code - 3
	public int ability;
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] club_name;
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		GalaxySlot rv = new GalaxySlot ();
		rv.sid = br.ReadInt32 ();
		rv.card_id = br.ReadInt32 ();
		rv.final_league = br.ReadByte ();
		rv.slot_index = br.ReadByte ();
		rv.special_enchant_lv = br.ReadByte ();
		rv.overdrive_lv = br.ReadByte ();
		rv.basic_skin = br.ReadByte ();
		rv.special_skin = br.ReadByte ();
		
		// The nickname, country and club name stay raw bytes, and no text decoding happens here.
		// Each ReadBytes can return a short array at the end of the stream.
		rv.nickname = br.ReadBytes (40);
		rv.country = br.ReadBytes (3);
		rv.ability = br.ReadInt32 ();
		rv.club_name = br.ReadBytes (60);
		
		return rv;
	}

}

/// <summary>
/// Error reply with a single error byte.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyInfoError
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte error_code; //	 Uint8 error_code  -  0
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyInfoError rv = new SC_GalaxyInfoError ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.error_code = br.ReadByte ();
		
		return rv;
	}
	
}

/// <summary>
/// Match target request with a 4-byte target id.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyMatchTarget
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public int target_sid; //	 Uint32 target_sid  -  0
	
	public CS_GalaxyMatchTarget ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_TARGET;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyMatchTarget));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, target_sid);
	}
	
}

/// <summary>
/// Reply made of one index byte, then 11 BasicCardEx records and 6 BasicCard records, each read by
/// its own Parse in turn. How many bytes each record reads decides where the next one starts.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyMatchTarget
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte target_ace_index; //	 Uint8 ace_card_index  -  0
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 11)]
	public BasicCardEx[] Card; //	 cardEx card - MGR_MAX_CARDEX - 264
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 6)]
	public BasicCard[] manager; //	 card manager - MAX_GALAXY_MANAGER_CARD - 144
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyMatchTarget rv = new SC_GalaxyMatchTarget ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.target_ace_index = br.ReadByte ();
		
		rv.Card = new BasicCardEx[11];
		for (int i1 = 0; i1 < rv.Card.Length; i1++) {
			rv.Card [i1] = (BasicCardEx)BasicCardEx.Parse (br);
		}
		
		rv.manager = new BasicCard[6];
		for (int i1 = 0; i1 < rv.manager.Length; i1++) {
			rv.manager [i1] = (BasicCard)BasicCard.Parse (br);
		}
		
		return rv;
	}
	
}

/// <summary>
/// Same layout as the target request, a 4-byte id, but under a different command.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyMatchStart
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public int target_sid; //	 Uint32 target_sid  -  0
	
	public CS_GalaxyMatchStart ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_START;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyMatchStart));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, target_sid);
	}
	
}

/// <summary>
/// Reply with a single error byte.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyMatchStart
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte error_code; //	 Uint8 error_code  -  0
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyMatchStart rv = new SC_GalaxyMatchStart ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.error_code = br.ReadByte ();
		
		return rv;
	}
	
}

/// <summary>
/// Completion message that can be both written and parsed. Its body is three 4-byte values and a
/// result byte, 13 bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyMatchComplete
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public int target_sid; //	 Int32 target_sid  -  0
	public int match_score; //	 Int32 match_score  -  0
	public uint first_score; //	 Uint32 first_score  -  0
	public byte result; //	 Uint8 result  -  0
	
	public CS_GalaxyMatchComplete ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyMatchComplete));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, target_sid, match_score, first_score, result);
	}
	
	/// <summary>
	/// The constructor runs first and sets the command and size. The header read from the stream
	/// then replaces the whole msgBase, so the parsed values win.
	/// </summary>
	public static object Parse (BinaryReader br)
	{	//	 parsing
		CS_GalaxyMatchComplete rv = new CS_GalaxyMatchComplete ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.target_sid = br.ReadInt32 ();
		rv.match_score = br.ReadInt32 ();
		rv.first_score = br.ReadUInt32 ();
		rv.result = br.ReadByte ();
		
		return rv;
	}
	
}

/// <summary>
/// Reply of two ints followed by error and result bytes, 10 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyMatchComplete
{
	public MsgBase msgBase; //	  message	header  -  8
	public int earn_exp; //	 Uint32 earn_exp  -  4
	public int exp_plus; // 추가 보너스 경험치
	public byte error_code; //	 Uint8 error_code  -  1
	public byte result; //	 Uint8 result  -  1
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyMatchComplete rv = new SC_GalaxyMatchComplete ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.earn_exp = br.ReadInt32 ();
		rv.exp_plus = br.ReadInt32 ();
		
		rv.error_code = br.ReadByte ();
		rv.result = br.ReadByte ();
		
		return rv;
	}
	
}

// 리그 복귀 시 보상 수령 패킷
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyLeagueComplete
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte final_league; // Uint8 final_league  -  0
	public int pvp_score; // Uint32 pvp_score  -  0
	public int earn_score; //Uint32 earn_score  -  0
	public int earn_match_score; // Uint32 earn_match_score  -  0
	public int gp; // Uint32 gp  -  0
	public int gold; // Uint32 gold  -  0
	public int gold_plus; // Uint32 gold_plus  -  0
	public int stone_box; // Uint32 stone_box  -  0
	public byte gp_daebak; // Uint8 gp_daebak  -  0
	public byte gold_daebak; // Uint8 gold_daebak  -  0
	public byte stone_box_daebak; // Uint8 stone_box_daebak  -  0

	/// <summary>
	/// Reads a leading byte, seven ints and three trailing bytes, 1 + 28 + 3 = 32 body bytes.
	/// Because the first field is a single byte, every int after it starts at an odd offset when
	/// the header is 8 bytes.
	/// </summary>
	public static object Parse (BinaryReader br)
	{   //	 parsing
		SC_GalaxyLeagueComplete rv = new SC_GalaxyLeagueComplete ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.final_league = br.ReadByte ();
		rv.pvp_score = br.ReadInt32 ();
		rv.earn_score = br.ReadInt32 ();
		rv.earn_match_score = br.ReadInt32 ();
		rv.gp = br.ReadInt32 ();
		rv.gold = br.ReadInt32 ();
		rv.gold_plus = br.ReadInt32 ();
		rv.stone_box = br.ReadInt32 ();
		rv.gp_daebak = br.ReadByte ();
		rv.gold_daebak = br.ReadByte ();
		rv.stone_box_daebak = br.ReadByte ();

		return rv;
	}
}

// 최종 리그 보상 수령 패킷
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyLeagueReward
{
	public MsgBase msgBase; //	  messageheader header  -  8
	
	/// <summary>
	/// Header-only request, so its size equals the header alone.
	/// </summary>
	public CS_GalaxyLeagueReward ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyLeagueReward));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase);
	}
	
}

[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyLeagueReward
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte error_code; //	 Uint8 error_code  -  0
	
	/// <summary>
	/// Reward reply with a single error byte.
	/// </summary>
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyLeagueReward rv = new SC_GalaxyLeagueReward ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.error_code = br.ReadByte ();
		
		return rv;
	}
}

// 리그 리셋
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyLeagueReset
{
	public MsgBase msgBase; //	  messageheader header  -  8
	public byte is_pay; // Uint8 is_pay  -  0
	
	/// <summary>
	/// is_pay is one byte, so the marshaled size is the header plus 1.
	/// </summary>
	public CS_GalaxyLeagueReset ()
	{	//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_LEAGUE_RESET;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyLeagueReset));
	}
	
	public void WriteArray (BinaryWriter bw)
	{	//	 write _array
		CNetConverter.WriteFields (bw, msgBase, is_pay);
	}
	
}

[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyLeagueReset
{
	public MsgBase msgBase; //	  message	header  -  8
	public uint remain_reset_time; // Uint32 remain_reset_time  -  0
	public byte error_code; //	 Uint8 error_code  -  0
	
	/// <summary>
	/// Reads an unsigned timer and then an error byte, 5 body bytes.
	/// </summary>
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_GalaxyLeagueReset rv = new SC_GalaxyLeagueReset ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.remain_reset_time = br.ReadUInt32 ();
		rv.error_code = br.ReadByte ();
		
		return rv;
	}
}

// 출장 보상
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyAwayReward {
	public MsgBase msgBase; //  message header  -  8
	public int away_win_cnt; //Uint32 away_win_cnt -  0
	public int total_gold_reward; //Uint32 total_gold_reward -  0

	/// <summary>
	/// Reads two ints, 8 body bytes.
	/// </summary>
	public static object Parse (BinaryReader br)
	{   //	 parsing
		SC_GalaxyAwayReward rv = new SC_GalaxyAwayReward ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.away_win_cnt = br.ReadInt32 ();
		rv.total_gold_reward = br.ReadInt32 ();

		return rv;
	}
}

// 은하계 전쟁 신규월드 랭킹
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyRank {
	public MsgBase msgBase; //  message header  -  8
	public byte page; //  page -0
	public byte type; //  type -0

	/// <summary>
	/// Rank request carrying page and type bytes, the header plus 2.
	/// </summary>
	public CS_GalaxyRank() {
		//	initial
		msgBase.msg = MSG_COMMAND.CS_GALAXY_RANK;
		msgBase.size = Marshal.SizeOf (typeof(CS_GalaxyRank));
	}
	
	public void WriteArray (BinaryWriter bw) {
		//	 write _array
		CNetConverter.WriteFields (bw, msgBase, page, type);
	}

}

/// <summary>
/// Rank reply: my_rank, three single bytes, 5 GalaxyRank records of 118 bytes each (590 bytes),
/// then a final int.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyRank {
	public MsgBase msgBase; //  message header  -  8
	public int my_rank; //Uint32 my_rank -  0
	public byte current_page; //  current_page -0
	public byte max_page; //  max_page -0
	public byte type; //  type -0
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 5)]
	public GalaxyRank[] ranker;
	public int friend_rank_list;

	public static object Parse (BinaryReader br) {
		//	 parsing
		SC_GalaxyRank rv = new SC_GalaxyRank ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.my_rank = br.ReadInt32 ();
		rv.current_page = br.ReadByte ();
		rv.max_page = br.ReadByte ();
		rv.type = br.ReadByte ();

		rv.ranker = new GalaxyRank[5];
		for (int i1 = 0; i1 < rv.ranker.Length; i1++) {
			rv.ranker [i1] = (GalaxyRank)GalaxyRank.Parse (br);
		}
		// friend_rank_list is read after the ranker block, so it starts 4 + 3 + 590 = 597 bytes
		// into the body.
		rv.friend_rank_list = br.ReadInt32 ();
		return rv;
	}
}

/// <summary>
/// Header-less 118-byte rank record. It holds a 40-byte nickname, a rank byte, a 4-byte ace card,
/// an 8-byte score, a 3-byte country, two skin bytes and a 60-byte club name: 40 + 1 + 4 + 8 + 3 +
/// 1 + 1 + 60 = 118.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public struct GalaxyRank {
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname; //  Uint8 nickname - MAX_NICKNAME -0
	public byte rank; //  Uint8 rank -0
	public int ace_card; //  Uint32 ace_card -0
	public long score; //  Uint64 score -0
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] country; //  Uint8 country -0
	public byte basic_skin_equip; //  Uint8 basic_skin_equip -0
	public byte special_skin_equip; //  Uint8 special_skin_equip -0
	[MarshalAs (UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] club_name; //  Uint8 club_name -0

	public static object Parse (BinaryReader br) {
		//	 parsing
		GalaxyRank rv = new GalaxyRank ();
		rv.nickname = br.ReadBytes (40);
		rv.rank = br.ReadByte ();
		rv.ace_card = br.ReadInt32 ();
		// score is read with ReadInt64, so it is held as a signed 64-bit value.
		rv.score = br.ReadInt64 ();
		rv.country = br.ReadBytes (3);
		rv.basic_skin_equip = br.ReadByte ();
		rv.special_skin_equip = br.ReadByte ();
		rv.club_name = br.ReadBytes (60);

		return rv;
	}
}

/// <summary>
/// Reply made of one byte followed by two ints, 9 body bytes.
/// </summary>
[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_PrepareDailyEvent
{
	public MsgBase msgBase; //	  message	header  -  8
	public byte using_resource; //	 Uint8 using_resource  -  0
	public int turn; //	 Int32 turn  -  0
	public int remain_this_event; //	 Int32 remain_this_event  -  0
	
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_PrepareDailyEvent rv = new SC_PrepareDailyEvent ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.using_resource = br.ReadByte ();
		rv.turn = br.ReadInt32 ();
		rv.remain_this_event = br.ReadInt32 ();
		
		return rv;
	}

}

[StructLayout (LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGlobe
{
	public  MsgBase msgBase; //	  message	header  -  8
	public int globe; //	 Int32 globe  -  0
	public int remain_next_refill_time; //	 Int32 remain_next_refill_time  -  0
	
	/// <summary>
	/// Reads two ints after the header, 8 body bytes.
	/// </summary>
	public static object Parse (BinaryReader br)
	{	//	 parsing
		SC_UpdateGlobe rv = new SC_UpdateGlobe ();
		rv.msgBase = (MsgBase)MsgBase.Parse (br);
		rv.globe = br.ReadInt32 ();
		rv.remain_next_refill_time = br.ReadInt32 ();
		
		return rv;
	}
}
