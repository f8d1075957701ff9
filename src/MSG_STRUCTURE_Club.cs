/*
 * Defines the club request and reply messages. Each CS_ class is a request. Its constructor stamps
 * a command and byte size into msgBase, and its WriteArray passes the header and fields to
 * CNetConverter.WriteFields in declaration order. Each SC_ class is a reply, and its static Parse
 * reads a MsgBase header from a BinaryReader, then its own fields in that same order. Pack = 1
 * sequential layout means Marshal.SizeOf adds no padding, so msgBase.size is the plain sum of the
 * field sizes. Parse returns object, so callers must cast to the reply type they expect.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;


/// <summary>
/// Request to replace a club's introduction text; after the header the body is club_sid (4 bytes)
/// followed by 600 bytes of text.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Introduce_Update	// CS_CLUB_MST_INTRODUCE_UPDATE
{
    public MsgBase		msgBase;				///< CS_CLUB_MST_INTRODUCE_UPDATE
    public Int32		club_sid;				///< 클럽의 고유번호
    /// <summary>
    /// SizeConst = 600 makes Marshal.SizeOf count this array as 600 inline bytes; any array put
    /// here must stay 600 long to match the size stamped in msgBase.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
    public byte[]		introduce;				///< 클럽소개글

    /// <summary>
    /// msgBase is filled in field by field without being constructed, which works because it is a
    /// value type; size comes out as the header size plus 4 + 600.
    /// </summary>
    public CS_Club_Mst_Introduce_Update()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MST_INTRODUCE_UPDATE;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mst_Introduce_Update));
        // Starts as 600 zero bytes, so text shorter than 600 bytes leaves the remaining bytes
        // zero.
        introduce = new byte[600];
    }

    public void WriteArray(BinaryWriter bw)
    {
        // Arguments follow the field declaration order, which is the order the Pack = 1 layout and
        // msgBase.size are computed from.
        CNetConverter.WriteFields(bw, msgBase, club_sid, introduce);
    }
};

/// <summary>
/// Reply to the introduction update; the body after the header is a single result byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Introduce_Update	// SC_CLUB_MST_INTRODUCE_UPDATE
{
    public MsgBase		msgBase;				///< SC_CLUB_MST_INTRODUCE_UPDATE
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    /// <summary>
    /// Object initializer members run in textual order, so the header is read before the result
    /// byte; this order must match the byte order of the reply.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mst_Introduce_Update()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// Same shape as the introduction request, but the text field is 1500 bytes, so msgBase.size is the
/// header plus 4 + 1500.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Notice_Update	// CS_CLUB_MST_NOTICE_UPDATE
{
    public MsgBase		msgBase;				///< CS_CLUB_MST_NOTICE_UPDATE
    public Int32		club_sid;				///< 클럽의 고유번호
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=1500)]
    public byte[]		notice;				///< 클럽공지글

    public CS_Club_Mst_Notice_Update()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MST_NOTICE_UPDATE;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mst_Notice_Update));
        // Allocated at 1500 to match SizeConst; unused bytes stay zero.
        notice = new byte[1500];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, notice);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Notice_Update	// SC_CLUB_MST_NOTICE_UPDATE
{
    public MsgBase		msgBase;				///< SC_CLUB_MST_NOTICE_UPDATE
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mst_Notice_Update()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// Asks for one club's member list; the body is only the 4-byte club_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Mem_List	// CS_CLUB_MEM_LIST
{
    public MsgBase		msgBase;				///< CS_CLUB_MEM_LIST
    public Int32		club_sid;				///< 클럽 고유 번호

    public CS_Club_Mem_List()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MEM_LIST;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mem_List));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
};

/// <summary>
/// Reply header for the member list.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Mem_List	// SC_CLUB_MEM_LIST
{
    public MsgBase		msgBase;				///< SC_CLUB_MEM_LIST
    public Int32		count;					///< BasicClubMember 구조체 갯수

    /// <summary>
    /// Parse reads only the header and count and leaves the reader just after count; reading the
    /// count entries is left to the caller.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mem_List()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            count               = br.ReadInt32(),
        };
    }
};

/// <summary>
/// Same layout as CS_Club_Mst_Introduce_Update (club_sid, then 600 bytes of text) but sent under
/// its own command.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mem_Introduce_Update	// CS_CLUB_MEM_INTRODUCE_UPDATE
{
    public MsgBase		msgBase;				///< CS_CLUB_MEM_INTRODUCE_UPDATE
    public Int32		club_sid;				///< 클럽의 고유번호
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
    public byte[]		introduce;				///< 클럽소개글

    public CS_Club_Mem_Introduce_Update()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MEM_INTRODUCE_UPDATE;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mem_Introduce_Update));
        introduce = new byte[600];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, introduce);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mem_Introduce_Update	// SC_CLUB_MEM_INTRODUCE_UPDATE
{
    public MsgBase		msgBase;				///< SC_CLUB_MEM_INTRODUCE_UPDATE
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mem_Introduce_Update()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result                  = br.ReadByte(),
        };
    }
};

/// <summary>
/// Check-in request for one club; the body is only club_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mem_CheckIn	// CS_CLUB_MEM_CHECKIN
{
    public MsgBase		msgBase;				///< CS_CLUB_MEM_CHECKIN
    public Int32		club_sid;				///< 클럽 고유 번호

    public CS_Club_Mem_CheckIn()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MEM_CHECKIN;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mem_CheckIn));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Mem_CheckIn	// SC_CLUB_MEM_CHECKIN
{
    public MsgBase		msgBase;				///< SC_CLUB_MEM_CHECKIN
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mem_CheckIn()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// Leave request for one club; the body is only club_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Mem_Leave	// CS_CLUB_MEM_LEAVE
{
    public MsgBase		msgBase;				///< CS_CLUB_MEM_LEAVE
    public Int32		club_sid;				///< 클럽 고유 번호

    public CS_Club_Mem_Leave()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MEM_LEAVE;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mem_Leave));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Mem_Leave	// SC_CLUB_MEM_LEAVE
{
    public MsgBase		msgBase;				///< SC_CLUB_MEM_LEAVE
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mem_Leave()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// History page request. Because of Pack = 1, the 8-byte sort_sid follows the 4-byte club_sid with
/// no gap, giving a 12-byte body.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_History_List	// CS_CLUB_HISTORY_LIST
{
    public MsgBase		msgBase;				///< CS_CLUB_HISTORY_LIST
    public Int32		club_sid;				///< 클럽 고유 번호
    public Int64		sort_sid;				///< 최대한의 sid를 받아서 이전 메세지의 sid보다 낮은 sid만 리스트에 뿌린다. 처음시 Int64.Max를 입력해서 요청
	
    public CS_Club_History_List()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_HISTORY_LIST;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_History_List));
    }

    public void WriteArray(BinaryWriter bw)
    {
        // sort_sid is the paging cursor and goes last, after club_sid.
        CNetConverter.WriteFields(bw, msgBase, club_sid, sort_sid);
    }
};

/// <summary>
/// Reply header for a history page; as with the member list, only count is parsed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_History_List	// SC_CLUB_HISTORY_LIST
{
    public MsgBase		msgBase;				///< SC_CLUB_HISTORY_LIST
    public Int32		count;					///< BasicClubHistory 구조체 갯수

    public static object Parse(BinaryReader br)
    {
        // Stops after count, so the caller's reader is positioned at the first history entry.
        return new SC_Club_History_List()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            count               = br.ReadInt32(),
        };
    }
};

/// <summary>
/// Bulletin board page request, paged by sort_sid the same way as the history list.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_BBS_List	// CS_CLUB_BBS_LIST
{
    public MsgBase		msgBase;				///< CS_CLUB_BBS_LIST
    public Int32		club_sid;				///< 클럽 고유 번호
    public Int64		sort_sid;				///< 최대한의 sid를 받아서 이전 메세지의 sid보다 낮은 sid만 리스트에 뿌린다. 처음시 Int64.Max를 입력해서 요청

    public CS_Club_BBS_List()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_BBS_LIST;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_BBS_List));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, sort_sid);
    }
};

/// <summary>
/// Reply header for a board page; only the header and entry count are parsed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_BBS_List	// SC_CLUB_BBS_LIST
{
    public MsgBase		msgBase;				///< SC_CLUB_BBS_LIST
    public Int32		count;					///< BasicClubBBS 구조체 갯수

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_BBS_List()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            count               = br.ReadInt32(),
        };
    }
};

/// <summary>
/// Deletes one post, identified by the club and the 8-byte post sid; the body is 4 + 8 = 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_BBS_Del	// CS_CLUB_BBS_DEL
{
    public MsgBase		msgBase;				///< CS_CLUB_BBS_DEL
    public Int32		club_sid;				///< 클럽 고유 번호
    public Int64		bbs_sid;				///< BBS Sid

    public CS_Club_BBS_Del()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_BBS_DEL;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_BBS_Del));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, bbs_sid);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_BBS_Del	// SC_CLUB_BBS_DEL
{
    public MsgBase		msgBase;				///< SC_CLUB_BBS_DEL
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_BBS_Del()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// Posts a new board message; the body is club_sid plus a fixed 600-byte message buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_BBS_Add	// CS_CLUB_BBS_ADD
{
    public MsgBase		msgBase;				///< CS_CLUB_BBS_ADD
    public Int32		club_sid;				///< 클럽 고유 번호
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
    public byte[]		message;				///< 게시글 내용

    public CS_Club_BBS_Add()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_BBS_ADD;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_BBS_Add));
        // Allocated at 600 to match SizeConst; shorter text is zero-padded.
        message = new byte[600];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, message);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_BBS_Add	// SC_CLUB_BBS_ADD
{
    public MsgBase		msgBase;				///< SC_CLUB_BBS_ADD
    public byte			result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_BBS_Add()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
        };
    }
};

/// <summary>
/// Header-only request with no club_sid, so msgBase.size is just the size of MsgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Mem_ClubInfo	// CS_CLUB_MEM_CLUBINFO
{
    public MsgBase		msgBase;				///< CS_CLUB_MEM_CLUBINFO

    public CS_Club_Mem_ClubInfo()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MEM_CLUBINFO;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mem_ClubInfo));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

/// <summary>
/// Reply that carries two nested records back to back after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Mem_ClubInfo	// SC_CLUB_MEM_CLUBINFO
{
    public MsgBase		msgBase;				///< SC_CLUB_MEM_CLUBINFO
    public BasicClub		club_info;				///< BasicClub 구조체
    public BasicClubMyInfo	my_info;				///< BasicClubMyInfo 구조체

    /// <summary>
    /// BasicClub.Parse must consume exactly its own bytes, because BasicClubMyInfo.Parse starts
    /// wherever BasicClub.Parse leaves the reader.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mem_ClubInfo()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            club_info           = (BasicClub)BasicClub.Parse(br),
            my_info             = (BasicClubMyInfo)BasicClubMyInfo.Parse(br),
        };
    }
};

/// <summary>
/// Investment update request; the body is the 4-byte club_sid plus one invest byte, 5 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Invest_Update	// CS_CLUB_MST_INVEST_UPDATE
{
    public MsgBase	msgBase;				///< CS_CLUB_MST_INVEST_UPDATE
    public int		club_sid;				///< 클럽 SID
    public byte		invest;

    public CS_Club_Mst_Invest_Update()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MST_INVEST_UPDATE;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mst_Invest_Update));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid, invest);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Club_Mst_Invest_Update	// SC_CLUB_MST_INVEST_UPDATE
{
    public MsgBase	msgBase;				///< SC_CLUB_MST_INVEST_UPDATE
    public byte		result;					///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mst_Invest_Update()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result  = br.ReadByte(),
        };
    }
};

/// <summary>
/// Investment reset request; the body is only club_sid.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Club_Mst_Invest_Reset	// CS_CLUB_MST_INVEST_RESET
{
    public MsgBase	msgBase;				///< CS_CLUB_MST_INVEST_RESET
    public int		club_sid;				///< 클럽 SID

    public CS_Club_Mst_Invest_Reset()
    {
        msgBase.msg = MSG_COMMAND.CS_CLUB_MST_INVEST_RESET;
        msgBase.size = (int)Marshal.SizeOf(typeof(CS_Club_Mst_Invest_Reset));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, club_sid);
    }
};

/// <summary>
/// The reset reply body is 1 + 2 + 8 = 11 bytes after the header: result byte, UInt16 point count,
/// Int64 gold amount.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Mst_Invest_Reset	// SC_CLUB_MST_INVEST_RESET
{
    public MsgBase					msgBase;					///< SC_CLUB_MST_INVEST_RESET
    public byte						result;						///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS
    public UInt16					remain_invest_point;		///< 남은 투자 포인트 양
    public Int64					remain_gold;				///< 투자로 소모된 골드

    /// <summary>
    /// Reads the fields in declared order, with widths matching each field's type: ReadByte,
    /// ReadUInt16, then ReadInt64.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Club_Mst_Invest_Reset()
        {
            msgBase             = (MsgBase)MsgBase.Parse(br),
            result              = br.ReadByte(),
            remain_invest_point = br.ReadUInt16(),
            remain_gold         = br.ReadInt64(),
        };
    }
}
