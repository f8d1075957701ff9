/*
 * Defines the binary messages exchanged with the server for sponsors, chain missions, friends,
 * passive upgrades and all-star rooms. Every record is laid out sequentially with Pack = 1, so no
 * padding bytes sit between fields and each field starts right after the previous one. Each CS_
 * class stamps its MSG_COMMAND and its own marshaled size into msgBase in the constructor. Its
 * WriteArray then hands the header and the fields, in declaration order, to
 * CNetConverter.WriteFields. Each SC_ class offers a static Parse that calls MsgBase.Parse first
 * and then reads every field from the same BinaryReader in declared order, returning the packet
 * typed as object. Nested Basic* records are parsed inline from that shared reader position, so
 * one read out of order shifts every field after it.
 */
using System.Runtime.InteropServices;
using System.IO;

/*
 
 E, CS ==> Client To Server
 E, SC ==> Server To client

 CS_ ==> 클라이언트에서 서버로 패킷을 보낼때
 SC_ ==> 서버에서 클라이언트로 패킷을 보낼때

 */

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_SponsorChangeFail {
	public	MsgBase		msgBase;
	public		byte			error_code;

	/// <summary>
	/// The empty constructor leaves every field at its default; Parse is what fills the packet,
	/// starting with the header.
	/// </summary>
	public SC_SponsorChangeFail() {}

	/// <summary>
	/// Consumes the header through MsgBase.Parse and then exactly one byte, so br must sit at the
	/// start of the header. BinaryReader.ReadByte throws EndOfStreamException if the stream ends
	/// before that byte.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_SponsorChangeFail();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.error_code = br.ReadByte();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_SponsorAdd {
	public	MsgBase		msgBase;
	public		int				sponsor_id;

	public CS_SponsorAdd() {
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_ADD;
		// Marshal.SizeOf measures the unmanaged layout under Pack = 1, so the size is the MsgBase
		// size plus 4 bytes for sponsor_id with no padding. sponsor_id stays 0 until the caller
		// sets it.
		msgBase.size = Marshal.SizeOf ( typeof(CS_SponsorAdd) );
	}

	public void WriteArray(BinaryWriter bw)	{
		// The header is passed first and sponsor_id second, the same order as the declared layout
		// that was counted into msgBase.size.
		CNetConverter.WriteFields(bw, msgBase, sponsor_id);
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_SponsorAdd {
	public	MsgBase		msgBase;
	public		byte			return_code;

	public SC_SponsorAdd() {}

	/// <summary>
	/// return_code is copied as a raw byte; nothing in this file gives its values any meaning.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_SponsorAdd();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.return_code = br.ReadByte();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_SponsorMissionReward {
	public	MsgBase		msgBase;
	public		int				sponsor_id;
	public		int				index;

	public CS_SponsorMissionReward() {
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_MISSION_REWARD;
		// Two 4-byte ints follow the header, sponsor_id then index, so the size is the MsgBase
		// size plus 8.
		msgBase.size = Marshal.SizeOf ( typeof(CS_SponsorMissionReward) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, sponsor_id, index);
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_SponsorMissionReward {
	public	MsgBase		msgBase;
	public		int				sponsor_id;
	public		int				index;
	public		byte			reward_type;
	public		int				reward_value;

	public SC_SponsorMissionReward() {}

	/// <summary>
	/// After the header the reads are sponsor_id, index, reward_type and reward_value: 4 + 4 + 1 +
	/// 4 = 13 bytes. The single byte sits between the ints unaligned, because Pack = 1 allows that.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_SponsorMissionReward();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.sponsor_id = br.ReadInt32();
			packet.index = br.ReadInt32();
			packet.reward_type = br.ReadByte();
			packet.reward_value = br.ReadInt32();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_SponsorMissionRewardFail {
	public	MsgBase		msgBase;
	public		int				sponsor_id;
	public		int				index;
	public		int				fail_reason;

	public SC_SponsorMissionRewardFail() {}

	/// <summary>
	/// Unlike the byte error codes in the other fail packets, fail_reason is read as a 4-byte
	/// Int32, making the body 12 bytes.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_SponsorMissionRewardFail();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.sponsor_id = br.ReadInt32();
			packet.index = br.ReadInt32();
			packet.fail_reason = br.ReadInt32();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public struct BasicChainMission {
	public		int				mission_id;
	public		byte			status;
	public		int				val;

	/// <summary>
	/// Reads a 9-byte body (mission_id 4, status 1, val 4) with no MsgBase header. Because this is
	/// a struct, the result comes back boxed in object, and callers unbox it by casting to
	/// BasicChainMission.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var info = new BasicChainMission();
			info.mission_id = br.ReadInt32();
			info.status = br.ReadByte();
			info.val = br.ReadInt32();
return info;
	}
}

/// <summary>
/// This is a header-only request: msgBase.size equals the marshaled size of MsgBase alone, and
/// WriteFields receives nothing else.
/// </summary>
[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_ChainMissionList {
	public	MsgBase		msgBase;

	public CS_ChainMissionList() {
		msgBase.msg = MSG_COMMAND.CS_CHAIN_MISSION_LIST;
		msgBase.size = Marshal.SizeOf ( typeof(CS_ChainMissionList) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_ChainMissionList {
	public	MsgBase		msgBase;
	public		int				chain_mission_count;

	public SC_ChainMissionList() {}

	/// <summary>
	/// Parse stops after chain_mission_count, so any bytes that follow in the stream are left
	/// unread in br.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_ChainMissionList();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.chain_mission_count = br.ReadInt32();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AddChainMission {
	public	MsgBase		msgBase;
	public	BasicChainMission		added_mission;

	public SC_AddChainMission() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_AddChainMission();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			// The nested mission is read from the same reader right after the header, consuming 9
			// more bytes.
			packet.added_mission = (BasicChainMission) BasicChainMission.Parse ( br );
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_ClearChainMission {
	public	MsgBase		msgBase;
	public	BasicChainMission		cleared_mission;

	public SC_ClearChainMission() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_ClearChainMission();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			// The byte layout is identical to SC_AddChainMission: a header followed by one 9-byte
			// BasicChainMission.
			packet.cleared_mission = (BasicChainMission) BasicChainMission.Parse ( br );
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_ChainMissionReward {
	public	MsgBase		msgBase;
	public		int				chain_mission_id;

	public CS_ChainMissionReward() {
		msgBase.msg = MSG_COMMAND.CS_CHAIN_MISSION_REWARD;
		msgBase.size = Marshal.SizeOf ( typeof(CS_ChainMissionReward) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, chain_mission_id);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_ChainMissionReward {
	public	MsgBase		msgBase;
	public		int				chain_mission_id;
	public		byte			reward_type;
	public		int				reward_value;

	public SC_ChainMissionReward() {}

	/// <summary>
	/// The body is 9 bytes: chain_mission_id (4), the single-byte reward_type, then reward_value
	/// (4).
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_ChainMissionReward();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.chain_mission_id = br.ReadInt32();
			packet.reward_type = br.ReadByte();
			packet.reward_value = br.ReadInt32();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_ChainMissionRewardFail {
	public	MsgBase		msgBase;
	public		int				chain_mission_id;
	public		byte			error_code;

	public SC_ChainMissionRewardFail() {}

	/// <summary>
	/// Here the id comes before the byte error_code, so the body is 5 bytes.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_ChainMissionRewardFail();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.chain_mission_id = br.ReadInt32();
			packet.error_code = br.ReadByte();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_FriendAndRecommend {
	public	MsgBase		msgBase;
	public		byte			type;

	public CS_FriendAndRecommend() {
		msgBase.msg = MSG_COMMAND.CS_FRIEND_AND_RECOMMEND;
		// type is a single byte, so msgBase.size is the MsgBase size plus 1.
		msgBase.size = Marshal.SizeOf ( typeof(CS_FriendAndRecommend) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, type);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_FriendAndRecommend {
	public	MsgBase		msgBase;
	public		int				count;

	public SC_FriendAndRecommend() {}

	/// <summary>
	/// Only the header and the 4-byte count are consumed; the reader is left positioned right after
	/// count.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_FriendAndRecommend();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.count = br.ReadInt32();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_Friend {
	public	MsgBase		msgBase;

	/// <summary>
	/// This request carries only the header, so its declared size is the marshaled size of MsgBase.
	/// </summary>
	public CS_Friend() {
		msgBase.msg = MSG_COMMAND.CS_FRIEND;
		msgBase.size = Marshal.SizeOf ( typeof(CS_Friend) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_Friend {
	public	MsgBase		msgBase;
	public		int				my_friend_count;

	public SC_Friend() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_Friend();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			// As with the other count replies, nothing past my_friend_count is read here.
			packet.my_friend_count = br.ReadInt32();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_FriendRequest {
	public	MsgBase		msgBase;
	public		int				target_account_sid;

	public CS_FriendRequest() {
		msgBase.msg = MSG_COMMAND.CS_FRIEND_REQUEST;
		// The size adds the 4-byte target_account_sid to the header.
		msgBase.size = Marshal.SizeOf ( typeof(CS_FriendRequest) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, target_account_sid);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_FriendRequest {
	public	MsgBase		msgBase;
	public		byte			result;

	public SC_FriendRequest() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_FriendRequest();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.result = br.ReadByte();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_FriendResponse {
	public	MsgBase		msgBase;
	public		int				target_account_sid;
	public		byte			agree_ck;

	public CS_FriendResponse() {
		msgBase.msg = MSG_COMMAND.CS_FRIEND_RESPONSE;
		// agree_ck follows the 4-byte target id, so the size is the MsgBase size plus 5.
		msgBase.size = Marshal.SizeOf ( typeof(CS_FriendResponse) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, target_account_sid, agree_ck);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_FriendResponse {
	public	MsgBase		msgBase;
	public		byte			result;

	public SC_FriendResponse() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_FriendResponse();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.result = br.ReadByte();
return packet;
	}
}

//------------------------------------------------------------

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public struct BasicRecommendFriendInfo {
	/// <summary>
	/// This fixed 40-byte buffer is filled by br.ReadBytes(40). ReadBytes returns a shorter array
	/// instead of throwing when the stream ends early, so the length is 40 only when the full
	/// record is present.
	/// </summary>
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 40 )]
	public		byte[]		friend_nickname;
	public		ushort			friend_lv;
	public		int				friend_sid;
	public		int				card_id;
	public		ushort			card_lv;
	/// <summary>
	/// The four plusCnt counters are consecutive UInt16 values, 8 bytes in all, in POW, TEC, PHY,
	/// SPD order.
	/// </summary>
	public		ushort			iPOWplusCnt;
	public		ushort			iTECplusCnt;
	public		ushort			iPHYplusCnt;
	public		ushort			iSPDplusCnt;
	public		ushort			iClover;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4 )]
	public		byte[]		iPassiveLv;
	public		ushort			skill_lv;
	public		byte			special_enchant_lv;
	public		byte			overdrive_lv;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3 )]
	public		byte[]		country;
	public		int				pvp_score;
	public		int				ability;
	public		byte			basic_skin_equip;
	public		byte			special_skin_equip;
	public		int				emblem;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 60 )]
	public		byte[]		club_name;
	public		int				club_sid;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5 )]
	public	BasicItemInfo[]		iItemInfo;
	public		byte			love;
	public		ushort			iClover_Skin;

	/// <summary>
	/// The fixed fields before the item array total 151 bytes: 40 name + 2 + 4 + 4 + 2 + 10 for
	/// five UInt16 + 4 passive + 2 + 1 + 1 + 3 country + 4 + 4 + 1 + 1 + 4 + 60 club name + 4
	/// club_sid. love and iClover_Skin then add 3 more, giving 154 bytes plus the five items.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var info = new BasicRecommendFriendInfo();
			info.friend_nickname = br.ReadBytes(40);
			info.friend_lv = br.ReadUInt16();
			info.friend_sid = br.ReadInt32();
			info.card_id = br.ReadInt32();
			info.card_lv = br.ReadUInt16();
			info.iPOWplusCnt = br.ReadUInt16();
			info.iTECplusCnt = br.ReadUInt16();
			info.iPHYplusCnt = br.ReadUInt16();
			info.iSPDplusCnt = br.ReadUInt16();
			info.iClover = br.ReadUInt16();
			info.iPassiveLv = br.ReadBytes(4);
			info.skill_lv = br.ReadUInt16();
			info.special_enchant_lv = br.ReadByte();
			info.overdrive_lv = br.ReadByte();
			info.country = br.ReadBytes(3);
			info.pvp_score = br.ReadInt32();
			info.ability = br.ReadInt32();
			info.basic_skin_equip = br.ReadByte();
			info.special_skin_equip = br.ReadByte();
			info.emblem = br.ReadInt32();
			info.club_name = br.ReadBytes(60);
			info.club_sid = br.ReadInt32();
			// The array is allocated at 5 entries, matching SizeConst, and its slots are parsed in
			// index order. The trailing love byte is therefore read only after all five items.
			info.iItemInfo = new BasicItemInfo[ 5 ];
			for ( int i = 0; i < info.iItemInfo.Length; i++ ) {
				info.iItemInfo[ i ] = (BasicItemInfo) BasicItemInfo.Parse ( br );
			}
			info.love = br.ReadByte();
			info.iClover_Skin = br.ReadUInt16();
return info;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class BasicFriendInfo {
	public	BasicRecommendFriendInfo		friend_info;
	public		byte			agree_ck;
	public		uint			last_play_time;
	public		byte			friend_type;

	public BasicFriendInfo() {}

	public static object Parse ( BinaryReader br ) {
var info = new BasicFriendInfo();
			// The nested record must be parsed first because its 154 bytes plus items precede
			// agree_ck in the stream.
			info.friend_info = (BasicRecommendFriendInfo) BasicRecommendFriendInfo.Parse ( br );
			info.agree_ck = br.ReadByte();
			info.last_play_time = br.ReadUInt32();
			info.friend_type = br.ReadByte();
return info;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_FriendDelete {
	public	MsgBase		msgBase;
	public		int				delete_friend_sid;

	public CS_FriendDelete() {
		msgBase.msg = MSG_COMMAND.CS_FRIEND_DELETE;
		// delete_friend_sid is an int, so the size is the MsgBase size plus 4.
		msgBase.size = Marshal.SizeOf ( typeof(CS_FriendDelete) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, delete_friend_sid);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_FriendDelete {
	public	MsgBase		msgBase;
	public		byte			result;

	public SC_FriendDelete() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_FriendDelete();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.result = br.ReadByte();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_UpdatePassive {
	/// <summary>
	/// By C# default SPECIALIZE is 0 and RESET is 1. The type field is declared int, not
	/// PacketType, so an enum value must be cast to be stored there.
	/// </summary>
	public enum PacketType { SPECIALIZE, RESET }
	public	MsgBase		msgBase;
	public		int				type;
	public		long			card_sid;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4 )]
	public		byte[]		passive_lv;

	public CS_UpdatePassive() {
		msgBase.msg = MSG_COMMAND.CS_UPDATE_PASSIVE;
		// The sum is type 4 + card_sid 8 + passive_lv 4, so msgBase.size is the MsgBase size plus
		// 16.
		msgBase.size = Marshal.SizeOf ( typeof(CS_UpdatePassive) );
		// The array is created at its SizeConst length, so it is non-null when passed to
		// WriteFields and matches the 4 bytes counted into msgBase.size.
		passive_lv = new byte[ 4 ];
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, type, card_sid, passive_lv);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_UpdatePassive {
	public	MsgBase		msgBase;
	public		byte			error_code;

	public SC_UpdatePassive() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_UpdatePassive();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.error_code = br.ReadByte();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_AllStarCreate {
	public	MsgBase		msgBase;
	public		long			using_card;
	public		byte			join_pos;

	public CS_AllStarCreate() {
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_CREATE;
		// using_card is 8 bytes and join_pos 1, so the size is the MsgBase size plus 9.
		msgBase.size = Marshal.SizeOf ( typeof(CS_AllStarCreate) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, using_card, join_pos);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public struct BasicAllStarRoomInfo {
	public		long			room_sid;
	public		int				join_count;
	public		int				match_id;
	public		byte			room_status;
	public		uint			expire_remain_time;
	public		int				my_card_id;
	public		byte			my_join_status;

	/// <summary>
	/// Reads a 26-byte record: room_sid 8, join_count 4, match_id 4, room_status 1,
	/// expire_remain_time 4 as UInt32, my_card_id 4, my_join_status 1. The unaligned byte fields
	/// are why Pack = 1 matters here.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var info = new BasicAllStarRoomInfo();
			info.room_sid = br.ReadInt64();
			info.join_count = br.ReadInt32();
			info.match_id = br.ReadInt32();
			info.room_status = br.ReadByte();
			info.expire_remain_time = br.ReadUInt32();
			info.my_card_id = br.ReadInt32();
			info.my_join_status = br.ReadByte();
return info;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarCreate {
	public	MsgBase		msgBase;
	public	BasicAllStarRoomInfo		my_room_info;

	public SC_AllStarCreate() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarCreate();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			// The room record is read straight after the header, so the whole reply is the header
			// plus 26 bytes.
			packet.my_room_info = (BasicAllStarRoomInfo) BasicAllStarRoomInfo.Parse ( br );
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_AllStarList {
	public	MsgBase		msgBase;

	public CS_AllStarList() {
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_LIST;
		msgBase.size = Marshal.SizeOf ( typeof(CS_AllStarList) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarList {
	public	MsgBase		msgBase;
	public		int				count;

	public SC_AllStarList() {}

	/// <summary>
	/// Only the header and count are consumed; any bytes after count remain in br.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarList();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.count = br.ReadInt32();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_MyAllStar {
	public	MsgBase		msgBase;

	public CS_MyAllStar() {
		msgBase.msg = MSG_COMMAND.CS_MY_ALLSTAR;
		// This is a header-only request like CS_AllStarList, differing only in its command value.
		msgBase.size = Marshal.SizeOf ( typeof(CS_MyAllStar) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_MyAllStar {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				total_other_room_cnt;
	public		byte			my_room_join_cnt;
	public		uint			remain_time;
	public		int				match_id;
	public		byte			raid_level;

	public SC_MyAllStar() {}

	/// <summary>
	/// The body is 22 bytes: room_sid 8, total_other_room_cnt 4, my_room_join_cnt 1, remain_time 4
	/// as UInt32, match_id 4, raid_level 1.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_MyAllStar();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			packet.total_other_room_cnt = br.ReadInt32();
			packet.my_room_join_cnt = br.ReadByte();
			packet.remain_time = br.ReadUInt32();
			packet.match_id = br.ReadInt32();
			packet.raid_level = br.ReadByte();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_AllStarJoin {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		long			card_sid;
	public		byte			reserved_join_pos;

	public CS_AllStarJoin() {
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_JOIN;
		// room_sid and card_sid are both 8 bytes and reserved_join_pos is 1, so the size is the
		// MsgBase size plus 17.
		msgBase.size = Marshal.SizeOf ( typeof(CS_AllStarJoin) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, room_sid, card_sid, reserved_join_pos);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public struct BasicAllStarSlotInfo {
	public		byte			joined_pos;
	public		byte			joined_status;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4 )]
	public		byte[]		passive_lv;
	public		int				card_id;
	public		int				user_handle;
	public		ushort			card_lv;
	public		byte			is_owner_card;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 40 )]
	public		byte[]		nickname;
	public		ushort			iPOWplusCnt;
	public		ushort			iTECplusCnt;
	public		ushort			iPHYplusCnt;
	public		ushort			iSPDplusCnt;

	/// <summary>
	/// Reads 65 bytes: 1 + 1 + 4 passive levels + card_id 4 + user_handle 4 + card_lv 2 + 1 + 40
	/// nickname + 8 for the four UInt16 counters. Here passive_lv precedes card_id, unlike
	/// BasicRecommendFriendInfo, so these two readers are not interchangeable.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var info = new BasicAllStarSlotInfo();
			info.joined_pos = br.ReadByte();
			info.joined_status = br.ReadByte();
			info.passive_lv = br.ReadBytes(4);
			info.card_id = br.ReadInt32();
			info.user_handle = br.ReadInt32();
			info.card_lv = br.ReadUInt16();
			info.is_owner_card = br.ReadByte();
			info.nickname = br.ReadBytes(40);
			info.iPOWplusCnt = br.ReadUInt16();
			info.iTECplusCnt = br.ReadUInt16();
			info.iPHYplusCnt = br.ReadUInt16();
			info.iSPDplusCnt = br.ReadUInt16();
return info;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarJoin {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public	BasicAllStarSlotInfo		joined_info;

	public SC_AllStarJoin() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarJoin();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			// room_sid is read before the slot record, so the slot starts 8 bytes after the
			// header.
			packet.joined_info = (BasicAllStarSlotInfo) BasicAllStarSlotInfo.Parse ( br );
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarJoinFail {
	public	MsgBase		msgBase;
	public		byte			error_code;

	public SC_AllStarJoinFail() {}

	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarJoinFail();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.error_code = br.ReadByte();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_EnterRoom {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		byte			flag;

	public CS_EnterRoom() {
		msgBase.msg = MSG_COMMAND.CS_ENTER_ROOM;
		// room_sid 8 plus the flag byte gives the MsgBase size plus 9.
		msgBase.size = Marshal.SizeOf ( typeof(CS_EnterRoom) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, room_sid, flag);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_EnterRoom {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				my_reservation_index;
	public		byte			flag;
	public		byte			hero_open;
	public		byte			raid_level;
	public		int				match_id;
	public		int				count;

	public SC_EnterRoom() {}

	/// <summary>
	/// The body is 23 bytes: room_sid 8, my_reservation_index 4, three single bytes, match_id 4,
	/// count 4. Parse stops after count, leaving anything that follows unread.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_EnterRoom();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			packet.my_reservation_index = br.ReadInt32();
			packet.flag = br.ReadByte();
			packet.hero_open = br.ReadByte();
			packet.raid_level = br.ReadByte();
			packet.match_id = br.ReadInt32();
			packet.count = br.ReadInt32();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_AllStarMatchStart {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				match_id;

	public CS_AllStarMatchStart() {
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_MATCH_START;
		// room_sid 8 plus match_id 4 gives the MsgBase size plus 12.
		msgBase.size = Marshal.SizeOf ( typeof(CS_AllStarMatchStart) );
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, room_sid, match_id);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarMatchStart {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				match_id;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5 )]
	public		int[]		reward_card_id;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5 )]
	public		int[]		reward_card_lv;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5 )]
	public		byte[]		isnewcard;

	public SC_AllStarMatchStart() {}

	/// <summary>
	/// After the 12 bytes of room_sid and match_id, Parse reads five Int32 card ids, then five
	/// Int32 levels, then five bytes: 20 + 20 + 5 = 45 bytes. The two int arrays come back to back,
	/// not interleaved per entry.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarMatchStart();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			packet.match_id = br.ReadInt32();
			packet.reward_card_id = new int[5];
			for(int i=0; i<packet.reward_card_id.Length;i++) {
				packet.reward_card_id[i]=br.ReadInt32();
			}
			packet.reward_card_lv = new int[5];
			for(int i=0; i<packet.reward_card_lv.Length;i++) {
				packet.reward_card_lv[i]=br.ReadInt32();
			}
			// ReadBytes(5) returns fewer than 5 bytes, without throwing, if the stream ends early.
			packet.isnewcard = br.ReadBytes(5);
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarMatchStartFail {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		byte			error_code;

	public SC_AllStarMatchStartFail() {}

	/// <summary>
	/// The body is 9 bytes: the 8-byte room_sid and then the error byte.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarMatchStartFail();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			packet.error_code = br.ReadByte();
return packet;
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class CS_AllStarMatchComplete {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				match_id;
	public		byte			point;
	public		byte			lose_point;
	[global::System.Runtime.InteropServices.MarshalAs ( global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3 )]
	public		int[]		contribution;

	public CS_AllStarMatchComplete() {
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf ( typeof(CS_AllStarMatchComplete) );
		// The array is created at its SizeConst length, so WriteFields receives a non-null array
		// matching the 12 bytes in the declared size.
		contribution = new int[ 3 ];
	}

	public void WriteArray(BinaryWriter bw)	{
		CNetConverter.WriteFields(bw, msgBase, room_sid, match_id, point, lose_point, contribution);
	}
}

[global::System.Runtime.InteropServices.StructLayout ( global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class SC_AllStarMatchComplete {
	public	MsgBase		msgBase;
	public		long			room_sid;
	public		int				match_id;
	public		uint			get_exp;
	public		uint			get_gold;
	public		uint			get_cash;
	public		uint			get_gp;

	public SC_AllStarMatchComplete() {}

	/// <summary>
	/// The body is 28 bytes: room_sid 8, match_id 4, then four UInt32 amounts read in exp, gold,
	/// cash, gp order.
	/// </summary>
	public static object Parse ( BinaryReader br ) {
var packet = new SC_AllStarMatchComplete();
			packet.msgBase = (MsgBase)MsgBase.Parse(br);
			packet.room_sid = br.ReadInt64();
			packet.match_id = br.ReadInt32();
			packet.get_exp = br.ReadUInt32();
			packet.get_gold = br.ReadUInt32();
			packet.get_cash = br.ReadUInt32();
			packet.get_gp = br.ReadUInt32();
return packet;
	}
}
