/*
 * Defines fixed-layout binary messages for a client–server protocol, each beginning with a MsgBase
 * header. Request classes set their command value and their marshalled byte size in the header
 * from the constructor. Their WriteArray passes the header and payload fields, in declared order,
 * to CNetConverter.WriteFields. Reply classes have a static Parse that reads the header through
 * MsgBase.Parse, then each payload field from a BinaryReader in declaration order. Field order,
 * integer widths and array lengths must therefore match the peer byte for byte. Fixed-length
 * arrays are read at their full declared length every time, and nested records are read by their
 * own Parse.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

// 당첨 예상 창

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Hope_Info
{
	/// <summary>
	/// With Pack = 1 there is no padding, so the payload after the header is 4 + 1 + 50*4 + 50 + 4
	/// + 4 = 263 bytes, and the Int32 array starts directly after the season_type byte.
	/// </summary>
	public MsgBase msgBase;
	public Int32 season_id;
	public byte season_type;
	/// <summary>
	/// SizeConst 50 must stay equal to the 50 used in Parse; Marshal.SizeOf counts 200 bytes here
	/// from the attribute, whatever the array reference holds.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
	public Int32[] match_id;
	/// <summary>
	/// Kept as raw bytes, one per slot; Parse does no conversion to bool.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
	public byte[] is_match_complete;
	public Int32 remain_second;
	public Int32 total_second;

	/// <summary>
	/// Consumes exactly the header plus 263 bytes. ReadInt32 throws EndOfStreamException on a short
	/// stream, so a truncated message fails instead of returning a half-filled object.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Hope_Info instance = new SC_Hope_Info();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.season_id = (Int32)br.ReadInt32();
		instance.season_type = (byte)br.ReadByte();
		// The class has no constructor, so both arrays are null until Parse allocates them here at
		// their SizeConst lengths.
		instance.match_id = new Int32[50];
		for (int _i = 0; _i < instance.match_id.Length; _i++)
		{
			instance.match_id[_i] = (Int32)br.ReadInt32();
		}
		instance.is_match_complete = new byte[50];
		for (int _i = 0; _i < instance.is_match_complete.Length; _i++)
		{
			instance.is_match_complete[_i] = (byte)br.ReadByte();
		}
		// These two counters follow both arrays, so the reader must first pass all 250 array
		// bytes; changing either array length shifts them.
		instance.remain_second = (Int32)br.ReadInt32();
		instance.total_second = (Int32)br.ReadInt32();
		return instance;
	}
}

// 뉴비선물창

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Beginner_Info
{
	public MsgBase msgBase;
	/// <summary>
	/// Header-only request: Marshal.SizeOf(this) is just the marshalled size of the MsgBase layout,
	/// and that is the whole message.
	/// </summary>
	public CS_Beginner_Info()
	{
		msgBase.msg = MSG_COMMAND.CS_BEGINNER_INFO; msgBase.size = Marshal.SizeOf(this);
	}


	public void WriteArray(BinaryWriter bw)
	{
		// Only the header is written; this request has no payload.
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}

/// <summary>
/// The reply's length past the header is whatever Beginner_Package.Parse consumes, since that
/// record is read by its own Parse.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Beginner_Info
{
	public MsgBase msgBase;
	public Beginner_Package begin_package;

	public static object Parse(BinaryReader br)
	{
		SC_Beginner_Info instance = new SC_Beginner_Info();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.begin_package = (Beginner_Package)Beginner_Package.Parse(br);
		return instance;
	}
}

// 아이템 조합

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Combine
{
	public MsgBase msgBase;
	public Int64 main_item_sid;
	/// <summary>
	/// SizeConst 4 fixes four resource ids. The constructor allocates exactly four, so the payload
	/// is 8 + 4*8 = 40 bytes after the header.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)4)]
	public Int64[] resource_item_sid;
	public CS_Item_Combine()
	{
		// Marshal.SizeOf runs before resource_item_sid is allocated. This works because the size
		// comes from SizeConst in the layout attribute, not from the live array.
		msgBase.msg = MSG_COMMAND.CS_ITEM_COMBINE; msgBase.size = Marshal.SizeOf(this);
		resource_item_sid = new Int64[4];
	}

	public void WriteArray(BinaryWriter bw)
	{
		// Write order is header, main id, then the four resource ids; it must follow the declared
		// layout that the size in the header was computed from.
		CNetConverter.WriteFields(bw, new object[] { msgBase,  main_item_sid,  resource_item_sid });
	}
}

/// <summary>
/// With Pack = 1 the Int64 new_sid starts right after the 4-byte result, with no alignment gap, so
/// the payload is 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Combine
{
	public MsgBase msgBase;
	public Int32 result;
	public Int64 new_sid;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Combine instance = new SC_Item_Combine();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.result = (Int32)br.ReadInt32();
		instance.new_sid = (Int64)br.ReadInt64();
		return instance;
	}
}

// 우리들의 채팅

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Channel_Join
{
	/// <summary>
	/// The channel id is an Int64, so the payload after the header is 8 bytes.
	/// </summary>
	public MsgBase msgBase;
	public Int64 channel;
	public CS_Channel_Join()
	{
		msgBase.msg = MSG_COMMAND.CS_CHANNEL_JOIN; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  channel });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Channel_Join
{
	public MsgBase msgBase;
	public Int64 channel;
	public byte result;

	/// <summary>
	/// Reads the Int64 channel before the one-byte result, 9 bytes in all; the reply to a
	/// disconnect has the same shape.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Channel_Join instance = new SC_Channel_Join();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.channel = (Int64)br.ReadInt64();
		instance.result = (byte)br.ReadByte();
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Channel_Disconnect
{
	public MsgBase msgBase;
	public Int64 channel;
	/// <summary>
	/// The payload is two Int64 values, 16 bytes, written as channel and then system_code.
	/// </summary>
	public Int64 system_code;
	public CS_Channel_Disconnect()
	{
		msgBase.msg = MSG_COMMAND.CS_CHANNEL_DISCONNECT; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  channel,  system_code });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Channel_Disconnect
{
	public MsgBase msgBase;
	public Int64 channel;
	public byte result;

	public static object Parse(BinaryReader br)
	{
		SC_Channel_Disconnect instance = new SC_Channel_Disconnect();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.channel = (Int64)br.ReadInt64();
		instance.result = (byte)br.ReadByte();
		return instance;
	}
}

/// <summary>
/// The same class is both sent and parsed. WriteArray and Parse use the same order (type, nickname,
/// chat), so a written message reads back field for field. The payload is 1 + 40 + 1024 = 1065
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class C2C_Talk
{
	public MsgBase msgBase;
	public byte type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)1024)]
	public byte[] chat;
	/// <summary>
	/// Both buffers start zero-filled at exactly their SizeConst lengths, and Marshal.SizeOf counts
	/// 40 and 1024 bytes whatever arrays a caller assigns later.
	/// </summary>
	public C2C_Talk()
	{
		msgBase.msg = MSG_COMMAND.C2C_TALK; msgBase.size = Marshal.SizeOf(this);
		nickname = new byte[40];
		chat = new byte[1024];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  type,  nickname,  chat });
	}

	/// <summary>
	/// Parse builds through the constructor, so the header first receives C2C_TALK and a size that
	/// MsgBase.Parse then overwrites. The preallocated buffers are replaced by the ReadBytes
	/// results.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		C2C_Talk instance = new C2C_Talk();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.type = (byte)br.ReadByte();
		// ReadBytes does not throw when the stream ends early; it returns a shorter array. A
		// nickname or chat shorter than 40 or 1024 bytes therefore marks a truncated message.
		instance.nickname = (byte[])br.ReadBytes((int)40);
		instance.chat = (byte[])br.ReadBytes((int)1024);
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Talk_Ignore
{
	public MsgBase msgBase;
	public Int32 result;

	public static object Parse(BinaryReader br)
	{
		SC_Talk_Ignore instance = new SC_Talk_Ignore();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.result = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// Two single-byte fields, 2 payload bytes. The SC_Talk_Switch reply below reads the same two bytes
/// in the same order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Talk_Switch
{
	public MsgBase msgBase;
	public byte type;
	public byte on;
	public CS_Talk_Switch()
	{
		msgBase.msg = MSG_COMMAND.CS_TALK_SWITCH; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  type,  on });
	}
}

/// <summary>
/// Same layout as the request: type, then on, each read as a raw byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Talk_Switch
{
	public MsgBase msgBase;
	public byte type;
	public byte on;

	public static object Parse(BinaryReader br)
	{
		SC_Talk_Switch instance = new SC_Talk_Switch();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.type = (byte)br.ReadByte();
		instance.on = (byte)br.ReadByte();
		return instance;
	}
}

// 운영자 채팅

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Set_Player
{
	/// <summary>
	/// account_sid here is an Int32, 4 bytes, unlike the Int64 ids used by the item and channel
	/// messages.
	/// </summary>
	public MsgBase msgBase;
	public Int32 account_sid;
	public CS_Set_Player()
	{
		msgBase.msg = MSG_COMMAND.CS_SET_PLAYER; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  account_sid });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Set_Player
{
	public MsgBase msgBase;
	public Int32 account_sid;
	public Int32 club_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	public Int32 result;

	/// <summary>
	/// nickname is read as 40 raw bytes between club_sid and result, with no text decoding; the
	/// payload is 4 + 4 + 40 + 4 = 52 bytes.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Set_Player instance = new SC_Set_Player();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.account_sid = (Int32)br.ReadInt32();
		instance.club_sid = (Int32)br.ReadInt32();
		instance.nickname = (byte[])br.ReadBytes((int)40);
		instance.result = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// Two Int32 fields, 8 payload bytes, read as account_sid then club_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Change_ClubInfo
{
	public MsgBase msgBase;
	public Int32 account_sid;
	public Int32 club_sid;

	public static object Parse(BinaryReader br)
	{
		SC_Change_ClubInfo instance = new SC_Change_ClubInfo();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.account_sid = (Int32)br.ReadInt32();
		instance.club_sid = (Int32)br.ReadInt32();
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_System_Message
{
	public MsgBase msgBase;
	public Int32 club_sid;
	public Int32 type;

	public static object Parse(BinaryReader br)
	{
		SC_Club_System_Message instance = new SC_Club_System_Message();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.club_sid = (Int32)br.ReadInt32();
		instance.type = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// SC_System_Message and SC_System_Channel_Message have identical layouts and Parse steps. The
/// payload is 40 + 3*4 = 52 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_System_Message
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	public Int32 get_type;
	public Int32 get;
	public Int32 param;

	public static object Parse(BinaryReader br)
	{
		SC_System_Message instance = new SC_System_Message();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.nickname = (byte[])br.ReadBytes((int)40);
		instance.get_type = (Int32)br.ReadInt32();
		instance.get = (Int32)br.ReadInt32();
		instance.param = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// The field layout and read order match SC_System_Message exactly; only the class differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_System_Channel_Message
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	public Int32 get_type;
	public Int32 get;
	public Int32 param;

	public static object Parse(BinaryReader br)
	{
		SC_System_Channel_Message instance = new SC_System_Channel_Message();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.nickname = (byte[])br.ReadBytes((int)40);
		instance.get_type = (Int32)br.ReadInt32();
		instance.get = (Int32)br.ReadInt32();
		instance.param = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// The Item and Card variants both set S2S_SYSTEM_CHANNEL_MESSAGE as the command. They differ only
/// in the type of the trailing item field, so only the size written to the header can vary between
/// them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_System_Channel_Message_Item
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	public Int32 get_type;
	public Int32 get;
	public Int32 param;
	public BasicItemInfo item;
	public CS_System_Channel_Message_Item()
	{
		// item is not set here; WriteArray writes whatever value the caller has placed in it
		// before sending.
		msgBase.msg = MSG_COMMAND.S2S_SYSTEM_CHANNEL_MESSAGE; msgBase.size = Marshal.SizeOf(this);
		nickname = new byte[40];
	}

	public void WriteArray(BinaryWriter bw)
	{
		// Sends the same leading fields as SC_System_Channel_Message (nickname, get_type, get,
		// param), followed by the item record.
		CNetConverter.WriteFields(bw, new object[] { msgBase,  nickname,  get_type,  get,  param,  item });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_System_Channel_Message_Card
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)40)]
	public byte[] nickname;
	public Int32 get_type;
	public Int32 get;
	public Int32 param;
	public BasicCardEx item;
	public CS_System_Channel_Message_Card()
	{
		msgBase.msg = MSG_COMMAND.S2S_SYSTEM_CHANNEL_MESSAGE; msgBase.size = Marshal.SizeOf(this);
		nickname = new byte[40];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  nickname,  get_type,  get,  param,  item });
	}
}

// NET_Ping

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Ping
{
	public MsgBase msgBase;
	public Int64 timestamp;
	public CS_Ping()
	{
		// The timestamp is local-clock DateTime.Ticks in 100-nanosecond units. It is taken once at
		// construction, so a ping built early and sent later carries its construction time.
		msgBase.msg = MSG_COMMAND.CS_PING; msgBase.size = Marshal.SizeOf(this);  timestamp = System.DateTime.Now.Ticks;
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  timestamp });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Ping
{
	public MsgBase msgBase;
	public Int64 timestamp;

	/// <summary>
	/// The timestamp is kept as a raw Int64; nothing here converts it to a DateTime or measures
	/// elapsed time.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Ping instance = new SC_Ping();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.timestamp = (Int64)br.ReadInt64();
		return instance;
	}
}

// 長城合宿 #2269

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_WallJungEk
{
	public MsgBase msgBase;
	public CS_WallJungEk()
	{
		msgBase.msg = MSG_COMMAND.CS_WALL_JUNG_EK; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}
/// <summary>
/// Reply payload: two Int32 values and one byte, 4 + 4 + 1 = 9 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_WallJungEk
{
	public MsgBase msgBase;
	public Int32 remain_time;
	public Int32 buy_cnt;
	public byte error_code;

	public static object Parse(BinaryReader br)
	{
		SC_WallJungEk instance = new SC_WallJungEk();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.remain_time = (Int32)br.ReadInt32();
		instance.buy_cnt = (Int32)br.ReadInt32();
		instance.error_code = (byte)br.ReadByte();
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyMatchRewardInfo
{
	public MsgBase msgBase;
	public CS_GalaxyMatchRewardInfo()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_REWARD_INFO; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}
/// <summary>
/// The request before this class is header-only; this reply carries four Int32 amounts followed by
/// four single-byte fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyMatchRewardInfo
{
	public MsgBase msgBase;
	public Int32 spirit_stone_box;
	public Int32 gold;
	public Int32 gold_plus;
	public Int32 gp;
	public byte stone_box_daebak;
	public byte gold_daebak;
	public byte gp_daebak;
	public byte error_code;

	/// <summary>
	/// Reads all four Int32 values before any of the bytes, 16 + 4 = 20 payload bytes. Reordering
	/// the fields would misread every value after the change.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_GalaxyMatchRewardInfo instance = new SC_GalaxyMatchRewardInfo();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.spirit_stone_box = (Int32)br.ReadInt32();
		instance.gold = (Int32)br.ReadInt32();
		instance.gold_plus = (Int32)br.ReadInt32();
		instance.gp = (Int32)br.ReadInt32();
		instance.stone_box_daebak = (byte)br.ReadByte();
		instance.gold_daebak = (byte)br.ReadByte();
		instance.gp_daebak = (byte)br.ReadByte();
		instance.error_code = (byte)br.ReadByte();
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GalaxyEarnMatchReward
{
	public MsgBase msgBase;
	public byte type;
	public CS_GalaxyEarnMatchReward()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_EARN_MATCH_REWARD; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  type });
	}
}

/// <summary>
/// The layout is byte, four Int32 values, byte, 1 + 16 + 1 = 18 bytes. With Pack = 1 the Int32
/// values start at an odd offset, with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyEarnMatchReward
{
	public MsgBase msgBase;
	public byte type;
	public Int32 amount;
	public Int32 exp;
	public Int32 gold_plus;
	public Int32 exp_plus;
	public byte error_code;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyEarnMatchReward instance = new SC_GalaxyEarnMatchReward();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.type = (byte)br.ReadByte();
		instance.amount = (Int32)br.ReadInt32();
		instance.exp = (Int32)br.ReadInt32();
		instance.gold_plus = (Int32)br.ReadInt32();
		instance.exp_plus = (Int32)br.ReadInt32();
		instance.error_code = (byte)br.ReadByte();
		return instance;
	}
}

/// <summary>
/// Four Int32 fields, 16 payload bytes, read in declared order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GalaxyPromoteReward
{
	public MsgBase msgBase;
	public Int32 prev_league_index;
	public Int32 cur_league_index;
	public Int32 earn_crystal;
	public Int32 earn_chawonsuk;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyPromoteReward instance = new SC_GalaxyPromoteReward();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.prev_league_index = (Int32)br.ReadInt32();
		instance.cur_league_index = (Int32)br.ReadInt32();
		instance.earn_crystal = (Int32)br.ReadInt32();
		instance.earn_chawonsuk = (Int32)br.ReadInt32();
		return instance;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Transfer_Hold
{
	public MsgBase msgBase;
	public byte hold_slot;
	public CS_Transfer_Hold()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_HOLD; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  hold_slot });
	}
}

/// <summary>
/// result is a byte followed directly by an Int64, 9 bytes. SC_Item_Option_Regrant below uses an
/// Int32 remain_cost (5 bytes), so the width must be kept per reply.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Transfer_Hold
{
	public MsgBase msgBase;
	public byte result;
	public Int64 remain_cost;

	public static object Parse(BinaryReader br)
	{
		SC_Transfer_Hold instance = new SC_Transfer_Hold();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.result = (byte)br.ReadByte();
		instance.remain_cost = (Int64)br.ReadInt64();
		return instance;
	}
}

// 초월옵션

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Option_Regrant
{
	public MsgBase msgBase;
	public Int64 item_sid;
	public CS_Item_Option_Regrant()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_OPTION_REGRANT; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  item_sid });
	}
}

/// <summary>
/// remain_cost here is an Int32, unlike the Int64 in SC_Transfer_Hold; the payload is 1 + 4 = 5
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Option_Regrant
{
	public MsgBase msgBase;
	public byte result;
	public Int32 remain_cost;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Option_Regrant instance = new SC_Item_Option_Regrant();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.result = (byte)br.ReadByte();
		instance.remain_cost = (Int32)br.ReadInt32();
		return instance;
	}
}

/// <summary>
/// The request carries an Int64 item_sid and an Int32 select, 12 payload bytes. Its reply carries
/// only a one-byte result.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Item_Option_Regrant_Commit
{
	public MsgBase msgBase;
	public Int64 item_sid;
	public Int32 select;
	public CS_Item_Option_Regrant_Commit()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_OPTION_REGRANT_COMMIT; msgBase.size = Marshal.SizeOf(this);
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase,  item_sid,  select });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Option_Regrant_Commit
{
	public MsgBase msgBase;
	public byte result;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Option_Regrant_Commit instance = new SC_Item_Option_Regrant_Commit();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.result = (byte)br.ReadByte();
		return instance;
	}
}

// #2439
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicEquipedSkinInfo
{
	/// <summary>
	/// The packed size is 4 + 1 + 1 + 1 = 7 bytes.
	/// </summary>
	public Int32 card_base_id;
	public byte basic_skin;
	public byte special_skin;
	public byte special_open;
	/// <summary>
	/// Returns object, so the struct is boxed; a caller's cast unboxes a copy.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		BasicEquipedSkinInfo instance = new BasicEquipedSkinInfo();
		instance.card_base_id = (Int32)br.ReadInt32();
		instance.basic_skin = (byte)br.ReadByte();
		instance.special_skin = (byte)br.ReadByte();
		instance.special_open = (byte)br.ReadByte();
		return instance;
	}
}
/// <summary>
/// Parse reads only the header and count, leaving the reader right after count; no entries are read
/// here, whatever count says.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllEquipedSkinData
{
	public MsgBase msgBase;
	public Int32 count;

	public static object Parse(BinaryReader br)
	{
		SC_AllEquipedSkinData instance = new SC_AllEquipedSkinData();
		instance.msgBase = (MsgBase)MsgBase.Parse(br);
		instance.count = (Int32)br.ReadInt32();
		return instance;
	}
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicSkinDetailInfo
{
        /// <summary>
        /// Each record is 4 + 4 + 1 + 1 + 1 = 11 bytes packed; the array readers below depend on
        /// that exact size.
        /// </summary>
        public Int32 skin_id;
        public Int32 remain_time;
        public byte is_open;
        public byte is_sale;
        public byte is_equip;
        /// <summary>
        /// Returns a boxed struct. The casts in the array loops and in SC_BuySkin unbox a separate
        /// copy into each slot or field.
        /// </summary>
        public static object Parse(BinaryReader br)
        {
                BasicSkinDetailInfo instance = new BasicSkinDetailInfo();
                instance.skin_id = (Int32)br.ReadInt32();
                instance.remain_time = (Int32)br.ReadInt32();
                instance.is_open = (byte)br.ReadByte();
                instance.is_sale = (byte)br.ReadByte();
                instance.is_equip = (byte)br.ReadByte();
                return instance;
        }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SkinInfo
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public CS_SkinInfo()
        {
                msgBase.msg = MSG_COMMAND.CS_SKIN_INFO; msgBase.size = Marshal.SizeOf(this);
        }

        public void WriteArray(BinaryWriter bw)
        {
                CNetConverter.WriteFields(bw, new object[] { msgBase,  card_base_id });
        }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SkinInfo
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public byte basic_skin_open;
        public byte basic_skin_equip;
        /// <summary>
        /// Always seven entries of 11 bytes, 77 bytes. The full SC_SkinInfo payload is 4 + 1 + 1 +
        /// 77 = 83 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)7)]
        public BasicSkinDetailInfo[] special_skin_info;

        public static object Parse(BinaryReader br)
        {
                SC_SkinInfo instance = new SC_SkinInfo();
                instance.msgBase = (MsgBase)MsgBase.Parse(br);
                instance.card_base_id = (Int32)br.ReadInt32();
                instance.basic_skin_open = (byte)br.ReadByte();
                instance.basic_skin_equip = (byte)br.ReadByte();
                // The loop runs exactly seven times, from the array length. Each pass calls
                // BasicSkinDetailInfo.Parse, which consumes 11 bytes.
                instance.special_skin_info = new BasicSkinDetailInfo[7];
                for (int _i = 0; _i < instance.special_skin_info.Length; _i++)
                {
                        instance.special_skin_info[_i] = (BasicSkinDetailInfo)BasicSkinDetailInfo.Parse(br);
                }
                return instance;
        }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_BuySkin
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public Int32 skin_id;
        public byte is_sale;
        public CS_BuySkin()
        {
                msgBase.msg = MSG_COMMAND.CS_BUY_SKIN; msgBase.size = Marshal.SizeOf(this);
        }

        public void WriteArray(BinaryWriter bw)
        {
                CNetConverter.WriteFields(bw, new object[] { msgBase,  card_base_id,  skin_id,  is_sale });
        }
}

/// <summary>
/// The reply payload is 4 + 1 + 1 + 11 = 17 bytes: card id, error code, new index, then one detail
/// record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuySkin
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public byte error_code;
        public byte new_skin_index;
        public BasicSkinDetailInfo cur_skin_info;

        public static object Parse(BinaryReader br)
        {
                SC_BuySkin instance = new SC_BuySkin();
                instance.msgBase = (MsgBase)MsgBase.Parse(br);
                instance.card_base_id = (Int32)br.ReadInt32();
                instance.error_code = (byte)br.ReadByte();
                instance.new_skin_index = (byte)br.ReadByte();
                instance.cur_skin_info = (BasicSkinDetailInfo)BasicSkinDetailInfo.Parse(br);
                return instance;
        }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_BuySkin_Package
{
        public MsgBase msgBase;
        public Int32 package_id;
        public CS_BuySkin_Package()
        {
                msgBase.msg = MSG_COMMAND.CS_BUY_SKIN_PACKAGE; msgBase.size = Marshal.SizeOf(this);
        }

        public void WriteArray(BinaryWriter bw)
        {
                CNetConverter.WriteFields(bw, new object[] { msgBase,  package_id });
        }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuySkin_Package
{
        public MsgBase msgBase;
        /// <summary>
        /// error_code comes first here, before the Int32 package_id, unlike SC_BuySkin where the
        /// card id leads.
        /// </summary>
        public byte error_code;
        public Int32 package_id;
        /// <summary>
        /// Ten fixed entries make 110 bytes; with error_code and package_id the payload is 115
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)10)]
        public BasicSkinDetailInfo[] skin_info;

        public static object Parse(BinaryReader br)
        {
                SC_BuySkin_Package instance = new SC_BuySkin_Package();
                instance.msgBase = (MsgBase)MsgBase.Parse(br);
                instance.error_code = (byte)br.ReadByte();
                instance.package_id = (Int32)br.ReadInt32();
                instance.skin_info = new BasicSkinDetailInfo[10];
                // All ten records are read whatever value error_code holds, so the stream position
                // after Parse does not depend on success.
                for (int _i = 0; _i < instance.skin_info.Length; _i++)
                {
                        instance.skin_info[_i] = (BasicSkinDetailInfo)BasicSkinDetailInfo.Parse(br);
                }
                return instance;
        }
}
/// <summary>
/// The request payload is 4 + 1 + 1 + 1 = 7 bytes, written as card id, index, skin type, then equip
/// type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_EquipSkin
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public byte skin_index;
        public byte skin_type;
        public byte equip_type;
        public CS_EquipSkin()
        {
                msgBase.msg = MSG_COMMAND.CS_EQUIP_SKIN; msgBase.size = Marshal.SizeOf(this);
        }

        public void WriteArray(BinaryWriter bw)
        {
                CNetConverter.WriteFields(bw, new object[] { msgBase,  card_base_id,  skin_index,  skin_type,  equip_type });
        }
}

/// <summary>
/// The reply is 4 + 4*1 = 8 payload bytes, read as card_base_id, error_code, skin_type,
/// equiped_skin_index, then equip_type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EquipSkin
{
        public MsgBase msgBase;
        public Int32 card_base_id;
        public byte error_code;
        public byte skin_type;
        public byte equiped_skin_index;
        public byte equip_type;

        public static object Parse(BinaryReader br)
        {
                SC_EquipSkin instance = new SC_EquipSkin();
                instance.msgBase = (MsgBase)MsgBase.Parse(br);
                instance.card_base_id = (Int32)br.ReadInt32();
                instance.error_code = (byte)br.ReadByte();
                instance.skin_type = (byte)br.ReadByte();
                instance.equiped_skin_index = (byte)br.ReadByte();
                instance.equip_type = (byte)br.ReadByte();
                return instance;
        }
}
