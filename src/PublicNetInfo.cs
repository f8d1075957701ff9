/*
 * Defines the fixed-layout binary messages a client and server exchange: CS_ classes are outgoing
 * requests and SC_ classes plus the header-less structs are incoming data. Each request
 * constructor stamps its command code and its own unmanaged size (Marshal.SizeOf, with Pack=1 so
 * there is no padding) into msgBase, and WriteArray passes the fields in declared order to
 * CNetConverter.WriteFields. Each incoming type's static Parse reads the header through
 * MsgBase.Parse and then every field in declared order with a little-endian BinaryReader. Parse
 * returns object, so callers must cast the result. Because Parse advances the shared reader,
 * consecutive Parse calls consume consecutive bytes of one stream.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_GC_Complete
{
	public MsgBase msgBase;
	public int result;
	
	/// <summary>
	/// Reads the shared header, then one little-endian 32-bit result. The reader is left just past
	/// these bytes, so anything parsed next from the same stream starts there.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_GC_Complete sc_gc_comp = new SC_GC_Complete();
		sc_gc_comp.msgBase = (MsgBase)MsgBase.Parse(br);
		sc_gc_comp.result = br.ReadInt32();
		return sc_gc_comp;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_SpeedCheck
{
	public MsgBase msgBase;
	public byte cdn;
	public int complete_ms;
	
	/// <summary>
	/// With Pack=1 the size is the plain sum of the fields: MsgBase's size plus 1 byte for cdn plus
	/// 4 for complete_ms, e.g. a 6-byte header would give 11.
	/// </summary>
	public CS_SpeedCheck() 
	{
		msgBase.msg = MSG_COMMAND.CS_SPEED_CHECK;
		msgBase.size = Marshal.SizeOf(typeof(CS_SpeedCheck));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// The array order fixes the byte order handed to WriteFields and mirrors the declared
		// field order that Marshal.SizeOf measured. A new field must be added both to the class
		// and here, in the same position.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.cdn, this.complete_ms });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_CardList
{
	public MsgBase msgBase;
	
	/// <summary>
	/// Header-only request: msgBase.size equals the size of MsgBase alone.
	/// </summary>
	public CS_CardList()
	{
		this.msgBase.msg = MSG_COMMAND.CS_CARD_LIST;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_CardList));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_CardList
{
	public MsgBase msgBase;
	/// <summary>
	/// I1 makes Marshal.SizeOf count this bool as one byte; the default bool marshaling would count
	/// four and change msgBase-based sizes.
	/// </summary>
	[MarshalAs(UnmanagedType.I1)]
	public bool call_client;
	public int card_count;
	
	public static object Parse(BinaryReader br)
	{
		SC_CardList sc_cardlist = new SC_CardList();
		sc_cardlist.msgBase = (MsgBase)MsgBase.Parse(br);
		// Any nonzero byte is treated as true, so 0x02 reads as true just like 0x01.
		sc_cardlist.call_client = (br.ReadByte()==0)?false:true;
		sc_cardlist.card_count = br.ReadInt32();
		return sc_cardlist;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Card_Count
{
	public MsgBase msgBase;
	public int count;
	
	public static object Parse(BinaryReader br) 
	{
		SC_Card_Count scCardCnt = new SC_Card_Count();
		scCardCnt.msgBase = (MsgBase)MsgBase.Parse(br);
		scCardCnt.count = br.ReadInt32();
		return scCardCnt;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_SpecialEnchant
{
	public MsgBase msgBase;
	public long enchant_card;
	/// <summary>
	/// SizeConst=5 makes Marshal.SizeOf count 5 × 8 = 40 bytes for this array in msgBase.size.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public long[] resource_card;
	
	public CS_SpecialEnchant()
	{
		this.msgBase.msg = MSG_COMMAND.CS_SPECIAL_ENCHANT;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_SpecialEnchant));
		// Allocates five zeroed entries, so slots the caller leaves unset are sent as 0.
		this.resource_card = new long[5];
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.enchant_card, this.resource_card });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_SpecialEnchant
{
	public MsgBase msgBase;
	public long enchanted_card;
	public byte error_code;
	public int deleted_card_count;
	
	public static object Parse(BinaryReader br) 
	{
		SC_SpecialEnchant sc_sp_enchant = new SC_SpecialEnchant();
		sc_sp_enchant.msgBase = (MsgBase)MsgBase.Parse(br);
		// Reads 8 + 1 + 4 = 13 bytes after the header, in exactly this order of widths.
		sc_sp_enchant.enchanted_card = br.ReadInt64();
		sc_sp_enchant.error_code = br.ReadByte();
		sc_sp_enchant.deleted_card_count = br.ReadInt32();
		return sc_sp_enchant;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ManagerInfo
{
	public MsgBase msgBase;
	
	public CS_ManagerInfo()
	{
		this.msgBase.msg = MSG_COMMAND.CS_MANAGER_INFO;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ManagerInfo));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_MatchPackage
{
	public MsgBase msgBase;
	/// <summary>
	/// A single byte, so this request carries one byte after the header.
	/// </summary>
	public byte match_type;
	
	public CS_MatchPackage()
	{
		this.msgBase.msg = MSG_COMMAND.CS_MATCH_PACKAGE;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_MatchPackage));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.match_type });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_MatchPackage
{
	public MsgBase msgBase;
	public int package;
	
	public static object Parse(BinaryReader br)
	{
		SC_MatchPackage scMatchPackage = new SC_MatchPackage();
		scMatchPackage.msgBase = (MsgBase)MsgBase.Parse(br);
		scMatchPackage.package = br.ReadInt32();
		return scMatchPackage;
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_DefaultPackage
{
	public MsgBase msgBase;
	
	public CS_DefaultPackage()
	{
		this.msgBase.msg = MSG_COMMAND.CS_DEFAULT_PACKAGE;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_DefaultPackage));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_DefaultPackage
{
	public MsgBase msgBase;
	/// <summary>
	/// Each of the three arrays holds eight 32-bit values; the wire carries 8 × 4 × 3 + 1 = 97
	/// bytes after the header.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
	public int[] package;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
	public int[] remain_time;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
	public int[] package_remain_buy_cnt;
	public byte bonus_package_first_buy;
	
	
	public static object Parse(BinaryReader br)
	{
		SC_DefaultPackage scDefaultPackage = new SC_DefaultPackage();
		scDefaultPackage.msgBase = (MsgBase)MsgBase.Parse(br);
		
		// Each block is read completely before the next: package[0..7], then remain_time[0..7],
		// then package_remain_buy_cnt[0..7], not interleaved per index.
		scDefaultPackage.package = new int[8];
		for(int i = 0 ; i < scDefaultPackage.package.Length;  i++)
			scDefaultPackage.package[i] = br.ReadInt32();

		scDefaultPackage.remain_time = new int[8];		
		for(int i = 0 ; i < scDefaultPackage.remain_time.Length; i++)
			scDefaultPackage.remain_time[i] = br.ReadInt32();
		
		scDefaultPackage.package_remain_buy_cnt = new int[8];
		for(int i = 0 ; i < scDefaultPackage.package_remain_buy_cnt.Length; i++)
			scDefaultPackage.package_remain_buy_cnt[i] = br.ReadInt32();
			
			
		// The single trailing byte comes after all 24 integers.
		scDefaultPackage.bonus_package_first_buy = br.ReadByte();
		
		return scDefaultPackage;
	}	
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_LoadingComplete
{
	public MsgBase	msgBase;
	
	public CS_LoadingComplete()
	{
		msgBase.msg		= MSG_COMMAND.CS_LOADINGCOMPLETE;
		msgBase.size	= Marshal.SizeOf(typeof(CS_LoadingComplete));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ServerDate
{
	public MsgBase	msgBase;
	public int		list_num;
	
	public CS_ServerDate()
	{
		msgBase.msg	= MSG_COMMAND.CS_SERVERDATE;
		msgBase.size = Marshal.SizeOf(typeof(CS_ServerDate));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// Sends list_num as 4 bytes after the header.
		CNetConverter.WriteFields(bw, new object[] { msgBase, list_num });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ServerDate
{
	public MsgBase	msgBase;
	public int		list_num;
	public short		year;
	public short		month;
	public short		day;
	public short		hour;
	public short		minute;
	public short		second;
	public int		count;
	
	public static object Parse( BinaryReader br )
	{
		var scServerDate = new SC_ServerDate();
		scServerDate.msgBase = (MsgBase)MsgBase.Parse(br);
		scServerDate.list_num = br.ReadInt32();
		// Six 16-bit values read in this order, 2 bytes each; with list_num and count the body is
		// 4 + 12 + 4 = 20 bytes after the header.
		scServerDate.year = br.ReadInt16();
		scServerDate.month = br.ReadInt16();
		scServerDate.day = br.ReadInt16();
		scServerDate.hour = br.ReadInt16();
		scServerDate.minute = br.ReadInt16();
		scServerDate.second = br.ReadInt16();
		scServerDate.count = br.ReadInt32();
		return scServerDate;
	}
}

/// <summary>
/// Carries no MsgBase header; Parse reads 4 + 20 + 20 + 6 × 4 = 68 bytes from wherever the reader
/// currently is.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicEventDate
{
	public int list_num;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
	public byte[]	start_date;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
	public byte[] end_date;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
	public int[]		param;
	
	public static object Parse( BinaryReader br )
	{
		var sc = new BasicEventDate();
		sc.list_num = br.ReadInt32();
		// The dates stay raw bytes and are not decoded here. ReadBytes returns a shorter array if
		// the stream ends early, whereas ReadInt32 throws EndOfStreamException.
		sc.start_date = br.ReadBytes((int)20);
		sc.end_date = br.ReadBytes((int)20);
		sc.param = new int[6];
		for(int i = 0; i < sc.param.Length; i++)
			sc.param[i] = br.ReadInt32();
		return sc;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Just_Enchant
{
	public MsgBase msgBase;
	public long item_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
	public long[] resource_card;

	public CS_Just_Enchant()
	{
		this.msgBase.msg = MSG_COMMAND.CS_JUST_ENCHANT;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_Just_Enchant));
		// Ten zeroed longs, counted as 80 bytes in msgBase.size by the SizeConst above.
		this.resource_card = new long[10];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.item_sid, this.resource_card });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ShopMatch
{
	public MsgBase msgBase;
	public int index;
	
	public CS_ShopMatch()
	{
		this.msgBase.msg = MSG_COMMAND.CS_SHOP_MATCH;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ShopMatch));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// Sends index as 4 bytes after the header.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.index });
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopMatch
{
	public MsgBase	msgBase;
	public int chapter_id;
	public int match_id;
	public int result;
	
	public static object Parse(BinaryReader br)
	{
		SC_ShopMatch sc_shopMatch = new SC_ShopMatch();
		sc_shopMatch.msgBase = (MsgBase)MsgBase.Parse(br);
		// Three 32-bit values read in order, 12 bytes after the header.
		sc_shopMatch.chapter_id = br.ReadInt32();
		sc_shopMatch.match_id = br.ReadInt32();
		sc_shopMatch.result = br.ReadInt32();
		return sc_shopMatch;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ShopMatch_List
{
	public MsgBase msgBase;
	
	public CS_ShopMatch_List()
	{
		this.msgBase.msg = MSG_COMMAND.CS_SHOP_MATCH_LIST;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ShopMatch_List));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, new object[] { this.msgBase });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopMatch_List
{
	public MsgBase	msgBase;
	public int	count;
	
	public static object Parse(BinaryReader br)
	{
		SC_ShopMatch_List sc_shopMatchList = new SC_ShopMatch_List();
		sc_shopMatchList.msgBase = (MsgBase)MsgBase.Parse(br);
		// Only the header and a count are read here.
		sc_shopMatchList.count = br.ReadInt32();
		return sc_shopMatchList;
	}
}

/// <summary>
/// Carries no MsgBase header. Mixed widths 4 + 4 + 1 + 1 + 4 + 1 + 4 give 19 bytes, so the read
/// order below must match the sender's field order exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicMatchMakret
{
	public int		index;
	public int		match_id;
	public byte		count;
	public byte		price_type;
	public int		price;
	public byte		remain_count;	
	public int		remain_second;	
	
	public static object Parse( BinaryReader br )
	{
		var sc = new BasicMatchMakret();
		sc.index = br.ReadInt32();
		sc.match_id = br.ReadInt32();
		sc.count = br.ReadByte();
		sc.price_type = br.ReadByte();
		sc.price = br.ReadInt32();
		sc.remain_count = br.ReadByte();
		sc.remain_second = br.ReadInt32();
		return sc;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_QuietReward
{
	public MsgBase msgBase;
	
	public CS_QuietReward()
	{
		// Header-only request; the size is just that of MsgBase.
		msgBase.msg = MSG_COMMAND.CS_QUIE_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_QuietReward));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_QuietReward
{
	public MsgBase		msgBase;
	public int			turn;		
	
	public static object Parse(BinaryReader br)
	{
		var scQuietReward = new SC_QuietReward();
		scQuietReward.msgBase = (MsgBase)MsgBase.Parse(br);
		// Reads one 32-bit value after the header.
		scQuietReward.turn = br.ReadInt32();
		return scQuietReward;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_BBS_List_Best
{
	public MsgBase		msgBase;
	public int			player_id;
	
	public CS_BBS_List_Best()
	{
		msgBase.msg = MSG_COMMAND.CS_BBS_LIST_BEST;
		msgBase.size = Marshal.SizeOf(typeof(CS_BBS_List_Best));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// Sends player_id as 4 bytes after the header.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.player_id });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_BBS_List_Best
{
	public MsgBase		msgBase;
	public int			count;
	
	public static object Parse(BinaryReader br)
	{
		var scBBSListBestHead = new SC_BBS_List_Best();
		scBBSListBestHead.msgBase = (MsgBase)MsgBase.Parse(br);
		// Reads only the header and a count.
		scBBSListBestHead.count = br.ReadInt32();
		return scBBSListBestHead;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_BBS_List
{
	public MsgBase		msgBase;
	public int			player_id;
	public byte			sort;
	public long			sort_value;
	
	public CS_BBS_List()
	{
		msgBase.msg = MSG_COMMAND.CS_BBS_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_BBS_List));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// Body is 4 + 1 + 8 = 13 bytes after the header: player_id, sort, sort_value.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.player_id, this.sort, this.sort_value });
	}	
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_BBS_List
{
	public MsgBase		msgBase;
	public int			count;
	
	public static object Parse(BinaryReader br)
	{
		var scBBSListHead = new SC_BBS_List();
		scBBSListHead.msgBase = (MsgBase)MsgBase.Parse(br);
		// Reads only the header and a count.
		scBBSListHead.count = br.ReadInt32();
		return scBBSListHead;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_BBS_Del
{
	public MsgBase		msgBase;
	public long			bbs_sid;
	
	public CS_BBS_Del()
	{
		msgBase.msg = MSG_COMMAND.CS_BBS_DEL;
		msgBase.size = Marshal.SizeOf(typeof(CS_BBS_Del));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// Sends the 8-byte bbs_sid after the header.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.bbs_sid });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_BBS_Del
{
	public MsgBase		msgBase;
	public byte			result;
	
	public static object Parse(BinaryReader br)
	{
		var scBBSDel = new SC_BBS_Del();
		scBBSDel.msgBase = (MsgBase)MsgBase.Parse(br);
		// The result is a single byte, not an int as in some other replies here.
		scBBSDel.result = br.ReadByte();
		return scBBSDel;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_BBS_Add
{
	public MsgBase		msgBase;
	public int			player_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
	public byte[]		message;
	
	public CS_BBS_Add()
	{
		msgBase.msg = MSG_COMMAND.CS_BBS_ADD;
		msgBase.size = Marshal.SizeOf(typeof(CS_BBS_Add));
		// Allocates 600 zero bytes; the caller fills message in place, and unused trailing bytes
		// go out as zeros. The size is MsgBase plus 4 + 600.
		this.message = new byte[600];
	}
	
	public void WriteArray(BinaryWriter bw) 
	{	
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.player_id, this.message });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_BBS_Add
{
	public MsgBase		msgBase;
	public byte			result;
	
	public static object Parse(BinaryReader br)
	{
		var scBBSAdd = new SC_BBS_Add();
		scBBSAdd.msgBase = (MsgBase)MsgBase.Parse(br);
		// The result is a single byte.
		scBBSAdd.result = br.ReadByte();
		return scBBSAdd;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_BBS_Recommend
{
	public MsgBase		msgBase;
	public long			bbs_sid;
	public byte			recommend_type;
	
	public CS_BBS_Recommend()
	{
		msgBase.msg = MSG_COMMAND.CS_BBS_RECOMMEND;
		msgBase.size = Marshal.SizeOf(typeof(CS_BBS_Recommend));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// Body is 8 + 1 = 9 bytes after the header.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.bbs_sid, this.recommend_type });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_BBS_Recommend
{
	public MsgBase		msgBase;
	public byte			result;
	public byte			recommend_type;
	
	public static object Parse(BinaryReader br)
	{
		var scBBSRec = new SC_BBS_Recommend();
		scBBSRec.msgBase = (MsgBase)MsgBase.Parse(br);
		// Two single bytes follow the header: result first, then recommend_type.
		scBBSRec.result = br.ReadByte();
		scBBSRec.recommend_type = br.ReadByte();
		return scBBSRec;
	}	
}

/// <summary>
/// Carries no MsgBase header; one record is 8 + 40 + 4 + 2 + 4 + 1 + 1 + 600 + 20 + 2 + 2 + 1 = 685
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public struct BBS
{
	public long		bbs_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
	public byte[]	nickname;
	public int		account_sid;
	public ushort	home_lv;
	public int		ace_player_id;
	public byte		basic_skin_equip;
	public byte		special_skin_equip;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=600)]
	public byte[]	message;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
	public byte[]	regist_date;
	public ushort		recomm;
	public ushort		nonrecomm;
	public byte		hidden;
	
	public static object Parse(BinaryReader br)
		{
			var bbs = new BBS();
			bbs.bbs_sid = br.ReadInt64();
			// nickname, message and regist_date are kept as raw fixed-length byte arrays and are
			// not decoded to strings here.
			bbs.nickname = br.ReadBytes((int)40);
			bbs.account_sid = br.ReadInt32();
			// Unsigned 16-bit read, so values range 0 to 65535.
			bbs.home_lv = br.ReadUInt16();
			bbs.ace_player_id = br.ReadInt32();
			bbs.basic_skin_equip = br.ReadByte();
			bbs.special_skin_equip = br.ReadByte();
			bbs.message = br.ReadBytes((int)600);
			bbs.regist_date = br.ReadBytes((int)20);
			bbs.recomm = br.ReadUInt16();
			bbs.nonrecomm = br.ReadUInt16();
			bbs.hidden = br.ReadByte();
			return bbs;
		}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_FirstInfo
{
	public MsgBase		msgBase;
	
	public CS_FirstInfo()
	{
		// Header-only request; the size is just that of MsgBase.
		msgBase.msg = MSG_COMMAND.CS_FIRST_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_FirstInfo));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_FirstInfo
{
	public MsgBase		msgBase;
	public int			total_second;
	public int			remain_second;
	public int			cumulative_price;	// 첫구입 누적 금액
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		first_type;			// 첫구입 보상 종류
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		first_id;			// 첫구입 보상 종류 ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		first_count;		// 첫구입 보상 종류 수량
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		cumulative_type;	// 첫구입 누적 보상 종류
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		cumulative_id;		// 첫구입 누적 보상 종류 ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
	public int[]		cumulative_count;	// 첫구입 누적 보상 종류 수량
	public int			max_point;	// 최대 포인트
	public int			unit_point;			// 포인트 작업 단위
	
	public static object Parse(BinaryReader br)
	{
		SC_FirstInfo scFirstInfo = new SC_FirstInfo();
		scFirstInfo.msgBase = (MsgBase)MsgBase.Parse(br);
		// Three 32-bit values precede the arrays: total_second, remain_second, cumulative_price.
		scFirstInfo.total_second = br.ReadInt32();
		scFirstInfo.remain_second = br.ReadInt32();
		scFirstInfo.cumulative_price = br.ReadInt32();
		
		// Six two-element arrays are read block by block (first_type[0], first_type[1], then
		// first_id, and so on), then two more ints, giving 12 + 48 + 8 = 68 bytes after the
		// header.
		scFirstInfo.first_type = new int[2];
		for(int i = 0 ; i < scFirstInfo.first_type.Length ; i++)
			scFirstInfo.first_type[i] = br.ReadInt32();
		
		scFirstInfo.first_id = new int[2];
		for(int i = 0 ; i < scFirstInfo.first_id.Length ; i++)
			scFirstInfo.first_id[i] = br.ReadInt32();
		
		scFirstInfo.first_count = new int[2];
		for(int i = 0 ; i < scFirstInfo.first_count.Length ; i++)
			scFirstInfo.first_count[i] = br.ReadInt32();
		
		scFirstInfo.cumulative_type = new int[2];
		for(int i = 0 ; i < scFirstInfo.cumulative_type.Length ; i++)
			scFirstInfo.cumulative_type[i] = br.ReadInt32();
		
		scFirstInfo.cumulative_id = new int[2];
		for(int i = 0 ; i < scFirstInfo.cumulative_id.Length ; i++)
			scFirstInfo.cumulative_id[i] = br.ReadInt32();
			
		scFirstInfo.cumulative_count = new int[2];
		for(int i = 0 ; i < scFirstInfo.cumulative_count.Length ; i++)
			scFirstInfo.cumulative_count[i] = br.ReadInt32();
		
		// These two values come after all six arrays.
		scFirstInfo.max_point = br.ReadInt32();
		scFirstInfo.unit_point = br.ReadInt32();
		return scFirstInfo;
	}
}

/////////////////////////////////////////////////////
// 친구가 놀까?
/////////////////////////////////////////////////////
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Hope_Start
{
	public MsgBase msgBase;
	public int match_id;
	public int friend_sid;
	public byte team_id;
	
	public CS_Hope_Start()
	{
		msgBase.msg	= MSG_COMMAND.CS_HOPE_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_Hope_Start));
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// Body is 4 + 4 + 1 = 9 bytes after the header: match_id, friend_sid, team_id.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.match_id, this.friend_sid, this.team_id });
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Hope_Start
{
	public MsgBase	msgBase;
	public int 		match_id;
	
	public static object Parse(BinaryReader br)
	{
		var SCHope = new SC_Hope_Start();
		SCHope.msgBase = (MsgBase)MsgBase.Parse(br);
		// Reads one 32-bit match_id after the header.
		SCHope.match_id = br.ReadInt32();
		return SCHope;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Hope_Fail
{
	public MsgBase	msgBase;
	public int 		type;
	public int		match_id;
	public int		err_code;
	
	public static object Parse(BinaryReader br)
	{
		var SCHope = new SC_Hope_Fail();
		SCHope.msgBase = (MsgBase)MsgBase.Parse(br);
		// Three 32-bit values in order, 12 bytes after the header.
		SCHope.type = br.ReadInt32();
		SCHope.match_id = br.ReadInt32();
		SCHope.err_code = br.ReadInt32();
		return SCHope;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Hope_Complete
{
	public MsgBase		msgBase	;
	public int			match_id;
	public byte			team_id;
	public byte			is_complete_condition;	//조건을 달성했는지 단순 체크(1개라도 성공하면 단순 체크 1)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public byte[]		is_condition_info;		//아래 조건 값을 위한 플래그 ex 1100 0000 -> 앞에 2개 true => condition_value[0], condition_value[1]을 쓴다
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
    public int[]		condition_value;
	
	public CS_Hope_Complete()
	{
		msgBase.msg	= MSG_COMMAND.CS_HOPE_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_Hope_Complete));
		// Both arrays start zeroed at length five, matching the SizeConst values that
		// Marshal.SizeOf counted in the line above.
		this.is_condition_info = new byte[5];
		this.condition_value = new int[5];
	}
	
	public void WriteArray(BinaryWriter bw) 
	{
		// The two arrays are passed after the three scalars, matching declared order.
		CNetConverter.WriteFields(bw, new object[] { this.msgBase, this.match_id, this.team_id, this.is_complete_condition, this.is_condition_info, this.condition_value });
	}
	
	/// <summary>
	/// Builds the instance through the constructor, so condition_value already has five slots when
	/// the loop fills it. is_condition_info is replaced by the array ReadBytes returns, and the
	/// header set by the constructor is overwritten by MsgBase.Parse.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		var SCComp = new CS_Hope_Complete();
		SCComp.msgBase = (MsgBase)MsgBase.Parse(br);
		SCComp.match_id = br.ReadInt32();
		SCComp.team_id = br.ReadByte();
		SCComp.is_complete_condition = br.ReadByte();
		SCComp.is_condition_info = br.ReadBytes(5);
		// Reads exactly five 32-bit values; the body totals 4 + 1 + 1 + 5 + 20 = 31 bytes after
		// the header.
		for(int i = 0 ; i < 5 ; i++)
			SCComp.condition_value[i]= br.ReadInt32();
		return SCComp;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Hope_Complete
{
	public MsgBase		msgBase;
	public int			match_id;
	public byte			is_complete_condition;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
	public byte[]		is_condition_info;
    public int			player_exp;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
    public int[]		card_exp;
	public int			get_gold;
	public int			get_gp;
	public int			exp_plus;
	public int			gold_plus;
	public byte 		reward_cnt;
	public int			friend_cnt;
	
	public static object Parse(BinaryReader br)
	{
		var SCComp = new SC_Hope_Complete();
		SCComp.msgBase = (MsgBase)MsgBase.Parse(br);
		SCComp.match_id = br.ReadInt32();
		SCComp.is_complete_condition = br.ReadByte();
		// Five raw flag bytes, kept undecoded here.
		SCComp.is_condition_info = br.ReadBytes(5);
		SCComp.player_exp = br.ReadInt32();
		// Eleven 32-bit values; the whole body is 4 + 1 + 5 + 4 + 44 + 16 + 1 + 4 = 79 bytes after
		// the header.
		SCComp.card_exp = new int[11];
		for(int i = 0 ; i < 11 ; i++)
			SCComp.card_exp[i]= br.ReadInt32();
		SCComp.get_gold = br.ReadInt32();
		SCComp.get_gp = br.ReadInt32();
		SCComp.exp_plus = br.ReadInt32();
		SCComp.gold_plus = br.ReadInt32();
		// A single byte sits between the 32-bit gold_plus and friend_cnt, so these two reads must
		// stay in this order.
		SCComp.reward_cnt = br.ReadByte();
		SCComp.friend_cnt = br.ReadInt32();
		return SCComp;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Hope_Info
{
	public MsgBase msgBase;
	
	public CS_Hope_Info()
	{
		msgBase.msg		= MSG_COMMAND.CS_HOPE_INFO;
		msgBase.size	= Marshal.SizeOf(typeof(CS_Hope_Info));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// Header-only request; only msgBase is written.
		CNetConverter.WriteFields(bw, new object[] { msgBase });
	}
}
