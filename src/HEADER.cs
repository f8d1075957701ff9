/*
 * Defines fixed-layout binary messages for card recall, skins, a short-recall record and clubs.
 * Each server-to-client type has a static Parse that reads its fields from a BinaryReader in
 * declaration order. Each client-to-server type sets its MsgBase command and byte size in its
 * constructor and passes its fields to CNetConverter.WriteFields. Nested records such as recall,
 * club, member, history and board entries are parsed the same way but have no header. Pack = 1
 * removes all padding, so declared field order and array SizeConst values form the wire layout.
 * The read order in Parse, the field list in WriteArray and the size from Marshal.SizeOf must
 * therefore change together.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Reads the header, then card_base_id, then hands the rest to BasicEquipedSkinInfo.Parse, so that
/// record's layout decides how many bytes follow card_base_id.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_OpenSkin
{

    public MsgBase msgBase;

    public Int32 card_base_id;

    public BasicEquipedSkinInfo info;


    public static Object Parse(BinaryReader br)
    {

        SC_OpenSkin data = new SC_OpenSkin();

        // Every reply starts with the header, so it is read first and leaves the reader at the
        // first body field; Parse returns Object, which is why the result is cast back.
        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.card_base_id = br.ReadInt32();

        data.info = (BasicEquipedSkinInfo)BasicEquipedSkinInfo.Parse(br);

        return data;

    }

}
/// <summary>
/// This header-less record is 53 bytes: 4 + 4 + 1 + 20 + 20 + 4, with no gap after the 1-byte
/// is_recalled because Pack = 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicRecallInfo
{

    public Int32 recall_id;

    public Int32 card_base_id; // 방출할 카드

    public Byte is_recalled; // 쿨타임 중인지 아닌지! 

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] start_date; // 방출 일시

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] end_date; // 방출 종료 일시

    public Int32 remain_time; // 초단위

    /// <summary>
    /// The struct is returned boxed as Object, so callers must unbox it with a cast to
    /// BasicRecallInfo.
    /// </summary>
    public static Object Parse(BinaryReader br)
    {

        BasicRecallInfo data = new BasicRecallInfo();

        data.recall_id = br.ReadInt32();

        data.card_base_id = br.ReadInt32();

        data.is_recalled = br.ReadByte();

        // If the stream ends early, ReadBytes(20) returns a shorter array instead of throwing,
        // while the ReadInt32 calls throw EndOfStreamException; the date bytes are kept raw and
        // are not decoded here.
        data.start_date = br.ReadBytes(20);

        data.end_date = br.ReadBytes(20);

        data.remain_time = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// Six Int16 values follow the header, each read as 2 little-endian bytes by BinaryReader, then a
/// 4-byte count: 6 × 2 + 4 = 16 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_RecallInfo
{

    public MsgBase msgBase;

    public Int16 year;

    public Int16 month;

    public Int16 day;

    public Int16 hour;

    public Int16 minute;

    public Int16 second;

    public Int32 count;


    public static Object Parse(BinaryReader br)
    {

        SC_RecallInfo data = new SC_RecallInfo();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.year = br.ReadInt16();

        data.month = br.ReadInt16();

        data.day = br.ReadInt16();

        data.hour = br.ReadInt16();

        data.minute = br.ReadInt16();

        data.second = br.ReadInt16();

        // Parse stops after count, leaving the reader just past these 4 bytes for any data that
        // follows.
        data.count = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// Request carrying one 8-byte card_sid after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RecallUpdate {

    public MsgBase msgBase;

    public Int64 card_sid;


    public CS_RecallUpdate () {

        msgBase.msg = MSG_COMMAND.CS_RECALL_UPDATE;
        // Marshal.SizeOf measures this class's declared layout, here the header plus 8 bytes for
        // card_sid; a new field changes this size automatically but must also be added to
        // WriteFields below.
        msgBase.size = Marshal.SizeOf(typeof(CS_RecallUpdate));

    }

    public void WriteArray(BinaryWriter bw)
    {
        // Fields are passed in declaration order, which must match the layout that msgBase.size
        // was computed from.
        CNetConverter.WriteFields(bw, msgBase, card_sid);
    }


}
/// <summary>
/// 32 bytes follow the header: 8 for recalled_card_sid, 4 each for new_card_id and new_card_exp, 2
/// each for the seven UInt16 values, and 1 each for new_st_lv and error_code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_RecallUpdate
{

    public MsgBase msgBase;

    public Int64 recalled_card_sid;

    public Int32 new_card_id;

    public Int32 new_card_exp;

    public UInt16 new_card_lv;

    public UInt16 new_chowall;

    public UInt16 pow;

    public UInt16 tec;

    public UInt16 phy;

    public UInt16 spd;

    public UInt16 clover;

    public Byte new_st_lv;

    public Byte error_code;

    public static Object Parse(BinaryReader br)
    {

        SC_RecallUpdate data = new SC_RecallUpdate();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.recalled_card_sid = br.ReadInt64();

        data.new_card_id = br.ReadInt32();

        data.new_card_exp = br.ReadInt32();

        data.new_card_lv = br.ReadUInt16();

        data.new_chowall = br.ReadUInt16();

        data.pow = br.ReadUInt16();

        data.tec = br.ReadUInt16();

        data.phy = br.ReadUInt16();

        data.spd = br.ReadUInt16();

        data.clover = br.ReadUInt16();

        data.new_st_lv = br.ReadByte();

        // error_code is the last byte of the body, so the whole body has to be read before it can
        // be checked.
        data.error_code = br.ReadByte();

        return data;

    }

}
/// <summary>
/// Two Int32 ids follow the header, 8 bytes of payload in total.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_New_RecallUpdate {

    public MsgBase msgBase;

    public Int32 recall_id; // 방출시킬 대상

    public Int32 target_base_id; // 재료 카드로 

    public CS_New_RecallUpdate () {

        msgBase.msg = MSG_COMMAND.CS_NEW_RECALL_UPDATE;
        msgBase.size = Marshal.SizeOf(typeof(CS_New_RecallUpdate));

    }

    public void WriteArray(BinaryWriter bw)
    {
        // recall_id is written before target_base_id; swapping the arguments would swap the two
        // ids on the wire without any other sign.
        CNetConverter.WriteFields(bw, msgBase, recall_id, target_base_id);
    }


}
/// <summary>
/// Here error_code is the first body field, unlike SC_RecallUpdate; under Pack = 1 the 1-byte code
/// is followed directly by recall_id, giving 1 + 4 + 8 + 4 = 17 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_New_RecallUpdate
{

    public MsgBase msgBase;

    public Byte error_code;

    public Int32 recall_id;

    public Int64 create_date;

    public Int32 count; // 결과 출력 개수

    public static Object Parse(BinaryReader br)
    {

        SC_New_RecallUpdate data = new SC_New_RecallUpdate();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.error_code = br.ReadByte();

        data.recall_id = br.ReadInt32();

        // create_date is read as a raw Int64 and is not converted to any date type here.
        data.create_date = br.ReadInt64();

        data.count = br.ReadInt32();

        return data;

    }

}

#region 원정~

/// <summary>
/// 12-byte record with no header: an 8-byte inven_sid followed by a 4-byte target_id.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ShortRecall_Info
{
    
	public Int64 inven_sid;

	public Int32 target_id; // 행선지 


	public static Object Parse(BinaryReader br){

		ShortRecall_Info data = new ShortRecall_Info ();

		data.inven_sid = br.ReadInt64();

		data.target_id = br.ReadInt32();

		return data;

	}

}


#endregion



// 클럽, CLUB, CLUB
#region 클럽
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicClubOther
{

    public Int32 club_sid;

    /// <summary>
    /// Text fields such as club_name are fixed-width raw byte arrays; this code applies no encoding
    /// and no trimming.
    /// </summary>
    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 60)]
    public Byte[] club_name;

    public Int32 club_exp;

    public Int32 club_rank;

    public Int32 clubpvp_rank;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] master_nickname;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] country;

    public Int32 master_sid;

    public Int32 emblem;

    public Byte join_type;	// 0: 즉시  1: 승인  2: 불가능

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] club_introduce;

    public Byte member_now_count;

    public Byte member_max_count;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] last_login;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 5)]
    public Byte[] invest; // 0 봄 ~ 4 겨울 0 회복 1 달콤 2 인기 3 화려 4 공복

    public UInt16 invest_point;

    public Byte weather;    // 0:맑음    1:비옴    2:눈옴

    /// <summary>
    /// Reads a 757-byte layout: 4+60+4+4+4+40+2+4+4+1+600+1+1+20+5+2+1. BasicClub has the same
    /// fields in the same order plus a trailing 1500-byte club_notice, so one struct cannot parse
    /// data sent as the other without the reader drifting by 1500 bytes.
    /// </summary>
    public static Object Parse(BinaryReader br)
    {

        BasicClubOther data = new BasicClubOther();

        data.club_sid = br.ReadInt32();

        data.club_name = br.ReadBytes(60);

        data.club_exp = br.ReadInt32();

        data.club_rank = br.ReadInt32();

        data.clubpvp_rank = br.ReadInt32();

        data.master_nickname = br.ReadBytes(40);

        data.country = br.ReadBytes(2);

        data.master_sid = br.ReadInt32();

        data.emblem = br.ReadInt32();

        data.join_type = br.ReadByte();

        data.club_introduce = br.ReadBytes(600);

        data.member_now_count = br.ReadByte();

        data.member_max_count = br.ReadByte();

        data.last_login = br.ReadBytes(20);

        data.invest = br.ReadBytes(5);

        data.invest_point = br.ReadUInt16();

        data.weather = br.ReadByte();

        return data;

    }

    /// <summary>
    /// Copies every field into a new BasicClub. Arrays are assigned by reference, so both structs
    /// share the same name, nickname, country, introduce, last_login and invest buffers, and
    /// editing one changes the other. club_notice has no source field and remains null in the
    /// result.
    /// </summary>
    public BasicClub ToBasicClub()
    {
        BasicClub data = new BasicClub();

        data.club_sid = this.club_sid;

        data.club_name = this.club_name;

        data.club_exp = this.club_exp;

        data.club_rank = this.club_rank;

        data.clubpvp_rank = this.clubpvp_rank;

        data.master_nickname = this.master_nickname;

        data.country = this.country;

        data.master_sid = this.master_sid;

        data.emblem = this.emblem;

        data.join_type = this.join_type;

        data.club_introduce = this.club_introduce;

        data.member_now_count = this.member_now_count;

        data.member_max_count = this.member_max_count;

        data.last_login = this.last_login;

        data.invest = this.invest;

        data.invest_point = this.invest_point;

        data.weather = this.weather;

        return data;
    }
}
/// <summary>
/// Same leading 757 bytes as BasicClubOther followed by a 1500-byte club_notice, 2257 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicClub
{

    public Int32 club_sid;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 60)]
    public Byte[] club_name;

    public Int32 club_exp;

    public Int32 club_rank;

    public Int32 clubpvp_rank;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] master_nickname;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] country;

    public Int32 master_sid;

    public Int32 emblem;

    public Byte join_type;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] club_introduce;

    public Byte member_now_count;

    public Byte member_max_count;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] last_login;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 5)]
    public Byte[] invest; // 0 봄 ~ 4 겨울(봄 겨울 위치 바뀜)

    public UInt16 invest_point;

    public Byte weather;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 1500)]
    public Byte[] club_notice;


    public static Object Parse(BinaryReader br)
    {

        BasicClub data = new BasicClub();

        data.club_sid = br.ReadInt32();

        data.club_name = br.ReadBytes(60);

        data.club_exp = br.ReadInt32();

        data.club_rank = br.ReadInt32();

        data.clubpvp_rank = br.ReadInt32();

        data.master_nickname = br.ReadBytes(40);

        data.country = br.ReadBytes(2);

        data.master_sid = br.ReadInt32();

        data.emblem = br.ReadInt32();

        data.join_type = br.ReadByte();

        data.club_introduce = br.ReadBytes(600);

        data.member_now_count = br.ReadByte();

        data.member_max_count = br.ReadByte();

        data.last_login = br.ReadBytes(20);

        data.invest = br.ReadBytes(5);
        data.invest_point = br.ReadUInt16();

        data.weather = br.ReadByte();

        // club_notice is read last; a message that ends early gives an array shorter than 1500
        // bytes rather than an exception.
        data.club_notice = br.ReadBytes(1500);

        return data;

    }

}
/// <summary>
/// 54-byte entry: 4 + 40 + 2 + 4 + 1 + 1 + 2.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClubJoinList
{

    public Int32 account_sid;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] nickname;

    public UInt16 home_lv;

    public Int32 ace_player_id;

    public Byte basic_skin_equip;

    public Byte special_skin_equip;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] country;


    public static Object Parse(BinaryReader br)
    {

        ClubJoinList data = new ClubJoinList();

        data.account_sid = br.ReadInt32();

        data.nickname = br.ReadBytes(40);

        data.home_lv = br.ReadUInt16();

        data.ace_player_id = br.ReadInt32();

        data.basic_skin_equip = br.ReadByte();

        data.special_skin_equip = br.ReadByte();

        data.country = br.ReadBytes(2);

        return data;

    }

}
/// <summary>
/// The first 54 bytes match ClubJoinList field for field. Two Int32 point values, a 600-byte
/// introduce and a 20-byte last_login_date follow, for 682 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicClubMember
{

    public Int32 account_sid;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] nickname;

    public UInt16 home_lv;

    public Int32 ace_player_id;

    public Byte basic_skin_equip;

    public Byte special_skin_equip;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] country;

    public Int32 point_day;

    public Int32 point_total;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] introduce;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] last_login_date;


    public static Object Parse(BinaryReader br)
    {

        BasicClubMember data = new BasicClubMember();

        data.account_sid = br.ReadInt32();

        data.nickname = br.ReadBytes(40);

        data.home_lv = br.ReadUInt16();

        data.ace_player_id = br.ReadInt32();

        data.basic_skin_equip = br.ReadByte();

        data.special_skin_equip = br.ReadByte();

        data.country = br.ReadBytes(2);

        data.point_day = br.ReadInt32();

        data.point_total = br.ReadInt32();

        data.introduce = br.ReadBytes(600);

        data.last_login_date = br.ReadBytes(20);

        return data;

    }

}
/// <summary>
/// 612-byte record: point_day, point_total and introduce in the same order as in BasicClubMember,
/// followed by checkin_cooltime.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicClubMyInfo
{

    public Int32 point_day;

    public Int32 point_total;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] introduce;

    public Int32 checkin_cooltime;

    public static Object Parse(BinaryReader br)
    {

        BasicClubMyInfo data = new BasicClubMyInfo();

        data.point_day = br.ReadInt32();

        data.point_total = br.ReadInt32();

        data.introduce = br.ReadBytes(600);

        data.checkin_cooltime = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// 74 bytes: 8-byte sid, 40-byte nickname, 2-byte his_type, 4-byte his_param and 20-byte
/// create_date.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_History
{

    public Int64 club_history_sid;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] nickname;

    public UInt16 his_type;

    /// <summary>
    /// his_param is read as a plain Int32; nothing here interprets it according to his_type.
    /// </summary>
    public Int32 his_param;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] create_date;

    public static Object Parse(BinaryReader br)
    {

        Club_History data = new Club_History();

        data.club_history_sid = br.ReadInt64();

        data.nickname = br.ReadBytes(40);

        data.his_type = br.ReadUInt16();

        data.his_param = br.ReadInt32();

        data.create_date = br.ReadBytes(20);

        return data;

    }

}
/// <summary>
/// 680 bytes: 8 + 4 + 40 + 4 + 1 + 1 + 2 + 600 + 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Club_BBS_List
{

    public Int64 club_bbs_sid;

    public Int32 account_sid;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 40)]
    public Byte[] nickname;

    public Int32 ace_player_id;

    public Byte basic_skin_equip;

    public Byte special_skin_equip;

    /// <summary>
    /// Here home_lv comes after the two skin bytes, whereas ClubJoinList places it before
    /// ace_player_id, so the two layouts cannot share one read sequence for these fields.
    /// </summary>
    public UInt16 home_lv;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] bbs_msg;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 20)]
    public Byte[] create_date;

    public static Object Parse(BinaryReader br)
    {

        Club_BBS_List data = new Club_BBS_List();

        data.club_bbs_sid = br.ReadInt64();

        data.account_sid = br.ReadInt32();

        data.nickname = br.ReadBytes(40);

        data.ace_player_id = br.ReadInt32();

        data.basic_skin_equip = br.ReadByte();

        data.special_skin_equip = br.ReadByte();

        data.home_lv = br.ReadUInt16();

        data.bbs_msg = br.ReadBytes(600);

        data.create_date = br.ReadBytes(20);

        return data;

    }

}
/// <summary>
/// Payload after the header is 60 + 4 + 1 + 600 = 665 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Create
{

    public MsgBase msgBase;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 60)]
    public Byte[] name;

    public Int32 emblem;

    public Byte join_type;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]
    public Byte[] introduce;

    public CS_Club_Create()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_CREATE;
        // msgBase.size is taken from the SizeConst attributes, not from the arrays the fields
        // actually hold.
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Create));

        // The buffers are created at exactly their SizeConst lengths and start zero-filled.
        // Callers should copy text into them rather than assign arrays of another length,
        // otherwise the size header no longer describes what is passed to WriteFields.
        this.name = new Byte[60];
        this.introduce = new Byte[600];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, name, emblem, join_type, introduce);
    }
}
/// <summary>
/// A result byte, then club_sid and remain_gold: 1 + 4 + 8 = 13 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Create
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 club_sid;

    public Int64 remain_gold;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Create data = new SC_Club_Create();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.club_sid = br.ReadInt32();

        data.remain_gold = br.ReadInt64();

        return data;

    }
}
/// <summary>
/// Request carrying a single 4-byte club_sid after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Delete
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public CS_Club_Delete()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_DELETE;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Delete));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Delete
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 club_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Delete data = new SC_Club_Delete();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.club_sid = br.ReadInt32();

        return data;

    }
}
/// <summary>
/// Same 4-byte club_sid body as CS_Club_Delete; only the command stamped into msgBase differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Join
{

    public MsgBase msgBase;

    public Int32 club_sid;


    public CS_Club_Join()
    {

        this.msgBase.msg = MSG_COMMAND.CS_CLUB_JOIN;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Join));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }

}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Join
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 club_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Join data = new SC_Club_Join();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.club_sid = br.ReadInt32();

        return data;

    }
}
/// <summary>
/// Same club_sid-only body as the join request, sent under the cancel command.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Join_Cancel
{

    public MsgBase msgBase;

    public Int32 club_sid;


    public CS_Club_Join_Cancel()
    {

        this.msgBase.msg = MSG_COMMAND.CS_CLUB_JOIN_CANCEL;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Join_Cancel));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }


}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Join_Cancel
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 club_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Join_Cancel data = new SC_Club_Join_Cancel();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.club_sid = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// No body fields, so the header is the whole message and its size is just the MsgBase size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Join_List
{

    public MsgBase msgBase;


    public CS_Club_Join_List()
    {

        this.msgBase.msg = MSG_COMMAND.CS_CLUB_JOIN_LIST;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Join_List));


    }

    public void WriteArray(BinaryWriter bw)
    {
        // Only msgBase is passed, matching the header-only size set in the constructor.
        CNetConverter.WriteFields(bw, msgBase);
    }

}
/// <summary>
/// Only the header and count are parsed; the reader is left just past count.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Join_List
{

    public MsgBase msgBase;

    public Int32 count;


    public static Object Parse(BinaryReader br)
    {

        SC_Club_Join_List data = new SC_Club_Join_List();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        // count is read as a signed Int32, so any range check on it falls to the caller.
        data.count = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// name and club_sid are both written on every call, whichever one the search relies on.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Search_List
{

    public MsgBase msgBase;

    [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 60)]
    public Byte[] name;

    public Int32 club_sid;


    public CS_Club_Search_List()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_SEARCH_LIST;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Search_List));

        // A new Byte[60] is zero-filled, so name is sent as 60 zero bytes unless the caller fills
        // it.
        this.name = new Byte[60];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, name, club_sid);
    }


}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Search_List
{

    public MsgBase msgBase;

    public Int32 count;


    public static Object Parse(BinaryReader br)
    {

        SC_Club_Search_List data = new SC_Club_Search_List();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.count = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// Header-only request, with the same shape as CS_Club_Join_List.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Recommend_List
{

    public MsgBase msgBase;


    public CS_Club_Recommend_List()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_RECOMMEND_LIST;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Recommend_List));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }


}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Recommend_List
{

    public MsgBase msgBase;

    public Int32 count;


    public static Object Parse(BinaryReader br)
    {

        SC_Club_Recommend_List data = new SC_Club_Recommend_List();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.count = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// join_type is one byte after the 4-byte club_sid, a 5-byte payload.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_JoinType_Update
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public Byte join_type;

    public CS_Club_Mst_JoinType_Update()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_JOINTYPE_UPDATE;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_JoinType_Update));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, join_type);
    }



}
/// <summary>
/// Two single bytes follow the header, result and then join_type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_JoinType_Update
{

    public MsgBase msgBase;

    public Byte result;

    public Byte join_type;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_JoinType_Update data = new SC_Club_Mst_JoinType_Update();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.join_type = br.ReadByte();

        return data;

    }

}
/// <summary>
/// Request carrying only club_sid, 4 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Join_List
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public CS_Club_Mst_Join_List()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_JOIN_LIST;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_Join_List));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }



}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Join_List
{

    public MsgBase msgBase;

    public Int32 count;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_Join_List data = new SC_Club_Mst_Join_List();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.count = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// club_sid is followed by account_sid, 8 bytes of payload; CS_Club_Mst_Join_Refusal and
/// CS_Club_Mst_Member_Deport use the same layout under different commands.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Join_Accept
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public Int32 account_sid;

    public CS_Club_Mst_Join_Accept()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_JOIN_ACCEPT;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_Join_Accept));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, account_sid);
    }

}
/// <summary>
/// result is followed by account_sid, 5 bytes after the header; the refusal, deport and authorize
/// replies below read the same shape.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Join_Accept
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 account_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_Join_Accept data = new SC_Club_Mst_Join_Accept();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.account_sid = br.ReadInt32();

        return data;

    }

}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Join_Refusal
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public Int32 account_sid;

    public CS_Club_Mst_Join_Refusal()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_JOIN_REFUSAL;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_Join_Refusal));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, account_sid);
    }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Join_Refusal
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 account_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_Join_Refusal data = new SC_Club_Mst_Join_Refusal();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.account_sid = br.ReadInt32();

        return data;

    }

}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Member_Deport
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public Int32 account_sid;

    public CS_Club_Mst_Member_Deport()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_MEMBER_DEPORT;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_Member_Deport));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, account_sid);
    }

}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Member_Deport
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 account_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_Member_Deport data = new SC_Club_Mst_Member_Deport();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.account_sid = br.ReadInt32();

        return data;

    }

}
/// <summary>
/// Same 8-byte payload shape as the join-accept request, with new_account_sid in the second slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Authorize
{

    public MsgBase msgBase;

    public Int32 club_sid;

    public Int32 new_account_sid;

    public CS_Club_Mst_Authorize()
    {
        this.msgBase.msg = MSG_COMMAND.CS_CLUB_MST_AUTHORIZE;
        this.msgBase.size = Marshal.SizeOf(typeof(CS_Club_Mst_Authorize));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, new_account_sid);
    }


}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Authorize
{

    public MsgBase msgBase;

    public Byte result;

    public Int32 account_sid;

    public static Object Parse(BinaryReader br)
    {

        SC_Club_Mst_Authorize data = new SC_Club_Mst_Authorize();

        data.msgBase = (MsgBase)MsgBase.Parse(br);

        data.result = br.ReadByte();

        data.account_sid = br.ReadInt32();

        return data;

    }

}
#endregion
