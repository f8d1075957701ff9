/*
 * Defines general account and session messages: ability and name changes, chat and bug reports,
 * and two replies that announce a length. Requests stamp command and size in their constructors
 * and serialize through CNetConverter.WriteFields. Replies read a MsgBase header and then their
 * fields in declaration order. Every fixed text buffer is allocated at its SizeConst length, so
 * Marshal.SizeOf and the actual buffer lengths agree.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;


/// <summary>
/// Body is six Int32 values, 24 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_TeamAbility		// CS_TEAM_ABILITY
{
	public MsgBase				msgBase;					///< CS_TEAM_ABILITY
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
	public int[]				ability;					///< 덱 포메이션 쓸경우 무조건 부여할 플레이어 성장치

	public CS_TeamAbility()
	{
		msgBase.msg = MSG_COMMAND.CS_TEAM_ABILITY;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_TeamAbility));
		// Length 6 matches SizeConst; unset entries are sent as 0.
		ability = new int[6];                
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, ability);
    }
};

/// <summary>
/// Nickname change request; the body is a fixed 40-byte name buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Change_NickName	// CS_CHANGE_NICKNAME
{
	public MsgBase				msgBase;					///< CS_CHANGE_NICKNAME
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[]				nickname;					///< 닉네임 40byte

	public CS_Change_NickName()
	{
		msgBase.msg  = MSG_COMMAND.CS_CHANGE_NICKNAME;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_Change_NickName));
		nickname = new byte[40];
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, nickname);
    }
};

/// <summary>
/// Reply body is a 4-byte result, an 8-byte remaining amount and 40 bytes of name, 52 bytes after
/// the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Change_NickName	// SC_CHANGE_NICKNAME
{
	public MsgBase				msgBase;					///< SC_CHANGE_NICKNAME
	public int					result;						///< 닉네임 변경 결과 값
	public long					remain_cost;				///< 코인 잔여양
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[]				nickname;					///< 닉네임 40byte

    /// <summary>
    /// BinaryReader.ReadBytes returns fewer than 40 bytes if the stream ends early, so nickname may
    /// come back shorter than 40.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Change_NickName()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result = br.ReadInt32(),
            remain_cost = br.ReadInt64(),
            nickname = br.ReadBytes(40)
        };
    }
};

/// <summary>
/// Club name change request; the body is a fixed 60-byte name buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Change_ClubName	// CS_CHANGE_CLUBNAME
{
	public MsgBase				msgBase;					///< CS_CHANGE_CLUBNAME
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[]				name;						///< 클럽명 60byte

	public CS_Change_ClubName()
	{
		msgBase.msg  = MSG_COMMAND.CS_CHANGE_CLUBNAME;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_Change_ClubName));
		name = new byte[60];
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, name);
    }
};

/// <summary>
/// Same shape as the nickname reply, with a 60-byte name: 4 + 8 + 60 = 72 body bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack= 1)]
public class SC_Change_ClubName		// SC_CHANGE_CLUBNAME
{
	public MsgBase				msgBase;					///< SC_CHANGE_CLUBNAME
	public int					result;						///< 클럽명 변경 결과 값
	public long					remain_cost;				///< 코인 잔여양
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[]				name;						///< 클럽명 60byte

    public static object Parse(BinaryReader br)
    {
        return new SC_Change_ClubName()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            result = br.ReadInt32(),
            remain_cost = br.ReadInt64(),
            name = br.ReadBytes(60)
        };
    }
};

/// <summary>
/// Chat report request; the body is 4 + 40 + 1024 = 1068 bytes: account sid, nickname buffer, chat
/// buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Chat_Report_Add	// CS_CHAT_REPORT_ADD
{
	public MsgBase				msgBase;					///< CS_CHAT_REPORT_ADD
	public int					report_account_sid;			///< 신고당한 사용자의 account sid
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[]				report_nickname;			///< 신고당한 사용자의 닉네임
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=1024)]
	public byte[]				chat;						///< 대화내용

	public CS_Chat_Report_Add()
	{
		msgBase.msg  = MSG_COMMAND.CS_CHAT_REPORT_ADD;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_Chat_Report_Add));
		report_nickname = new byte[40];
		chat = new byte[1024];
	}

    public void WriteArray(BinaryWriter bw)
    {
        // Field order here sets the wire order: account sid, then nickname, then chat text.
        CNetConverter.WriteFields(bw, msgBase, report_account_sid, report_nickname, chat);
    }
};

/// <summary>
/// Bug report request made of three fixed text buffers, 20 + 10 + 1000 = 1030 bytes after the
/// header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Bug_Report	// CS_BUG_REPORT
{
	public MsgBase				msgBase;					///< CS_BUG_REPORT
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[]				log_date;					///< 버그 일자
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public byte[]				log_id;						///< 버그 항목
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
	public byte[]				log_msg;					///< 버그 설명

	public CS_Bug_Report()
	{
		msgBase.msg  = MSG_COMMAND.CS_BUG_REPORT;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_Bug_Report));
		log_date = new byte[20];
		log_id = new byte[10];
		log_msg = new byte[1000];
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, log_date, log_id, log_msg);
    }
};

/// <summary>
/// Header-only request; msgBase.size equals the size of MsgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_XignCodeSeed	// CS_XIGNCODE_SEED
{
	public MsgBase				msgBase;					///< CS_XIGNCODE_SEED

	public CS_XignCodeSeed()
	{
		msgBase.msg  = MSG_COMMAND.CS_XIGNCODE_SEED;
		msgBase.size = (int)Marshal.SizeOf(typeof(CS_XignCodeSeed));
	}

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

/// <summary>
/// Parse reads only the 4-byte length, and the reader stays positioned right after it for whatever
/// follows.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_XignCodeSeed		// SC_XIGNCODE_SEED
{
	public MsgBase				msgBase;					///< SC_XIGNCODE_SEED
	public int					xigncode_seed_length;		///< xigncode seed 길이

    public static object Parse(BinaryReader br)
    {
        return new SC_XignCodeSeed()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            xigncode_seed_length = br.ReadInt32()
        };
    }
};

/// <summary>
/// Like the reply above, only key_length is read here; bytes after it are left to the caller.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Encryption    //SC_ENCRYPTION
{
    public MsgBase             msgBase;              ///< SC_ENCRYPTION
    public int                 key_length;

    public static object Parse(BinaryReader br)
    {
        return new SC_Encryption()
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            key_length = br.ReadInt32()
        };
    }
};
