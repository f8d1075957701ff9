/// <summary>
/// Asset class for Player.
/// All asset info regarding stamina, gold, gacha tickets etc are stored in this class.
/// To read this class and its members, call PlayerAssetManger.Instance.AssetInfo or PlayerAssetManager.AssetInfo
/// To write data, use assignment operators.
/// 
/// This class does not contain any logic for itself.
/// </summary>
public class PlayerAsset
{
	/// <summary>
	/// Starting at 0 means assigning 0 first never loads a scenario.
	/// </summary>
	private byte	m_nDefaultCard	= 0;
	private eTUTORIAL_TRIGGER m_nTrigger = 0;
	public long Gold { get; set; }
	public long Cash { get; set; }
	public int UserHandle { get; set; }
	public byte[] AccountID { get; set; }
	public byte[] NickName { get; set; }
	public int MaxStamina { get; set; }
	public int MaxSpirit { get; set; }
	public int Stamina { get; set; }
	public int Spirit { get; set; }
	public ushort HomeLv { get; set; }
	public uint HomeExp { get; set; }
	public uint HomeMaxExp { get; set; }
	public ushort MaxInven { get; set; }
	public ushort ExtendInven { get; set; }
	public ushort MaxItemInven { get; set; }
	public ushort MaxFriend { get; set; }
	public ushort Cost { get; set; }
	public long GP { get; set; }
	public long FP { get; set; }
	public int DailyLogin { get; set; }
	public byte DailyLoginXml { get; set; }
	public int RemainDailyTime { get; set; }
	public int QuietDailyLogin { get; set; }
	public bool ShowDailyEvent { get; set; }
	public int GachaTicket { get; set; }
	public ushort Tutorial { get; set; }
	public byte DefaultCard
	{
		get
		{
			return m_nDefaultCard;
		}
		set
		{
			// Scenario XML reloads only when the card actually changes, and this happens before
			// the new value is stored.
			if ( m_nDefaultCard != value )
			{
				SingletonBehaviour<DBManager>.Instance.LoadScenarioXml( ( eDEFAULTCARD ) value );
			}
			m_nDefaultCard = value;
		}
	}
	//튜토리얼 동작판단 (서버에서 결정)
	public eTUTORIAL_TRIGGER Trigger
	{
		get
		{
			return m_nTrigger;
		}
		set
		{
			m_nTrigger = value;
			// TutorialManager is updated on every assignment, even when the value is unchanged.
			SingletonBehaviour<TutorialManager>.Instance.TotalTriggerType = m_nTrigger;	
		}
	}
	public uint BestScore { get; set; }
	public int Globe { get; set; }
	public int ClubGlobe { get; set; }
	//보스 이벤트 포인트
	public int BossPoint { get; set; }
	//보스이벤트 오픈 여부
	public bool IsBossOpen { get; set; }
	//보스이벤트 점수
	public int BossPointIcon { get; set; }

    public int EventMileage { get; set; }
    public bool IsEventMileageOpen { get; set; }
    public int EventMileageIcon { get; set; }
	//차원석(보스,PVP) 아이템
	public int DimensionStone { get; set; }

	// PVP
	public int PVPScore { get; set; }
	public bool IsGuest { get; set; }
	public bool IsManager { get; set; }
}
