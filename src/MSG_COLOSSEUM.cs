/*
 * Defines packed request and reply messages and one shared row struct. Outgoing requests stamp
 * their command code and Marshal.SizeOf size in the constructor and serialize through
 * CNetConverter.WriteFields. Incoming messages are rebuilt by static Parse methods.
 * BasicColosseumRank is the reusable record: SC_ColosseumInfo and SC_ColosseumChangeRankPage each
 * embed exactly five of them, parsed back to back. Every Parse reads the header through
 * MsgBase.Parse first and the rest in declaration order, so the declared order, the marshaled size
 * and the read order all describe one byte layout.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumReward
{
	public MsgBase msgBase;
	public CS_ColosseumReward()
	{
		this.msgBase.msg = MSG_COMMAND.CS_COLOSSEUM_REWARD;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ColosseumReward));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// Only the header is written; the class has no other fields, so size equals the marshaled
		// size of msgBase alone.
		CNetConverter.WriteFields(bw, msgBase);
		
	}
}

/// <summary>
/// A fixed 129-byte record with no padding under Pack = 1: three ints (12), a 40-byte nickname,
/// three ints (12), 3 country bytes, two skin bytes and a 60-byte club name.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicColosseumRank 
{
	public int sid;
	public int card_id;
	public int special_lv;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] strNickName;
	public int rank;
	public int match;
	public int score;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] country;
	public byte basic_skin_equip;
	public byte special_skin_equip;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] club_name;
	/// <summary>
	/// Returns the struct boxed as object so it matches the message Parse signature, and callers
	/// unbox it with a cast. The byte arrays are kept raw with no text decoding, and ReadBytes
	/// yields a shorter array if the stream ends early.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		BasicColosseumRank basicColosseumRank;
		basicColosseumRank = new BasicColosseumRank();
		basicColosseumRank.sid = br.ReadInt32();
		basicColosseumRank.card_id = br.ReadInt32();
		basicColosseumRank.special_lv = br.ReadInt32();
		basicColosseumRank.strNickName = br.ReadBytes(40);
		basicColosseumRank.rank = br.ReadInt32();
		basicColosseumRank.match = br.ReadInt32();
		basicColosseumRank.score = br.ReadInt32();
		basicColosseumRank.country = br.ReadBytes(3);
		basicColosseumRank.basic_skin_equip = br.ReadByte();
		basicColosseumRank.special_skin_equip = br.ReadByte();
		basicColosseumRank.club_name = br.ReadBytes(60);
		return basicColosseumRank;
	}

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumInfo
{
	public MsgBase msgBase;
	public int free_reset;
	public int now_rank;
	public int now_match;
	public int now_score;
	public int isChamp;
	public int champ_lv;
	public int high_match;
	public int high_score;
	public int season;
	public int max_list;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public BasicColosseumRank[] Rank;
	public int reward_type;
	public int friend_rank_count;
	public SC_ColosseumInfo()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumInfo curse_;
		curse_ = new SC_ColosseumInfo();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.free_reset = br.ReadInt32();
		curse_.now_rank = br.ReadInt32();
		curse_.now_match = br.ReadInt32();
		curse_.now_score = br.ReadInt32();
		curse_.isChamp = br.ReadInt32();
		curse_.champ_lv = br.ReadInt32();
		curse_.high_match = br.ReadInt32();
		curse_.high_score = br.ReadInt32();
		curse_.season = br.ReadInt32();
		curse_.max_list = br.ReadInt32();
		// All five ranks are allocated and parsed whatever max_list holds, so the body consumes 40
		// + 5 × 129 + 8 = 693 bytes after the header.
		curse_.Rank = new BasicColosseumRank[5];
		for (int i_ = 0; i_ < curse_.Rank.Length; i_++)
		{
			curse_.Rank[i_] = (BasicColosseumRank) BasicColosseumRank.Parse(br);
		}
		curse_.reward_type = br.ReadInt32();
		curse_.friend_rank_count = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Colosseum_RemainCount
{
	public MsgBase msgBase;
	public int remain_second;
	public SC_Colosseum_RemainCount()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Colosseum_RemainCount curse_;
		curse_ = new SC_Colosseum_RemainCount();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.remain_second = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumStart
{
	public MsgBase msgBase;
	public int result;
	public int match_id;
	public int get_type;
	public int get_card_id;
	public int get_card_lv;
	public byte isnewcard;
	public SC_ColosseumStart()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumStart curse_;
		curse_ = new SC_ColosseumStart();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		curse_.match_id = br.ReadInt32();
		curse_.get_type = br.ReadInt32();
		curse_.get_card_id = br.ReadInt32();
		curse_.get_card_lv = br.ReadInt32();
		// The body is five ints and one trailing byte, 21 bytes after the header.
		curse_.isnewcard = br.ReadByte();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumComplete
{
	public MsgBase msgBase;
	public int match_id;
	public byte result;
	public int isChamp;
	public ushort get_exp;
	public ushort get_player_exp;
	public int exp_plus;
	public int get_type;
	public int get_card_id;
	public byte get_card_clover;
	public int get_card_lv;
	public byte isnewcard;
	public int now_score;
	public int high_score;
	public SC_ColosseumComplete()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumComplete curse_;
		curse_ = new SC_ColosseumComplete();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.match_id = br.ReadInt32();
		// result is a single byte in this message, not an int; reading it as an int would shift
		// every later field by three bytes.
		curse_.result = br.ReadByte();
		curse_.isChamp = br.ReadInt32();
		// The two experience fields are unsigned 16-bit values; the whole body adds up to 39 bytes
		// after the header.
		curse_.get_exp = br.ReadUInt16();
		curse_.get_player_exp = br.ReadUInt16();
		curse_.exp_plus = br.ReadInt32();
		curse_.get_type = br.ReadInt32();
		curse_.get_card_id = br.ReadInt32();
		curse_.get_card_clover = br.ReadByte();
		curse_.get_card_lv = br.ReadInt32();
		curse_.isnewcard = br.ReadByte();
		curse_.now_score = br.ReadInt32();
		curse_.high_score = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumReset
{
	public MsgBase msgBase;
	public int result;
	public SC_ColosseumReset()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumReset curse_;
		curse_ = new SC_ColosseumReset();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumReward
{
	public MsgBase msgBase;
	public int type;
	public int value;
	public int chawonsuk;
	public int reward_type;
	public SC_ColosseumReward()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumReward curse_;
		curse_ = new SC_ColosseumReward();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.type = br.ReadInt32();
		curse_.value = br.ReadInt32();
		curse_.chawonsuk = br.ReadInt32();
		curse_.reward_type = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumEndSession
{
	public MsgBase msgBase;
	public SC_ColosseumEndSession()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumEndSession curse_;
		curse_ = new SC_ColosseumEndSession();
		// The message has no body, so Parse consumes only the header.
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ColosseumChangeRankPage
{
	public MsgBase msgBase;
	public int page;
	public byte type;
	public CS_ColosseumChangeRankPage()
	{
		this.msgBase.msg = MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ColosseumChangeRankPage));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// page is written before the one-byte type, matching declaration order, so size counts 4 +
		// 1 = 5 bytes after the header.
		CNetConverter.WriteFields(bw, msgBase, page, type);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ColosseumChangeRankPage
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public BasicColosseumRank[] Rank;
	public byte type;
	public int page;
	public int max_list;
	public SC_ColosseumChangeRankPage()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_ColosseumChangeRankPage curse_;
		curse_ = new SC_ColosseumChangeRankPage();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		// Here the five rank records come first, followed by type, page and max_list. In
		// SC_ColosseumInfo the list sits between scalar fields instead. The body is 645 + 1 + 4 +
		// 4 = 654 bytes.
		curse_.Rank = new BasicColosseumRank[5];
		for (int i_ = 0; i_ < curse_.Rank.Length; i_++)
		{
			curse_.Rank[i_] = (BasicColosseumRank) BasicColosseumRank.Parse(br);
		}
		curse_.type = br.ReadByte();
		curse_.page = br.ReadInt32();
		curse_.max_list = br.ReadInt32();
		return curse_;
	}
}
