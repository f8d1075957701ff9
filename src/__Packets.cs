/*
 * Declares the fixed-layout message header and the login request the client sends. Each message
 * starts with MsgBase, a command id and a size. Parse reads it from a stream and WriteArray writes
 * it back, each as a 16-bit command followed by a 32-bit size. CS_Login sets its header in the
 * constructor and writes its fields in order through CNetConverter.WriteFields.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

#region SHM, Shared memory
/// <summary>
/// Pack=1 removes padding, so marshalled fields lie back to back.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public struct MsgBase
{
	public MSG_COMMAND msg;
	public int size;

	public override string ToString ()
	{
		return string.Format ("[MsgBase: msg={0}, size={1}]", msg, size);
	}

	/// <summary>
	/// The result depends only on msg, is true for the listed commands and false for any other
	/// value; size plays no part.
	/// </summary>
	public bool HasAttachedInfo()
	{
		switch (msg)
		{
		case MSG_COMMAND.SC_ITEM_OPTION_REGRANT:
		case MSG_COMMAND.SC_ITEM_OPTION_REGRANT_COMMIT:
		case MSG_COMMAND.SC_MATCH_BBS_LIST_BEST:
		case MSG_COMMAND.SC_MATCH_BBS_LIST:
		case MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL:
		case MSG_COMMAND.SC_MAIL_DELETE_ALL:
		case MSG_COMMAND.SC_FRIEND_FIND:
		case MSG_COMMAND.SC_CLUB_JOIN_LIST:
		case MSG_COMMAND.SC_CLUB_SEARCH_LIST:
		case MSG_COMMAND.SC_CLUB_RECOMMEND_LIST:
		case MSG_COMMAND.SC_ALL_SPECIAL_MATCH:
		case MSG_COMMAND.SC_SPONSOR_LIST:
		case MSG_COMMAND.SC_ALL_BASIC_DATA:
		case MSG_COMMAND.SC_ALL_TEAM_DATA:
		case MSG_COMMAND.SC_FLAG:
		case MSG_COMMAND.SC_SELL_CARD:
		case MSG_COMMAND.SC_EVOLUTION:
		case MSG_COMMAND.SC_FRIEND_AND_RECOMMEND:
		case MSG_COMMAND.SC_FRIEND:
		case MSG_COMMAND.SC_BUFF_LIST:
		case MSG_COMMAND.SC_LOVE_LIST:
		case MSG_COMMAND.SC_BBS_LIST_BEST:
		case MSG_COMMAND.SC_BBS_LIST:
		case MSG_COMMAND.SC_CLUB_HISTORY_LIST:
		case MSG_COMMAND.SC_CLUB_BBS_LIST:
		case MSG_COMMAND.SC_MAIL_LOAD:
		case MSG_COMMAND.SC_MAIL_OPEN:
		case MSG_COMMAND.SC_ALL_NORMAL_MATCH:
		case MSG_COMMAND.SC_ENCHANT:
		case MSG_COMMAND.SC_CHAIN_MISSION_LIST:
		case MSG_COMMAND.SC_ALLSTAR_LIST:
		case MSG_COMMAND.SC_ENTER_ROOM:
		case MSG_COMMAND.SC_CASH_LIST:
		case MSG_COMMAND.SC_COLLECTION_LIST:
		case MSG_COMMAND.SC_DISPLAY:
		case MSG_COMMAND.SC_COLOSSEUM_INFO:
		case MSG_COMMAND.SC_GALAXY_RANK:
		case MSG_COMMAND.SC_ARENA_INFO:
		case MSG_COMMAND.SC_CARD_LIST:
		case MSG_COMMAND.SC_SPECIAL_ENCHANT:
		case MSG_COMMAND.SC_SERVERDATE:
		case MSG_COMMAND.SC_SHOP_MATCH_LIST:
		case MSG_COMMAND.SC_ITEM_LIST:
		case MSG_COMMAND.SC_CHARACTER_CHAIN_LIST:
		case MSG_COMMAND.SC_VIP_STORE_BUYABLE:
		case MSG_COMMAND.SC_ALL_EQUIPED_SKIN:
		case MSG_COMMAND.SC_RECALL_INFO:
		case MSG_COMMAND.SC_NEW_RECALL_UPDATE:
		case MSG_COMMAND.SC_CLUB_MST_JOIN_LIST:
		case MSG_COMMAND.SC_CLUB_MEM_LIST:
		case MSG_COMMAND.SC_CLUB_PVP_INFO:
		case MSG_COMMAND.SC_CLUB_PVP_USERINFO:
		case MSG_COMMAND.SC_CLUB_ITEM_LIST:
		case MSG_COMMAND.SC_CLUB_PVP_MEM_RANK:
		case MSG_COMMAND.SC_CLUB_ITEM_LIST_LOGIN:
		case MSG_COMMAND.S2S_SYSTEM_CHANNEL_MESSAGE:
            case MSG_COMMAND.SC_SYSTEM_MESSAGE:
            case MSG_COMMAND.SC_ENCRYPTION:
            case MSG_COMMAND.SC_XIGNCODE_SEED:
            return true;
		
		default:
			return false;
		}
	}

    public static object Parse(System.IO.BinaryReader br)
    {
        MsgBase obj = new MsgBase();
        // Reads 6 bytes, the command as UInt16 and then size as Int32, both little-endian; the
        // result is boxed, so callers unbox it to MsgBase.
        obj.msg = (MSG_COMMAND)br.ReadUInt16();
        obj.size = br.ReadInt32();
        return obj;
    }

    public void WriteArray(System.IO.BinaryWriter bw)
    {
        // The UInt16 cast keeps the header at the same 6 bytes Parse reads back.
        CNetConverter.WriteFields(bw,
            (UInt16)msg,
            size
        );
    }
}

#endregion SHM, Shared memory


#region From Client


[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Login
{
	public MsgBase	msgBase;			// 기본 정보
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[]	szID;				// 사용자 ID
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[]			szDID;				// 디바이스 고유 IMEI
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[]		szSessionKey;		// 허브에서 내려온 세션 키
	
	public int			game_index;			// 서버 index
	public byte			game_language;		// 클라이언트 언어
	
	/// <summary>
	/// Marshalled as one byte; WriteField also writes it as a single 0 or 1 byte.
	/// </summary>
	[MarshalAs(UnmanagedType.I1)]
	public bool				isGuest;			// 적당한 GUEST ID에서 특정 것 찾아가려면
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[]		szCountry;			// 국가
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public byte[]		szLanguage;			// 언어 (ko, en, ja, zh, etc...)

	public byte			nMarket;			// 마켓

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[]  	szModel;			// 기기 명칭

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public byte[]		szOS;				// 기기 OS명칭

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[]		szGame_Ver;			// 클라이언트 버전

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[]		szHubID;			// hub에서 관리하는 id

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[]		szEmail;			// 이메일
	
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public byte[]   	szMacAddr;          // Mac Address
	
	public CS_Login()
	{
		msgBase.msg                            = MSG_COMMAND.CS_LOGIN;
		// size holds the marshalled size of the whole class, header included.
		msgBase.size                           = Marshal.SizeOf(typeof(CS_Login));
		// Each array length matches its SizeConst; WriteArray writes arrays raw, so swapping in an
		// array of another length changes the packet length.
		szID                       = new byte[16];
		szDID                      = new byte[16];
		szSessionKey               = new byte[30];
		szCountry                  = new byte[3];
		szLanguage                 = new byte[4];
		szModel                    = new byte[60];
		szOS                       = new byte[100];
		szGame_Ver                 = new byte[16];
		szHubID                    = new byte[20];
		szEmail                    = new byte[60];
		szMacAddr                  = new byte[50];
	}
	
	public void WriteArray(System.IO.BinaryWriter bw)
	{
		// Fields go out in declaration order. With the constructor's array lengths, the body after
		// the 6-byte header is 382 bytes: 62 for the ID, device and session arrays, 4 for
		// game_index, 1 each for game_language, isGuest and nMarket, 7 for country and language,
		// and 306 for the remaining strings.
		CNetConverter.WriteFields(bw,
             msgBase,
             szID,
             szDID,
             szSessionKey,
             game_index,
            game_language,
            isGuest,
            szCountry,
            szLanguage,
             nMarket,
             szModel,
             szOS,
             szGame_Ver,
             szHubID,
             szEmail,
             szMacAddr
            );
	}
}


#endregion
