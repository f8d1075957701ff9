using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// A fixed 327-byte record: 240 bytes of its own fields, then Beginner_Package (6) and
/// ClubShortInfo (81). Parse must read any new field at the same position.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Account
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public byte[] strAccountId;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
    public byte[] strNickName;
    public int iUserHandle;
    public int iMaxStamina;		// 스태미나 허용
    public int iMaxSpirit;		// 스피릿 허용
    public int iStamina;		// 스태미나 값
    public int iSpirit;			// 스피릿 값
    public long iStone;			// 스톤
    public long iGold;			// 골드
    public ushort iHomeLv;		// 홈 레벨
    public uint iHomeExp;		// 홈 현재 경험치
    public uint iHomeMaxExp;	// 홈 최대 경험치
    public ushort iMaxInven;	// 인벤토리 사이즈
    public ushort iExtendInven;	// 인벤토리 확장갯수
    public ushort iMaxItemInven;// 아이템 인벤토리 사이즈
    public ushort iCost;		// 코스트
    public ushort iMaxFriend;	// 최대 친구 수
    public long iGP;					// GP
    /// <summary>
    /// The three refill timers sit between iGP and the league results. Parse depends on this order,
    /// not on the field names.
    /// </summary>
    public int stamimna_remain_next_refill_time;
    public int spirit_remain_next_refill_time;
    public int globe_remain_next_refill_time;
    /// <summary>
    /// The unused league results still take 16 bytes and must be read to keep later offsets right.
    /// </summary>
    public int iLeague_Result_My;		//NO USE.
    public int iLeague_Result_T1;	//NO USE. 
    public int iLeague_Result_T2;	//NO USE.
    public int iLeague_Result_T3;	//NO USE.
    public int iHLeague_Result_My;	// 하이리그 결과 (대표 카드 생존 여부)
    public int iHLeague_Result_T1;	// 하이 리그 상위 팀 결과(카드생존여부)
    public int iHLeague_Result_T2;	// 하이 리그 상위 팀 결과(카드생존여부)
    public int iHLeague_Result_T3;	// 하이 리그 상위 팀 결과(카드생존여부)
    public int iH2League_Result_My;	// 하이2리그 결과 (전승여부: 2승이면(turn2설정) 전승)
    public int iH2League_Result_T1;	// 하이 2 리그 상위 팀 결과(전승여부)
    public int iH2League_Result_T2;	// 하이 2 리그 상위 팀 결과(전승여부)
    public int iH2League_Result_T3;	// 하이 2 리그 상위 팀 결과(전승여부)
    public long iBuddyPoint;			// 버디포인트 (친구포인트)
    /// <summary>
    /// A single byte between an int64 and an int32. Pack = 1 adds no padding around it.
    /// </summary>
    public byte iContinueityLogin;	// 연속 로그인 횟수
    public int iGachaTicket;			// 가챠 티켓
    public ushort iTutorial;		// 튜토리얼 단계 (future)
    public byte iDefaultCard;		// 대표 카드 index
    public int iTrigger;			// 24비트 => 매칭참여 11, 슈퍼꾸러미 1, 부스터팩 12
    public uint iMaxScore;		// 최고 기록
    public int iGachaSavedPoint;		// 가챠 세이브 포인트
    public int iJoinCount;		//대결 리그 참여 횟수
    public int iJoinBuddyPoint;	//대결 리그 참여 비용
    public int iPvpScore;		// 대결 리그 점수
    public int iGlobe;			// 글로브 추가 카운트
    /// <summary>
    /// One byte on the wire. Parse treats any nonzero value as true.
    /// </summary>
    [MarshalAs(UnmanagedType.I1)]
    public bool isAdmin;
    public int iCharChainBaseID;	//대표카드 체인 기본아이디
    public int iCharChainValue;		//대표카드 체인 수치값
    public byte iCharChainPosition;	//대표카드 체인 활성표시
    public short iSuitEnchantTicket;	// 결전슈트 강화 티켓
    public Beginner_Package begin_package;
    public ClubShortInfo Club_Short_Info;

    /// <summary>
    /// Returns a boxed Account that callers unbox with a cast. A truncated packet throws
    /// EndOfStreamException at the first numeric read past the end.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new Account
        {
            strAccountId = br.ReadBytes(20),
            strNickName = br.ReadBytes(40),
            iUserHandle = br.ReadInt32(),
            iMaxStamina = br.ReadInt32(),
            iMaxSpirit = br.ReadInt32(),
            iStamina = br.ReadInt32(),
            iSpirit = br.ReadInt32(),
            iStone = br.ReadInt64(),
            iGold = br.ReadInt64(),
            iHomeLv = br.ReadUInt16(),
            iHomeExp = br.ReadUInt32(),
            iHomeMaxExp = br.ReadUInt32(),
            iMaxInven = br.ReadUInt16(),
            iExtendInven = br.ReadUInt16(),
            iMaxItemInven = br.ReadUInt16(),
            iCost = br.ReadUInt16(),
            iMaxFriend = br.ReadUInt16(),
            iGP = br.ReadInt64(),
            stamimna_remain_next_refill_time = br.ReadInt32(),
            spirit_remain_next_refill_time = br.ReadInt32(),
            globe_remain_next_refill_time = br.ReadInt32(),
            iLeague_Result_My = br.ReadInt32(),
            iLeague_Result_T1 = br.ReadInt32(),
            iLeague_Result_T2 = br.ReadInt32(),
            iLeague_Result_T3 = br.ReadInt32(),
            iHLeague_Result_My = br.ReadInt32(),
            iHLeague_Result_T1 = br.ReadInt32(),
            iHLeague_Result_T2 = br.ReadInt32(),
            iHLeague_Result_T3 = br.ReadInt32(),
            iH2League_Result_My = br.ReadInt32(),
            iH2League_Result_T1 = br.ReadInt32(),
            iH2League_Result_T2 = br.ReadInt32(),
            iH2League_Result_T3 = br.ReadInt32(),
            iBuddyPoint = br.ReadInt64(),
            iContinueityLogin = br.ReadByte(),
            iGachaTicket = br.ReadInt32(),
            iTutorial = br.ReadUInt16(),
            iDefaultCard = br.ReadByte(),
            iTrigger = br.ReadInt32(),
            iMaxScore = br.ReadUInt32(),
            iGachaSavedPoint = br.ReadInt32(),
            iJoinCount = br.ReadInt32(),
            iJoinBuddyPoint = br.ReadInt32(),
            iPvpScore = br.ReadInt32(),
            iGlobe = br.ReadInt32(),
            isAdmin = br.ReadByte() == 0 ? false : true,
            iCharChainBaseID = br.ReadInt32(),
            iCharChainValue = br.ReadInt32(),
            iCharChainPosition = br.ReadByte(),
            iSuitEnchantTicket = br.ReadInt16(),
            begin_package = (Beginner_Package)Beginner_Package.Parse(br),
            Club_Short_Info = (ClubShortInfo)ClubShortInfo.Parse(br)
        };
    }
}
