/*
 * Defines the match bulletin board messages: list, best list, add, delete and recommend requests
 * with their replies. It also defines two record structs, a board post (Match_BBS) and a card
 * preview. The records have no MsgBase header and are read or written field by field. The message
 * classes follow the same constructor, WriteArray and Parse pattern as the other message files. A
 * new post embeds 11 card previews inline after its text.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// One board post record with no message header, 686 bytes when read by Parse.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public struct Match_BBS
{
	public Int64				bbs_sid;					///< 게시물 sid
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
	public byte[]				nickname;					///< 닉네임
	public Int32				account_sid;				///< 계정 sid
	public UInt16				home_lv;					///< 저장 시점 기준 숙소 레벨
	public Int32				ace_player_id;				///< 저장 시점 기준 에이스 선수 정보
	public byte					basic_skin_equip;
	public byte					special_skin_equip;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
	public byte[]				message;					///< 게시글 내용
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
	public byte[]				regist_date;				///< 게시글 등록 날짜
	public UInt16 				recomm;						///< 추천수
	public UInt16				nonrecomm;					///< 비추천수
	public byte					hidden;						///< 노출 여부 0:노출 1:숨김
	public byte					is_deck;					///< 저장시점 덱 사용여부

    /// <summary>
    /// Reads the 13 fields in declared order: 8 + 40 + 4 + 2 + 4 + 1 + 1 + 600 + 20 + 2 + 2 + 1 + 1
    /// = 686 bytes; the struct is returned boxed as object.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new Match_BBS()
        {
            bbs_sid = br.ReadInt64(),
            nickname = br.ReadBytes(40),
            account_sid = br.ReadInt32(),
            home_lv = br.ReadUInt16(),
            ace_player_id = br.ReadInt32(),
            basic_skin_equip = br.ReadByte(),
            special_skin_equip = br.ReadByte(),
            message = br.ReadBytes(600),
            regist_date = br.ReadBytes(20),
            recomm = br.ReadUInt16(),
            nonrecomm = br.ReadUInt16(),
            hidden = br.ReadByte(),
            is_deck = br.ReadByte()
        };
    }
};

/// <summary>
/// One card preview: a 4-byte id and five single bytes, 9 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public struct Card_Preview_Info
{
	public Int32				id;							///< 카드ID
	public byte					level;						///< 카드레벨
	public byte					special;					///< 카드스페셜
	public byte					plus;						///< 카드 플러스
	public byte					skin_type;					///< 카드 스킨 타입
	public byte					skin_index;					///< 카드 스킨 인덱스
    /// <summary>
    /// Reads the six fields in declaration order.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new Card_Preview_Info()
        {
            id = br.ReadInt32(),
            level = br.ReadByte(),
            special = br.ReadByte(),
            plus = br.ReadByte(),
            skin_type = br.ReadByte(),
            skin_index = br.ReadByte()
        };
    }
    /// <summary>
    /// Writes the six fields in the same order Parse reads them.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, id, level, special, plus, skin_type, skin_index);
    }
};

/// <summary>
/// Requests the best posts for one match; the body is only match_id.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Match_BBS_List_Best	// CS_MATCH_BBS_LIST_BEST
{
	public MsgBase			msgBase;					///< CS_MATCH_BBS_LIST_BEST
	public int				match_id;					///< 경기 ID

	public CS_Match_BBS_List_Best()
	{                
		msgBase.msg			= MSG_COMMAND.CS_MATCH_BBS_LIST_BEST;
		msgBase.size		= (int)Marshal.SizeOf(typeof(CS_Match_BBS_List_Best));     
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, match_id);
    }
};

/// <summary>
/// Reply header for the best list; only count is read, leaving the reader at the first entry.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack	= 1)]
public class SC_Match_BBS_List_Best	// SC_MATCH_BBS_LIST_BEST
{
	public MsgBase			msgBase;					///< SC_MATCH_BBS_LIST_BEST
	public int				count;						///< BasicClubMatchBBS 구조체 리스팅 갯수

    public static object Parse(BinaryReader br)
    {
        return new SC_Match_BBS_List_Best()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            count = br.ReadInt32()
        };
    }
};

/// <summary>
/// List page request. sort chooses the ordering and sort_value is the cursor; with Pack = 1 the
/// Int64 follows the one-byte sort directly, so the body is 4 + 1 + 8 = 13 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Match_BBS_List	// CS_MATCH_BBS_LIST 
{
	public MsgBase			msgBase;					///< CS_MATCH_BBS_LIST 
	public int				match_id;					///< 경기 ID
	public byte				sort;						///< 리스트 정렬기준
	public Int64			sort_value;					///< 최대한의 sid를 받아서 이전 메세지의 sid보다 낮은 sid만 리스트에 뿌린다. 처음시 Int64.Max를 입력해서 요청

	public CS_Match_BBS_List()
	{
		msgBase.msg			= MSG_COMMAND.CS_MATCH_BBS_LIST;
		msgBase.size		= (int)Marshal.SizeOf(typeof(CS_Match_BBS_List ));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, match_id, sort, sort_value);
    }
};

/// <summary>
/// Reply header for a list page, parsed the same way as the best list.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Match_BBS_List	// SC_MATCH_BBS_LIST 
{
	public MsgBase			msgBase;					///< SC_MATCH_BBS_LIST 
	public int				count;						///< BasicClubMatchBBS 구조체 리스팅 갯수

    public static object Parse(BinaryReader br)
    {
        return new SC_Match_BBS_List()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            count = br.ReadInt32()
        };
    }
};

/// <summary>
/// Deletes a post by its 8-byte sid alone; unlike the list requests, no match_id is sent.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Match_BBS_Del	// CS_MATCH_BBS_DEL
{
	public MsgBase			msgBase;					///< CS_MATCH_BBS_DEL
	public Int64			bbs_sid;					///< BBS Sid
	
	public CS_Match_BBS_Del()
	{
		msgBase.msg			= MSG_COMMAND.CS_MATCH_BBS_DEL;
		msgBase.size		= (int)Marshal.SizeOf(typeof(CS_Match_BBS_Del));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, bbs_sid);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Match_BBS_Del	// SC_MATCH_BBS_DEL
{
	public MsgBase			msgBase;					///< SC_MATCH_BBS_DEL
	public byte				result;						///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Match_BBS_Del()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result = br.ReadByte()
        };
    }
};

/// <summary>
/// New post request. Marshal.SizeOf counts 4 + 600 + 1 + 11 × 9 = 704 bytes after the header:
/// match_id, the message, team_ace_index and 11 inline Card_Preview_Info entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Match_BBS_Add	// CS_MATCH_BBS_ADD
{
	public MsgBase				msgBase;					///< CS_MATCH_BBS_ADD
	public int					match_id;					///< 경기 ID
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
	public byte[]				message;					///< 게시글 내용
	public byte					team_ace_index;				///< 팀 에이스 인덱스
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
	public Card_Preview_Info[]	info;						///< 선수

	public CS_Match_BBS_Add()
	{
		msgBase.msg			= MSG_COMMAND.CS_MATCH_BBS_ADD;
		msgBase.size		= (int)Marshal.SizeOf(typeof(CS_Match_BBS_Add));
		// Allocated at 600 to match SizeConst; shorter text is zero-padded.
		message				= new byte[600];
		// Eleven entries, matching SizeConst; any slot left untouched stays all zero with id 0.
		info				= new Card_Preview_Info[11];
	}

    public void WriteArray(BinaryWriter bw)
    {
        // info goes last, after team_ace_index.
        CNetConverter.WriteFields(bw, msgBase, match_id, message, team_ace_index, info);
    }
};

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Match_BBS_Add	// SC_MATCH_BBS_ADD
{
	public MsgBase				msgBase;					///< SC_MATCH_BBS_ADD
	public byte					result;						///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS

    public static object Parse(BinaryReader br)
    {
        return new SC_Match_BBS_Add()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result = br.ReadByte()
        };
    }
};

/// <summary>
/// Recommend request: the post sid plus a one-byte recommend type, 9 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Match_BBS_Recommend	// CS_MATCH_BBS_RECOMMEND 
{
	public MsgBase				msgBase;					///< CS_MATCH_BBS_RECOMMEND 
	public Int64 				bbs_sid;					///< BBS Sid
	public byte					recommend_type;				///< 추천 타입

	public CS_Match_BBS_Recommend()
	{
		msgBase.msg			= MSG_COMMAND.CS_MATCH_BBS_RECOMMEND;
		msgBase.size		= (int)Marshal.SizeOf(typeof(CS_Match_BBS_Recommend));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, bbs_sid, recommend_type);
    }
};

/// <summary>
/// The reply carries recommend_type back after result, so the caller can tell which kind of vote
/// the reply is for.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Match_BBS_Recommend	// SC_MATCH_BBS_RECOMMEND
{
	public MsgBase				msgBase;					///< SC_MATCH_BBS_RECOMMEND
	public byte					result;						///< 실패:MSG_RESULT_FAIL 성공:MSG_RESULT_SUCCESS
	public byte					recommend_type;				///< 추천 타입


    public static object Parse(BinaryReader br)
    {
        return new SC_Match_BBS_Recommend()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result = br.ReadByte(),
            recommend_type = br.ReadByte()
        };
    }
};
