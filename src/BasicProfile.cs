/*
 * Rebuilds a player profile from the packed byte stream. BasicProfile.Parse drives the reading: it
 * calls BasicProfileAccount.Parse, then BasicHistory.Parse fifty times, then BasicLeague.Parse,
 * then reads twenty unsigned 64-bit values and a 100-byte memo. All of these use one reader, so
 * the order of calls fixes where each field comes from. BasicProfileAccount in turn calls
 * BasicItemInfo.Parse five times.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Holds a single 4-byte integer, so the league section of a profile is 4 bytes long.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicLeague
{
	public int test;

	public static object Parse(BinaryReader br)
	{
		return new BasicLeague
		{
			test = br.ReadInt32()
		};
	}
};


/// <summary>
/// Each history entry is 2 + 8 + 4 = 14 bytes, so the fifty entries of a profile take 700 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicHistory
{
	public ushort type;
	public long value;
	public int date;

	public static object Parse(BinaryReader br)
	{
		return new BasicHistory
		{
			type = br.ReadUInt16(),
			value = br.ReadInt64(),
			date = br.ReadInt32()
		};
	}
};

[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicProfile
{
	public BasicProfileAccount accountinfo;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
	public BasicHistory[] history;				// 역사...
	public BasicLeague league;				// 리그 정보
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public ulong[] value;				// 결과
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public byte[] memo;					// 마음의 소리


	public static object Parse(BinaryReader br)
	{
		BasicProfile retStruct = new BasicProfile();
		retStruct.accountinfo = (BasicProfileAccount)BasicProfileAccount.Parse(br);
		// All fifty entries are read whatever their contents, because the layout has no count
		// field.
		retStruct.history = new BasicHistory[50];
		for (int i = 0; i < retStruct.history.Length; i++)
		{
			retStruct.history[i] = (BasicHistory)BasicHistory.Parse(br);
		}
		retStruct.league = (BasicLeague)BasicLeague.Parse(br);
		retStruct.value = new UInt64[20];
		for (int i = 0; i < retStruct.value.Length; i++)
		{
			// The cast changes nothing because ReadUInt64 already returns a UInt64; the twenty
			// values take 160 bytes.
			retStruct.value[i] = (UInt64)br.ReadUInt64();
		}

		// The memo is kept as raw bytes with no text decoding here, and a stream that ends early
		// yields a shorter array.
		retStruct.memo = br.ReadBytes(100);
		return retStruct;
	}
};


/// <summary>
/// Fields are read in declaration order with no padding; the nickname, country and club_name byte
/// arrays stay raw and undecoded.
/// </summary>
[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicProfileAccount
{
	public long sid;						// 코드
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;					// 닉네임
	public int card_id;						// 카드 kind
	public int card_lv;						// 카드 level
	public int rank;						// 계급
	public int plus_pow;					// 플러스 포스 값
	public int plus_tec;					// 플러스 테크 값
	public int plus_phy;					// 플러스 피지컬 값
	public int plus_spd;					// 플러스 스피트 값
	public ushort iClover;					// 클로버 수
	public ushort iClover_Skin;				// 클로버 스킨
	public int collection;					// 도감 공개 수
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] country;			// 국가코드
	public int pvp_score;					// PVP 포인트
	public byte special_enchant_lv;			// 초수성 강화 레벨
	public byte overdrive_lv;				// 하이퍼드라이브 레벨
	public int ability;						// 능력치 합계
	public byte basic_skin_equip;			// 기본슈트 스킨 착용
	public byte special_skin_equip;			// 결전슈트 스킨 착용
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] club_name;				// 클럽명
	public int emblem;						// 엠블럼
	public int club_sid;					// 클럽 S ID
	public byte love;						// 호감도

	public ushort skillLv;					// 팀 스킬 레벨
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public byte[] passiveLv;				// 패시브 스킬 레벨

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public BasicItemInfo[] iItemInfo;		// 카드에 장착된 아이템 정보

	public int suit_id;		// 결전 슈트 ID

	public static object Parse(BinaryReader br)
	{
		BasicProfileAccount retStruct = new BasicProfileAccount();
		retStruct.sid = br.ReadInt64();
		retStruct.nickname = br.ReadBytes(40);
		retStruct.card_id = br.ReadInt32();
		retStruct.card_lv = br.ReadInt32();
		retStruct.rank = br.ReadInt32();
		retStruct.plus_pow = br.ReadInt32();
		retStruct.plus_tec = br.ReadInt32();
		retStruct.plus_phy = br.ReadInt32();
		retStruct.plus_spd = br.ReadInt32();
		// The UInt16 and byte casts in this method match the types the reader already returns and
		// change no values.
		retStruct.iClover = (System.UInt16)br.ReadUInt16();
		retStruct.iClover_Skin = (System.UInt16)br.ReadUInt16();
		retStruct.collection = br.ReadInt32();
		retStruct.country = br.ReadBytes(3);
		retStruct.pvp_score = br.ReadInt32();
		retStruct.special_enchant_lv = (byte)br.ReadByte();
		retStruct.overdrive_lv = (byte)br.ReadByte();
		retStruct.ability = br.ReadInt32();
		retStruct.basic_skin_equip = (byte)br.ReadByte();
		retStruct.special_skin_equip = (byte)br.ReadByte();
		retStruct.club_name = br.ReadBytes(60);
		retStruct.emblem = br.ReadInt32();
		retStruct.club_sid = br.ReadInt32();
		retStruct.love = (byte)br.ReadByte();
		retStruct.skillLv = br.ReadUInt16();
		retStruct.passiveLv = br.ReadBytes(4);
		// Five equipped-item records are always read, one BasicItemInfo.Parse call each, before
		// the final suit id.
		retStruct.iItemInfo = new BasicItemInfo[5];
		for (int i = 0; i < retStruct.iItemInfo.Length; i++)
		{
			retStruct.iItemInfo[i] = (BasicItemInfo)BasicItemInfo.Parse(br);
		}
		retStruct.suit_id = br.ReadInt32();

		return retStruct;
	}
};
