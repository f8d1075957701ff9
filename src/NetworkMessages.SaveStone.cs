/*
 * Defines fixed-layout network messages for stone and cash-shop purchases, shop listings, rewards,
 * profiles, nicknames, gacha draws, collections, the tutorial, display checks and the colosseum.
 * Client-to-server types (CS_) set their command and packed size in the constructor and allocate
 * their fixed arrays. Their WriteArray then hands the fields to CNetConverter.WriteFields in
 * declaration order. Server-to-client types (SC_) and the Basic records have a static Parse that
 * reads a BinaryReader field by field in declared order and returns an object for the caller to
 * cast. Nested records such as MsgBase, Beginner_Package, BasicProfile and BasicGacha are read
 * through their own Parse, so every byte count has to match the declared layout.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

////////////////////////////////////////////////
//열정상점 구매
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopBuyStone
{
	/// <summary>
	/// The constructor fills in the command and size of this header, so a message built with the
	/// parameterless constructor carries its header before WriteArray is called.
	/// </summary>
	public MsgBase	msgBase;
	public int		id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]		public int[]	selection_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=4096)]		public byte[]	receipt;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=2048)]		public byte[]	signature;

	public CS_ShopBuyStone()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_STONE;
		// Marshal.SizeOf counts the ByValArray SizeConst lengths under Pack = 1, so the size is
		// the MsgBase size plus 4 + 20 + 4096 + 2048 = 6168 bytes, however much of receipt or
		// signature the caller fills.
		msgBase.size = Marshal.SizeOf( typeof(CS_ShopBuyStone) );
		// The arrays are created at their SizeConst lengths. Assigning an array of another length
		// later does not change msgBase.size, which was computed from the declared sizes.
		selection_id = new int[5];
		receipt = new byte[4096];
		signature = new byte[2048];
	}

	/// <summary>
	/// Arguments follow field declaration order with the header first. The packed size assumes that
	/// order, so reordering them changes the byte layout without changing the size.
	/// </summary>
	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,id,selection_id,receipt,signature );
	}

}

////////////////////////////////////////////////
//열정상점 구매
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopBuyStoneForLebi
{
	public MsgBase	msgBase;
	public int		id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]		public int[]	selection_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]		public byte[]	receipt;

	public CS_ShopBuyStoneForLebi()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_STONE_FOR_LEBI;
		// Without the signature block this variant packs to the MsgBase size plus 4 + 20 + 20 = 44
		// bytes.
		msgBase.size = Marshal.SizeOf( typeof(CS_ShopBuyStoneForLebi) );
		selection_id = new int[5];
		receipt = new byte[20];
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,id,selection_id,receipt );
	}

}

////////////////////////////////////////////////
//열정상점 구매
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopBuyStone
{
	public MsgBase msgBase;
	public int id;
	public int package;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]		public int[] selection_id;
	public Beginner_Package begin_package;
	public int result;

	/// <summary>
	/// Reads the header, id, package and five selection ids (20 bytes), then the nested
	/// Beginner_Package through its own Parse. result is read last, so it is only correct if
	/// Beginner_Package consumes exactly its own bytes.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
		SC_ShopBuyStone msg = new SC_ShopBuyStone();

		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		msg.id = br.ReadInt32();
		msg.package = br.ReadInt32();
		// Looping over the array length ties the read count to the five-element allocation, which
		// matches the SizeConst above.
		msg.selection_id = new int[5];
		for(int i=0; i<msg.selection_id.Length ; i++)
		{
			msg.selection_id[i] = br.ReadInt32();
		}
		msg.begin_package = (Beginner_Package)Beginner_Package.Parse(br);
		msg.result = br.ReadInt32();
		return msg;
	}

}

	 
////////////////////////////////////////////////
//이방인 상점 리스트
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CashList
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]		public int[] package;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]		public int[] remain_time;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]		public int[] package_remain_buy_cnt;
	public byte bonus_package_first_buy;
	public int count;

	/// <summary>
	/// The three arrays are read as whole blocks of 32 bytes each, not interleaved. After the
	/// header, bytes 0–31 are package, 32–63 are remain_time and 64–95 are package_remain_buy_cnt.
	/// Then comes one flag byte and then count.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
		SC_CashList msg = new SC_CashList();

		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		msg.package = new int[8];
		for(int i=0; i<msg.package.Length ; i++)
		{
			msg.package[i] = br.ReadInt32();
		}
		msg.remain_time = new int[8];
		for(int i=0; i<msg.remain_time.Length ; i++)
		{
			msg.remain_time[i] = br.ReadInt32();
		}
		msg.package_remain_buy_cnt = new int[8];
		for(int i=0; i<msg.package_remain_buy_cnt.Length ; i++)
		{
			msg.package_remain_buy_cnt[i] = br.ReadInt32();
		}
		msg.bonus_package_first_buy = br.ReadByte();
		// Under Pack = 1, count sits directly after the single flag byte with no padding, and the
		// reader follows that layout.
		msg.count = br.ReadInt32();
		return msg;
	}

}

	 
////////////////////////////////////////////////
// 이방인 상점 상품 정보
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicCash
{
	public UInt16 	id;
	public UInt32 	price;
	public UInt32 	stone;
	public UInt32 	bonus;
	public UInt32 	gold;
	public UInt32 	ticket;
	public UInt32 	gp;
	public UInt32 	fp;
	public UInt32 	buff;
	public UInt32 	buff_cnt;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]		public UInt32[] 	card_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]		public byte[] 	card_cnt;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public UInt32[] 	card_box;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public byte[] 	card_box_count;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public UInt32[] 	item_box;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public byte[] 	item_box_count;
	public UInt32 	st;
	public UInt32 	st_cnt;
	public UInt32 	bp;
	public UInt32 	bp_cnt;
	public byte 	type;
	public byte 	first_buy;
	public byte		first_buy_box_count;
	public UInt32 	first_buy_box_id;
	public UInt32 	chawonsuk;

	/// <summary>
	/// Has no MsgBase, so it reads an element record out of a larger stream. Trace: 2 + 36 + 40 +
	/// 10 + 12 + 3 + 12 + 3 + 16 + 3 + 4 + 4 = 145 bytes, the same as the packed layout of the
	/// fields.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
			BasicCash msg = new BasicCash();
			msg.id = br.ReadUInt16();
			msg.price = br.ReadUInt32();
			msg.stone = br.ReadUInt32();
			msg.bonus = br.ReadUInt32();
			msg.gold = br.ReadUInt32();
			msg.ticket = br.ReadUInt32();
			msg.gp = br.ReadUInt32();
			msg.fp = br.ReadUInt32();
			msg.buff = br.ReadUInt32();
			msg.buff_cnt = br.ReadUInt32();
			msg.card_id = new UInt32[10];
			for(int i=0; i<msg.card_id.Length ; i++)
			{
				msg.card_id[i] = br.ReadUInt32();
			}
			// BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing,
			// unlike ReadUInt32. A truncated record can therefore leave card_cnt with fewer than
			// 10 entries.
			msg.card_cnt = br.ReadBytes(10);
			msg.card_box = new UInt32[3];
			for(int i=0; i<msg.card_box.Length ; i++)
			{
				msg.card_box[i] = br.ReadUInt32();
			}
			msg.card_box_count = br.ReadBytes(3);
			msg.item_box = new UInt32[3];
			for(int i=0; i<msg.item_box.Length ; i++)
			{
				msg.item_box[i] = br.ReadUInt32();
			}
			msg.item_box_count = br.ReadBytes(3);
			msg.st = br.ReadUInt32();
			msg.st_cnt = br.ReadUInt32();
			msg.bp = br.ReadUInt32();
			msg.bp_cnt = br.ReadUInt32();
			// Three single bytes come in a row, so first_buy_box_id starts at an odd offset; this
			// only works because the layout is packed.
			msg.type = br.ReadByte();
			msg.first_buy = br.ReadByte();
			msg.first_buy_box_count = br.ReadByte();
			msg.first_buy_box_id = br.ReadUInt32();
			msg.chawonsuk = br.ReadUInt32();
			return msg;
	}

}

////////////////////////////////////////////////
// 버디 포인트 변화 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateBuddyPoint
{
	public MsgBase	msgBase;
	public Int64 buddy_point;

	public static object Parse( BinaryReader br )
	{
		SC_UpdateBuddyPoint msg = new SC_UpdateBuddyPoint();
		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		// The point total is read as a signed 64-bit value, eight bytes, right after the header.
		msg.buddy_point = br.ReadInt64();
		return msg;
	}
}

////////////////////////////////////////////////
//매치 후원 로컬업에게 미션 보상을 전달.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorMissionRewardAll
{
	public MsgBase	msgBase;
	public Int32 sponsor_id;

	public CS_SponsorMissionRewardAll()
	{
		// The only field is a plain Int32, so the constructor just fills the header, and the size
		// is the MsgBase size plus 4.
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL;
		msgBase.size = Marshal.SizeOf( typeof(CS_SponsorMissionRewardAll) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,sponsor_id );
	}

}

////////////////////////////////////////////////
//매치 후원 로컬업에게 미션 보상을 전달.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorMissionRewardAll
{
	public MsgBase	msgBase;
	public Int32 sponsor_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=18)]		public byte[] 	reward_type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=18)]		public int[] 	reward_value;

	/// <summary>
	/// After sponsor_id come 18 type bytes as one block and then 18 Int32 values, 18 + 72 = 90
	/// bytes. Entry i of each array is at a different offset, not interleaved as pairs.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
			SC_SponsorMissionRewardAll msg = new SC_SponsorMissionRewardAll();
			msg.msgBase = (MsgBase)MsgBase.Parse(br);
			msg.sponsor_id = br.ReadInt32();
			msg.reward_type = br.ReadBytes(18);
			msg.reward_value = new Int32[18];
			for(int i=0; i<msg.reward_value.Length ; i++)
			{
				msg.reward_value[i] = br.ReadInt32();
			}
			return msg;
	}
}

///////////////////////////////////////////////
// 클랜장 이양 중복 로그인.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Dup_Login
{
	public MsgBase	msgBase;
	/// <summary>
	/// The message carries only the header, so parsing consumes exactly the MsgBase bytes.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
			SC_Dup_Login msg = new SC_Dup_Login();
			msg.msgBase = (MsgBase)MsgBase.Parse(br);
			return msg;
	}
}

////////////////////////////////////////////////
// 첫 로그인 시 닉네임 정하기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SetNickName
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]		public byte[] 	nickname;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]		public byte[] 	recommend;

	public CS_SetNickName()
	{
		msgBase.msg = MSG_COMMAND.CS_SET_NICKNAME;
		// Both text fields are fixed 40-byte buffers, giving a size of the MsgBase size plus 80.
		// The caller copies its bytes into the preallocated arrays.
		msgBase.size = Marshal.SizeOf( typeof(CS_SetNickName) );
		nickname = new byte[40];
		recommend = new byte[40];
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,nickname,recommend );
	}

}

////////////////////////////////////////////////
// (클라 자체용) 첫 로그인 시 닉네임 정하기 결과
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SetNickName
{
	public MsgBase	msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]		public byte[] 	nickname;
	public Int32		result;

	public static object Parse( BinaryReader br )
	{
			SC_SetNickName msg = new SC_SetNickName();
			msg.msgBase = (MsgBase)MsgBase.Parse(br);
			// The whole 40-byte buffer is read, including any unused tail, so result always starts
			// 40 bytes after the header.
			msg.nickname = br.ReadBytes(40);
			msg.result = br.ReadInt32();
			return msg;
	}
}

////////////////////////////////
// 미션 성공 보상 전체 전송
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MissionRewardAll
{
	public MsgBase	msgBase;
	public Int32 match_id;

	public CS_MissionRewardAll()
	{
		msgBase.msg = MSG_COMMAND.CS_MISSION_REWARD_ALL;
		msgBase.size = Marshal.SizeOf( typeof(CS_MissionRewardAll) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,match_id );
	}

}

////////////////////////////////
// 미션 성공 보상 전체 전송
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MissionRewardAll
{
	public MsgBase	msgBase;
	public Int32		match_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public byte[] 	reward_type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]		public Int32[]  reward_value;

	public static object Parse( BinaryReader br )
	{
			SC_MissionRewardAll msg = new SC_MissionRewardAll();
			msg.msgBase = (MsgBase)MsgBase.Parse(br);
			msg.match_id = br.ReadInt32();
			// Three type bytes are read as a block and then three Int32 values, 3 + 12 = 15 bytes
			// after match_id.
			msg.reward_type = br.ReadBytes(3);
			msg.reward_value = new Int32[3];
			for(int i=0; i<msg.reward_value.Length ; i++)
			{
				msg.reward_value[i] = br.ReadInt32();
			}
			return msg;
	}

}

////////////////////////////////
//평점주기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Review
{
	public MsgBase	msgBase;

	public CS_Review()
	{
		// A header-only request: the packed size equals the MsgBase size.
		msgBase.msg = MSG_COMMAND.CS_REVIEW;
		msgBase.size = Marshal.SizeOf( typeof(CS_Review) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase );
	}

}

////////////////////////////////
//평점주기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Review
{
	public MsgBase	msgBase;
	public UInt16		result;

	public static object Parse( BinaryReader br )
	{
			SC_Review msg = new SC_Review();
			msg.msgBase = (MsgBase)MsgBase.Parse(br);
			// This reply's result is two bytes wide, unlike the Int32 results elsewhere. Reading
			// it as Int32 would take two extra bytes from the stream.
			msg.result = br.ReadUInt16();
			return msg;
	}

}

////////////////////////////////
//메모 업데이트
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MemoUpdate
{
	public MsgBase	msgBase;
	public Int64 order_sid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=300)]		public byte[] 	memo;

	public CS_MemoUpdate()
	{
		msgBase.msg = MSG_COMMAND.CS_MEMO_UPDATE;
		// memo is a fixed 300-byte buffer, so the size is the MsgBase size plus 8 + 300 = 308.
		msgBase.size = Marshal.SizeOf( typeof(CS_MemoUpdate) );
		memo = new byte[300];
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,order_sid,memo );
	}

}

////////////////////////////////
//메모 업데이트
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MemoUpdate
{
	public MsgBase	msgBase;
	public Int64 order_sid;
	public Int32 result;

	public static object Parse( BinaryReader br )
	{
		SC_MemoUpdate msg = new SC_MemoUpdate();
		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		// order_sid is read before result, matching the field order of the reply.
		msg.order_sid = br.ReadInt64();
		msg.result = br.ReadInt32();
		return msg;
	}

}

////////////////////////////////
// 프로필
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Profile
{
	public MsgBase	msgBase;
	public Int64 target_sid;
	public Int64 order_sid;

	public CS_Profile()
	{
		// target_sid is passed ahead of order_sid in WriteArray, giving 16 bytes after the header.
		msgBase.msg = MSG_COMMAND.CS_PROFILE;
		msgBase.size = Marshal.SizeOf( typeof(CS_Profile) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase,target_sid,order_sid );
	}

}

////////////////////////////////
// 프로필
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Profile
{
	public MsgBase	msgBase;
	public Int64 order_sid;
	public BasicProfile info;

	public static object Parse( BinaryReader br )
	{
		SC_Profile msg = new SC_Profile();
		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		msg.order_sid = br.ReadInt64();
		// How many bytes info takes is decided by BasicProfile.Parse. Nothing follows it here, so
		// any mismatch only affects the next read on the same reader.
		msg.info = (BasicProfile)BasicProfile.Parse(br);
		return msg;
	}

}

////////////////////////////////
// 프로필 조회 실패
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Profile_Fail
{
	public MsgBase	msgBase;
	public Int64 order_sid;
	public Int32		err_code;

	public static object Parse( BinaryReader br )
	{
		SC_Profile_Fail msg = new SC_Profile_Fail();
		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		// This failure reply begins the same way as SC_Profile, with order_sid, and then has a
		// four-byte err_code instead of profile data.
		msg.order_sid = br.ReadInt64();
		msg.err_code = br.ReadInt32();
		return msg;
	}
}

///////////////////////////////////////////////
// (클라에서 사용하는) 뽑기.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Gacha
{
	public MsgBase msgBase;
	public Int32 type;
	public Int32 cost_type;
	public Int32 count;

	public CS_Gacha()
	{
		msgBase.msg = MSG_COMMAND.CS_GACHA;
		msgBase.size = Marshal.SizeOf(typeof(CS_Gacha));
	}

	public void WriteArray(BinaryWriter bw)
	{
		// Three Int32 fields follow the header, so the packed size is the MsgBase size plus 12.
		CNetConverter.WriteFields(bw, msgBase, type, cost_type, count);
	}
}

/// <summary>
/// The packed entry is 4 + 8 + 1 + 5 × 2 = 23 bytes, with card_sid starting at offset 4 and the
/// first UInt16 at the odd offset 13.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicGacha
{
	public int card_id;			//새로 뽑힌 카드
	public long card_sid;			//새로 뽑힌 카드의 시리얼 id
	public byte isnewcard;			//새로운 카드 여부
	public UInt16 iPOWplusCnt;		//플러스시 파워 수치 늘어나는 정도
	public UInt16 iTECplusCnt;		//플러스시 테크닉 수치 늘어나는 정도
	public UInt16 iPHYplusCnt;		//플러스시 피지컬 수치 늘어나는 정도
	public UInt16 iSPDplusCnt;		//플러스시 스피드 수치 늘어나는 정도
	public UInt16 iClover;		// 클로버만렙

	public static object Parse(BinaryReader br)
	{
		// C# runs object-initializer assignments in written order, so the reads happen top to
		// bottom. Swapping two initializer lines would swap which bytes go to which field.
		return new BasicGacha
		{
			card_id = br.ReadInt32(),
			card_sid = br.ReadInt64(),
			isnewcard = br.ReadByte(),
			iPOWplusCnt = br.ReadUInt16(),
			iTECplusCnt = br.ReadUInt16(),
			iPHYplusCnt = br.ReadUInt16(),
			iSPDplusCnt = br.ReadUInt16(),
			iClover = br.ReadUInt16(),
		};
	}
}

///////////////////////////////////////////////
// (클라에서 사용하는) 뽑기 성공.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Gacha
{
	public MsgBase msgBase;
	public Byte gacha_type;		//뽑은 가챠의 type
	public Int32 count;			//뽑은 카드 수
	public Int32 mile;            //마일리지
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
	public BasicGacha[] info;

	/// <summary>
	/// Always reads all 11 entries, whatever count says. A reply with count 3 still consumes 1 + 4
	/// + 4 + 11 × 23 = 262 bytes after the header, and only count tells how many entries came from
	/// the draw.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Gacha msg = new SC_Gacha();

		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		msg.gacha_type = br.ReadByte();
		msg.count = br.ReadInt32();
		msg.mile = br.ReadInt32();
		msg.info = new BasicGacha[11];
		for (int i = 0; i < msg.info.Length; i++)
		{
			msg.info[i] = (BasicGacha)BasicGacha.Parse(br);
		}
		return msg;
	}
}

///////////////////////////////////////////////
// (클라에서 사용하는) 뽑기 실패.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GachaFail
{
	public MsgBase msgBase;
	public Int32 result;

	public static object Parse(BinaryReader br)
	{
		// The header is read in the initializer before result, so the initializer order is also
		// the wire order.
		return new SC_GachaFail
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			result = br.ReadInt32(),
		};
	}
}

////////////////////////////////////////////////
//초대한 가입자수 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_InviteCount
{
	public MsgBase	msgBase;
	public Int32	count;

	public static object Parse( BinaryReader br )
	{
		// The header and then one Int32 are read; the same two-field shape is used by the
		// recommend, ticket and friend-request count replies below.
		return new SC_InviteCount
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			count = br.ReadInt32()
		};
	}

}

////////////////////////////////////////////////
//추천인 가입자수 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RecommendCount
{
	public MsgBase	msgBase;

	public CS_RecommendCount()
	{
		// Header-only request; the count comes back in SC_RecommendCount.
		msgBase.msg = MSG_COMMAND.CS_RECOMMEND_COUNT;
		msgBase.size = Marshal.SizeOf( typeof(CS_RecommendCount) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase );
	}
}

////////////////////////////////////////////////
//추천인 가입자수 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_RecommendCount
{
	public MsgBase	msgBase;
	public Int32	count;

	public static object Parse( BinaryReader br )
	{
		return new SC_RecommendCount
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			count = br.ReadInt32()
		};
	}
}

////////////////////////////////
// 뽑기 티켓 변화 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGachaTicket
{
	public MsgBase	msgBase;
	public Int32	ticket;

	public static object Parse( BinaryReader br )
	{
		return new SC_UpdateGachaTicket
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			ticket = br.ReadInt32()
		};
	}
}

////////////////////////////////////////////////
//추가해 달라는 요청들 수 받기
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendRequestCount
{
	public MsgBase	msgBase;
	public Int32	count;

	public static object Parse( BinaryReader br )
	{
		return new SC_FriendRequestCount
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			count = br.ReadInt32()
		};
	}
}

// 도감 완성
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_CollectionList
{
	public MsgBase msgBase;
	public CS_CollectionList()
	{
		// Header-only request with no payload fields.
		msgBase.msg = MSG_COMMAND.CS_COLLECTION_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_CollectionList));
	}

	public void WriteArray( BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CollectionList
{
	public MsgBase msgBase;
	public Int32 count;

	public static object Parse(BinaryReader br)
	{
		SC_CollectionList msg = new SC_CollectionList();
		msg.msgBase = (MsgBase)MsgBase.Parse(br);
		// Only the header and a count are read here; no BasicCollection records are parsed in this
		// method.
		msg.count = br.ReadInt32();
		return msg;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_CollectionReward
{
	public MsgBase msgBase;
	public Int32 id;
	public CS_CollectionReward()
	{
		msgBase.msg = MSG_COMMAND.CS_COLLECTION_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_CollectionReward));
	}

	public void WriteArray(BinaryWriter bw)
	{
		// The single id is written after the header, giving a size of the MsgBase size plus 4.
		CNetConverter.WriteFields(bw, msgBase, id);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CollectionReward
{
    public MsgBase msgBase;
	public Int32 id;
	public Int32 reward;
	public Int32 value;

	public static object Parse(BinaryReader br)
	{
		// id, reward and value are three consecutive Int32 reads, 12 bytes after the header.
		return new SC_CollectionReward
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			id = br.ReadInt32(),
			reward = br.ReadInt32(),
			value = br.ReadInt32()
		};
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CollectionReward_Fail
{
	public MsgBase msgBase;
	public Int32 result;

	public static object Parse(BinaryReader br)
	{
		// Failure variant of the collection reward reply: a four-byte result in place of the three
		// reward fields.
		return new SC_CollectionReward_Fail
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			result = br.ReadInt32(),
		};
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicCollection
{
	public Int32 id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
	public byte[] card;
	public byte reward;

	/// <summary>
	/// A packed record of 4 + 28 + 1 = 33 bytes. card is kept as 28 raw bytes and reward is the
	/// byte that follows.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		return new BasicCollection
		{
			id = br.ReadInt32(),
			card = br.ReadBytes(28),
			reward = br.ReadByte(),
		};
	}
}

////////////////////////////////////////////////
//튜토리얼 이전과 이후 구분
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Tutorial
{
	public MsgBase	msgBase;
	public Int32 value;
	public Int32 trigger;

	public CS_Tutorial()
	{
		// value and trigger are written in that order. The reply repeats them and then adds two
		// more Int32 fields.
		msgBase.msg = MSG_COMMAND.CS_TUTORIAL;
		msgBase.size = Marshal.SizeOf( typeof(CS_Tutorial) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase, value, trigger);
	}
}

////////////////////////////////////////////////
//튜토리얼 이전과 이후 구분 응답
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Tutorial
{
	public MsgBase	msgBase;
	public Int32 value;
	public Int32 trigger;
	public Int32 trigger_reward_type;
	public Int32 trigger_reward_value;

	public static object Parse( BinaryReader br )
	{
		// Reads 16 bytes after the header: value, trigger, trigger_reward_type and
		// trigger_reward_value.
		return new SC_Tutorial
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			value = br.ReadInt32(),
			trigger = br.ReadInt32(),
			trigger_reward_type = br.ReadInt32(),
			trigger_reward_value = br.ReadInt32()
		};
	}
}

////////////////////////////////////////////////
//이미지 크기 갱신여부 확인
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Display
{
	public MsgBase msgBase;
	public Byte locale_code;

	public CS_Display()
	{
		msgBase.msg = MSG_COMMAND.CS_DISPLAY;
		// The only payload is one byte, so the packed size is the MsgBase size plus 1.
		msgBase.size = Marshal.SizeOf(typeof(CS_Display));
	}

	public void WriteArray(BinaryWriter bw)
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase, locale_code);
	}
}

////////////////////////////////////////////////
//이미지 크기 갱신여부 확인 응답
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Display
{
	public MsgBase msgBase;
	public Int32 size_notice;
	public Int32 size_news;
	public Byte locale_code;

	public static object Parse(BinaryReader br)
	{
		// Two Int32 sizes come first and the locale byte comes last, 9 bytes after the header,
		// which is the reverse of the request where the locale is the only field.
		return new SC_Display
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			size_notice = br.ReadInt32(),
			size_news = br.ReadInt32(),
			locale_code = br.ReadByte(),
		};
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumInfo // 콜로세움 정보 요청
{
	public MsgBase		msgBase;

	public CS_ColosseumInfo()
	{
		// Header-only request.
		msgBase.msg		= MSG_COMMAND.CS_COLOSSEUM_INFO;
		msgBase.size	= Marshal.SizeOf( typeof(CS_ColosseumInfo) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumStart
{
	public MsgBase		msgBase;
	public Int32		friend_sid;

	public CS_ColosseumStart()
	{
		// friend_sid is declared and written as a four-byte Int32.
		msgBase.msg		= MSG_COMMAND.CS_COLOSSEUM_START;
		msgBase.size	= Marshal.SizeOf( typeof(CS_ColosseumStart) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase, friend_sid);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumComplete
{
	public MsgBase		msgBase;
	public Int32		match_id;
	public Int32		point;
	public Int32		lose_point;
	public Int32		score;
	public UInt32		first_score;
	public Byte			team_id;

	public CS_ColosseumComplete()
	{
		msgBase.msg		= MSG_COMMAND.CS_COLOSSEUM_COMPLETE;
		// The payload is four Int32 fields, one UInt32 and one byte, 4 × 4 + 4 + 1 = 21 bytes
		// after the header.
		msgBase.size	= Marshal.SizeOf( typeof(CS_ColosseumComplete) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase, match_id, point, lose_point, score, first_score, team_id);
	}

	/// <summary>
	/// Reads the fields in the same order WriteArray passes them, so the class can decode the
	/// layout it sends, ending with the one-byte team_id.
	/// </summary>
	public static object Parse( BinaryReader br )
	{
		return new CS_ColosseumComplete
		{
			msgBase = (MsgBase)MsgBase.Parse(br),
			match_id = br.ReadInt32(),
			point = br.ReadInt32(),
			lose_point = br.ReadInt32(),
			score = br.ReadInt32(),
			first_score = br.ReadUInt32(),
			team_id = br.ReadByte()
		};
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumReset
{
	public MsgBase		msgBase;

	public CS_ColosseumReset()
	{
		// Header-only request, like the info request above.
		msgBase.msg		= MSG_COMMAND.CS_COLOSSEUM_RESET;
		msgBase.size	= Marshal.SizeOf( typeof(CS_ColosseumReset) );
	}

	public void WriteArray( BinaryWriter bw )
	{
		// 삽입되는 필드 개수
		CNetConverter.WriteFields(bw, msgBase);
	}
}
