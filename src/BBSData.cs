using System;

/// <summary>
/// BBS의 데이터 객체.
/// 정보를 담아두는 객체이다.
/// </summary>
public class BBSData
{
	/// <summary>
	/// Holds one forum post row, or a MORE/NOMORE marker row.
	/// </summary>
	public BBSData()
	{
	}
	public BBSData(BBS info, eBBSDataType type)
	{
        DataType = type;

        // info is not read for MORE and NOMORE, so those rows keep default values apart from
        // DataType.
        if(type != eBBSDataType.MORE && type != eBBSDataType.NOMORE)
            FromServerData(info);
	}
    /// <summary>
    /// bbs fid
    /// </summary>
    public Int64 BBS_sid
    {
    	get;set;
    }
    /// <summary>
    /// 유저의 닉네임
    /// </summary>
    public string Nickname
    {
    	get;set;
    }
    /// <summary>
    /// 글 작성자 Account Sid
    /// </summary>
    public int AccountSID
    {
        get; set;
    }
    /// <summary>
    /// 글 작성자 홈 레벨
    /// </summary>
    public UInt16 Rank
    {
        get; set;
    }
    /// <summary>
    /// 대표 캐릭터 카드아이디
    /// </summary>
    public int AceCardID
    {
        get; set;
    }
	/// <summary>
	/// 캐릭터 장비 스킨 기본 
	/// </summary>
	public byte BasicSkin
	{
		get; set;
	}
	/// <summary>
	/// 캐릭터 장비 스킨 특수
	/// </summary>
	public byte SpecialSkin
    {
		get; set;
	}
    /// <summary>
    /// 메시지
    /// </summary>
    public string Message
    {
        get; set;
    }
    /// <summary>
    /// 등록일시(YYYY-MM-DD HH:MM:SS)
    /// </summary>
    public string RegistDate
    {
        get; set;
    }
    /// <summary>
    /// 추천 받은 수
    /// </summary>
    public UInt16 ReccomendCnt
    {
        get; set;
    }
    /// <summary>
    /// 비추천 받은 수
    /// </summary>
    public UInt16 NonReccomendCnt
    {
        get; set;
    }
    /// <summary>
    /// 숨김 상태인지 여부
    /// </summary>
    public bool Blinded
    {
        get; set;
    }
    /// <summary>
    /// 데이터 타입
    /// </summary>
    public eBBSDataType DataType
    {
        get; set;
    }
    /// <summary>
    /// 리스트 타입
    /// </summary>
    public eBBSListType ListType
    {
        get; set;
    }

    /// <summary>
    /// Copies one server post. Nickname, message and date go through Util.GetStringTrimNull.
    /// </summary>
    public void FromServerData( BBS info )
    {
        BBS_sid = info.bbs_sid;
        Nickname = Util.GetStringTrimNull( info.nickname );
        AccountSID = info.account_sid;
        Rank = info.home_lv;
        AceCardID = info.ace_player_id;
        BasicSkin = info.basic_skin_equip;
        SpecialSkin = info.special_skin_equip;
        Message = Util.GetStringTrimNull( info.message );
        RegistDate = Util.GetStringTrimNull( info.regist_date );
        ReccomendCnt = info.recomm;
        NonReccomendCnt = info.nonrecomm;
        // Any nonzero hidden value marks the post as blinded.
        Blinded = ( info.hidden == 0 ) ? false : true;
    }
}
