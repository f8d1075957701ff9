/*
 * Models one player card in the inventory: a character table entry, level and experience, four
 * capped plus counts, limit breaks, upgrades, specialization slots, clovers, skins and
 * spirit-stone slots. Setting Lv or UpgradedValueCnt runs CalcStats, which refreshes base stats,
 * cached game-stat origins and experience thresholds through NumValCalculator. Displayed stats are
 * worked out on each read by layering the limit-break bonus, plus counts, manager and skin
 * increments, ability additions, position bonus and chain bonus. Every constructor funnels server
 * records or another card through SetData, whose assignment order matters. Team code sets the
 * position and chain bonuses through CheckPositionBonus/SetPositionBonusInfo and CalcChainEff, and
 * spirit stones keep a CardInfo back-reference that reassigning handles moves between cards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class InvenCard : IData<long>
{
	/// <summary>
	/// IsLastSSSlotOpen compares CurMaxLv, not the current Lv, against this, so the last slot
	/// follows the level cap raised by upgrades.
	/// </summary>
	private const ushort LAST_SLOT_OPEN_LEVEL = 60;

	public long Handle { get; set; }

	/// <summary>
	/// IData&lt;long&gt; callers that key cards by Key are keyed by the inventory Handle.
	/// </summary>
	public long Key
	{
		get { return Handle; }
	}

	public eINVENCARD_OWN CardOwner;//구단 보유 타입(DEFAULT : 내 선수)

	public int RivalCardLove;//상대 선수 호감도(CardOwner가 Rival 일때만 유효)

	public int UserHandle //출장(팀, 빙의 한정, pvp 제외), 추천멤버 선수의 유저 핸들
	{
		get;
		set;
	}

	public long CreateDate { get; set; }

	/// <summary>
	/// Fixed at construction; when true, the SpiritStoneHandles setter leaves each stone's CardInfo
	/// alone, so a copy cannot take stones from the card that holds them.
	/// </summary>
	public bool IsDummyCard { get; private set; }
	public bool IsApplyStatByOutside { get; set; }
	public eCHAPTER UsingChapter { get; set; }

    /// <summary>
    /// For USER-owned cards every read pulls the equipped basic skin from CharSkinManager and
    /// overwrites the cached field (0 when there is no entry). A value given to the setter
    /// therefore only lasts for other owners, whose skins come from server records.
    /// </summary>
    public byte EquipBasicSkinIdx
    {
        get
        {
            if (CardOwner == eINVENCARD_OWN.USER)
            {
                EquipedSkinInfo ii = CharSkinManager.Instance.GetInfo((int)CharInfo.Ch_Number);
                m_EquipBasicSkinIdx = (ii != null ? ii.basic_skin : (byte)0);
            }
            return m_EquipBasicSkinIdx;
        }
        set { m_EquipBasicSkinIdx = value; }
    }

    /// <summary>
    /// Works like EquipBasicSkinIdx for the special skin: read live for USER cards, taken from the
    /// cached setter value otherwise.
    /// </summary>
    public byte EquipSpecialSkinIdx
    {
        get
        {
            if (CardOwner == eINVENCARD_OWN.USER)
            {
                EquipedSkinInfo ii = CharSkinManager.Instance.GetInfo((int)CharInfo.Ch_Number);
                m_EquipSpecialSkinIdx = (ii != null ? ii.special_skin : (byte)0);
            }
            return m_EquipSpecialSkinIdx;
        }
        set { m_EquipSpecialSkinIdx = value; }
    }
    /// <summary>
    /// A special index of 0 means no special skin and gives null, as does a failed CharInfo.GetSkin
    /// lookup on the basic/special pair; CharName and SoundID use this to prefer skin data over the
    /// character's own.
    /// </summary>
    public CharacterSkin EquipedSpecialSkin
    {
        get
        {
            byte _skin_idx = EquipSpecialSkinIdx;
            if (_skin_idx > 0)
            {
                CharacterSkin _skin;
                Character _character;
                if (CharInfo.GetSkin(EquipBasicSkinIdx, _skin_idx, out _character, out _skin))
                {
                    return _skin;
                }
            }
            return null;
        }
    }
    public string CharName
    {
        get
        {
            CharacterSkin _skin = EquipedSpecialSkin;
            if (_skin != null)
            {
                return DBManager.Instance.GetText(_skin.skinName_id_Symbol);
            }
            return DBManager.Instance.GetText(CharInfo.Ch_Name_ID_Symbol);
        }
    }
    public int SoundID 
    {
        get
        {
            CharacterSkin _skin = EquipedSpecialSkin;
            if (_skin != null)
            {
                return _skin.sound_id;
            }
            return CharInfo.Ch_Sound_ID;
        }
    }

	public bool IsNew {get; set;}

    private byte m_EquipBasicSkinIdx;
    private byte m_EquipSpecialSkinIdx;

	/// <summary>
	/// Only the ID setter assigns this; it stays null after the parameterless constructor, and
	/// CalcStats, CurMaxLv, DefaultMaxLv and ID check for that while most other members dereference
	/// it directly.
	/// </summary>
	public Character CharInfo { get; private set; }

	public int ID
	{
		get { return CharInfo != null ? CharInfo.Key : 0; }
		// Replaces CharInfo with the DBManager lookup without recomputing stats; SetData assigns
		// it first so the later Lv assignment computes with the new character.
		set { CharInfo = DBManager.Instance.GetCharacter(value); }
	}

	private ushort m_Lv;
	public ushort Lv
	{
		get { return m_Lv; }
        set 
        {
            // Manager-type characters are pinned to level 1. Every assignment, including each Lv++
            // from the Exp setter and each Lv-- from RecalcLv, runs CalcStats for the new level.
            if (CharInfo != null && CharInfo.Ch_Sorttype_Enum == eChSortType.MANAGER)
            {
                value = 1;
            }

            m_Lv = value;
            CalcStats();
        }
	}

	private int m_Exp;
	public int Exp
	{
		get { return m_Exp; }
		set
        {
            // Managers keep 0 exp, and negative input is raised to 0 below.
            if (CharInfo != null && CharInfo.Ch_Sorttype_Enum == eChSortType.MANAGER)
            {
                value = 0;
            }
            
			m_Exp = value;
			if (m_Exp < 0)
			{
				m_Exp = 0;
			}
			// Raises the level one step at a time; each Lv++ recomputes ReqExp, so the loop
			// compares against the next threshold. Example: Exp 250 with ReqExp 100 at Lv 1, 200
			// at Lv 2 and 300 at Lv 3 gives Lv 2, then Lv 3, then stops. It stops at CurMaxLv and
			// leaves the surplus exp stored; lowering the level is RecalcLv's job.
			while (!IsMaxLv && m_Exp >= ReqExp)
			{
				Lv++;
			}
        }
	}

    public ushort MainSkLv
    {
        // Manager-position characters get 1 when evolvable and 2 otherwise; everyone else uses
        // specialization slot 0, which SetSpecializeLv keeps at 1 or more.
        get { return (ushort)(CharInfo.Ch_Position.IsManager() ? (CharInfo.IsEvolutionable ? 1 : 2) : GetSpecializeLv(0)); }
    }

    public ushort ManagerPassiveSkLv
    {
        // Limit breaks plus one for managers (2 breaks give 3), 0 for everyone else.
        get { return (ushort)(CharInfo.Ch_Position.IsManager() ? (LimitBreakCnt + 1) : 0); }
    }

    /// <summary>
    /// Holds the four base stats; only CalcStats writes them, through the private *Origin setters.
    /// </summary>
    private CardBasicStat m_Stat = new CardBasicStat();
    private CardBasicStat Stat { get { return m_Stat; } }

	private ushort m_POWPlusCnt;
	public ushort POWPlusCnt
	{
		get { return m_POWPlusCnt; }
		// Each plus count is clamped to 40 on assignment, so larger server values are cut
		// silently; TotalPlusCnt therefore peaks at 160 and IsFullPlused is true exactly when all
		// four sit at that cap.
		set { m_POWPlusCnt = Math.Min(value, (ushort)40); }
	}

	private ushort m_TECPlusCnt;
	public ushort TECPlusCnt
	{
		get { return m_TECPlusCnt; }
		set { m_TECPlusCnt = Math.Min(value, (ushort)40); }
	}

	private ushort m_PHYPlusCnt;
	public ushort PHYPlusCnt
	{
		get { return m_PHYPlusCnt; }
		set { m_PHYPlusCnt = Math.Min(value, (ushort)40); }
	}

	private ushort m_SPDPlusCnt;
	public ushort SPDPlusCnt
	{
		get { return m_SPDPlusCnt; }
		set { m_SPDPlusCnt = Math.Min(value, (ushort)40); }
	}

	public int TotalPlusCnt
	{
		get { return POWPlusCnt + TECPlusCnt + PHYPlusCnt + SPDPlusCnt; }
	}

	public bool IsFullPlused
	{
		get
		{
			return !(POWPlusCnt < 40 ||
					 TECPlusCnt < 40 ||
					 PHYPlusCnt < 40 ||
					 SPDPlusCnt < 40);
		}
	}

    private ushort m_CloverCnt;
    public ushort CloverCnt
    {
        // Manager-position characters read 0 whatever is stored; the setter caps the stored count
        // at 99.
        get { return ((CharInfo.Ch_Position.IsManager())?((ushort)0):(m_CloverCnt)); }
        set { m_CloverCnt = Math.Min(value, (ushort)99); }
    }
    public int SuitID { get; private set; }

    private ushort m_CloverCntIncBySkin;
    public ushort CloverCntWithSkinInc
    {
        // The sum is capped again at 99: 95 own clovers plus 7 from skins reads 99.
        get { return (ushort)Math.Min(CloverCnt + CloverCntIncBySkin, 99); }
    }
    public ushort CloverCntIncBySkin 
    { 
        get
        {
            // USER cards ask CharSkinManager on each read; other owners return whatever was
            // assigned from outside.
            if (CardOwner == eINVENCARD_OWN.USER)
            {
                return (ushort)(CharSkinManager.Instance.GetIncCloverBySkin(this));
            }
            return m_CloverCntIncBySkin;
        }
        set { m_CloverCntIncBySkin = value; }
    }
	#region Stats (No Effect)
        
        /// <summary>
        /// Base stats for the current Lv, character and UpgradedValueCnt, with no bonuses applied.
        /// </summary>
        public int POWOrigin 
        {
            get { return Stat.POW; }
            private set { Stat.POW = value; }
        }
        public int TECOrigin 
        {
            get { return Stat.TEC; }
            private set { Stat.TEC = value; }
        }
        public int PHYOrigin
        {
            get { return Stat.PHY; }
            private set { Stat.PHY = value; }
        }
        public int SPDOrigin
        {
            get { return Stat.SPD; }
            private set { Stat.SPD = value; }
        }

        public int POW
        {
            get 
            {
                // The origin is scaled by the limit-break bonus plus AddRateAllAbility, and flat
                // additions follow. Example: origin 100, LimitBreakCnt 2 (1.2), rate 0.1, plus
                // count 10, outside 5 gives 120 + 10 + 5 + 10 = 145, truncated to int. TEC, PHY
                // and SPD use the same formula, and each read queries the manager and skin
                // managers again.
                return (int)(POWOrigin * LimitBreakStatBonus + POWPlusCnt + IncPOWByOutside + POWOrigin * AddRateAllAbility); }
        }
        public int TEC
        {
            get 
            {
                return (int)(TECOrigin * LimitBreakStatBonus + TECPlusCnt + IncTECByOutside + TECOrigin * AddRateAllAbility);
            }
        }
        public int PHY
        {
            get 
            {
                return (int)(PHYOrigin * LimitBreakStatBonus + PHYPlusCnt + IncPHYByOutside + PHYOrigin * AddRateAllAbility);
            }
        }
        public int SPD
        {
            get 
            {
                return (int)(SPDOrigin * LimitBreakStatBonus + SPDPlusCnt + IncSPDByOutside + SPDOrigin * AddRateAllAbility);
            }
        }

        public int POW_ExceptManager
        {
            get
            {
                // IncPOWByOutside already contains IncPOWByManager, so subtracting it yields POW
                // without the manager-skill increase; the manager value is fetched once for each
                // of the two terms.
                return (int)(POWOrigin * LimitBreakStatBonus + POWPlusCnt + IncPOWByOutside - IncPOWByManager + POWOrigin * AddRateAllAbility);
            }
        }
        public int TEC_ExceptManager
        {
            get
            {
                return (int)(TECOrigin * LimitBreakStatBonus + TECPlusCnt + IncTECByOutside - IncTECByManager + TECOrigin * AddRateAllAbility);
            }
        }
        public int PHY_ExceptManager
        {
            get
            {
                return (int)(PHYOrigin * LimitBreakStatBonus + PHYPlusCnt + IncPHYByOutside - IncPHYByManager + PHYOrigin * AddRateAllAbility);
            }
        }
        public int SPD_ExceptManager
        {
            get
            {
                return (int)(SPDOrigin * LimitBreakStatBonus + SPDPlusCnt + IncSPDByOutside - IncSPDByManager + SPDOrigin * AddRateAllAbility);
            }
        }

        public int IncPOWByManager
        {
            // Per-stat increase from manager skills, looked up by effect type on every read; it
            // feeds both the full stats and the *_ExceptManager variants.
            get { return ManagementManager.Instance.GetIncValueByManager(this, eSKEFFECT.SK_Eff_IncAllPow); }
        }
        public int IncTECByManager
        {
            get { return ManagementManager.Instance.GetIncValueByManager(this, eSKEFFECT.SK_Eff_IncAllTec); }
        }
        public int IncPHYByManager
        {
            get { return ManagementManager.Instance.GetIncValueByManager(this, eSKEFFECT.SK_Eff_IncAllPhy); }
        }
        public int IncSPDByManager
        {
            get { return ManagementManager.Instance.GetIncValueByManager(this, eSKEFFECT.SK_Eff_IncAllSpd); }
        }

        public int IncStatBySkin
        {
            // One skin increase, truncated to int, that is added equally to all four stats.
            get{ return (int)CharSkinManager.Instance.GetIncStatBySkin(this); }
        }

        public int IncPOWByOutside
        {
            get
            {
                // Flat outside total is manager plus skin plus AddAllAbility truncated; an
                // AddAllAbility of 2.7 contributes 2.
                return IncPOWByManager + IncStatBySkin + (int)AddAllAbility;
            }
        }
        public int IncTECByOutside
        {
            get
            {
                return IncTECByManager + IncStatBySkin + (int)AddAllAbility;
            }
        }
        public int IncPHYByOutside
        {
            get
            {
                return IncPHYByManager + IncStatBySkin + (int)AddAllAbility;
            }
        }
        public int IncSPDByOutside
	    {
		    get 
		    {
                return IncSPDByManager + IncStatBySkin + (int)AddAllAbility;
		    }
	    }
        /// <summary>
        /// These change POW/TEC/PHY/SPD at once, but the cached game-stat origins only pick them up
        /// when CalcGameStats runs again.
        /// </summary>
        public float AddAllAbility { get; set; }
        public float AddRateAllAbility { get; set; }

        public float DeployPriority
	    {
		    get
		    {
			    float capacity = UIUtil.GetCardCapacity(this);
			    // Equals capacity / cost × (1 + Ch_Value / 13). Example: capacity 26, cost 2,
			    // Ch_Value 13 gives 13 + 13 = 26.
			    return capacity / (float)CharInfo.Ch_Cost + (CharInfo.Ch_Value/13f) * capacity / (float)CharInfo.Ch_Cost;
		    }
	    }

	#endregion
	#region Game Stats

        /// <summary>
        /// Snapshots taken by CalcGameStats from the displayed four stats; later changes to plus
        /// counts, limit breaks, ability additions or manager and skin bonuses do not reach them
        /// until CalcGameStats runs again, which the Lv and UpgradedValueCnt setters do.
        /// </summary>
        public int AttackOrigin { get; private set; }
        public int DefenceOrigin { get; private set; }
        public int HitPointOrigin { get; private set; }
        public float MentalOrigin { get; private set; }
        public int OrganicOrigin { get; private set; }
        public int ActionSpeedOrigin { get; private set; }
        public float SwiftChanceOrigin { get; private set; }
        public float CounterChanceOrigin { get; private set; }
        public int PassOrigin { get; private set; }
        public int StealOrigin { get; private set; }

        // GetSafeInstance 에서 null 포인터 참조하는 게 하도 많아서 여기서 null 포인터 참조 방어를 해 버림.
        private Position m_PositionBonusInfo;

        /// <summary>
        /// May be null when no expert position matched; the getters below read it through
        /// PositionExt.GetSafeInstance rather than directly.
        /// </summary>
        public Position PositionBonusInfo
        {
            get { return m_PositionBonusInfo; }
        }

        /// <summary>
	    /// Position에 의한 Bonus값 계산 
	    /// </summary>
	    private float CalcPostionBonusValue( float originVal, bool isCritical = false )
        {
            // The multiplier is 1 + 2 × bonus when the bonus entry's position equals the
            // character's Ch_PositionM, and 1 + 1.5 × bonus otherwise. isCritical drops the
            // leading 1 so the result is an additive amount, as SwiftChance uses it. With bonus
            // 0.2: 1.3 normally, 1.4 on a match, 0.3 as critical.
            if( PositionExt.GetSafeInstance( m_PositionBonusInfo ).position == CharInfo.Ch_PositionM ) // 부수비
            {
                return (isCritical ? 0.0f : 1.0f) + ( 2.0f * originVal );
            }

            return (isCritical ? 0.0f : 1.0f) + (1.5f * originVal);
        }

	    /// <summary>
	    /// Lets AddChainEff skip an EffectDB entry already present, so the same effect is never
	    /// combined into the bonus twice.
	    /// </summary>
	    private HashSet<EffectDB> m_ChainEffList = new HashSet<EffectDB>();
        public HashSet<EffectDB> ChainEffList { get { return m_ChainEffList; } }

        /// <summary>
        /// Running sum of the applied chain effects; ResetChainEff clears it before each
        /// CalcChainEff.
        /// </summary>
        private EffectDB m_ChainEffBonusInfo = new EffectDB();
        public EffectDB ChainEffBonusInfo { get { return m_ChainEffBonusInfo; } }

        /// <summary>
        /// Origin × position multiplier × (1 + chain ATK), truncated: origin 200, multiplier 1.3,
        /// chain 0.1 gives 286. Defence, HitPoint, ActionSpeed, CounterChance and Steal have the
        /// same shape with their own fields, while Mental, Organic and Pass take no chain bonus.
        /// </summary>
        public int Attack
        {
            get
            {
                // 매니저가 갖는 스킬의 효과가 실제 공수패스는 공격력 항목에 바로 영향을 주진 않지만, 공수 자체 수치를 방해하기 때문에 UI 표시용 수치에만 반영.
                return (int)(AttackOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).ATK) * (1 + ChainEffBonusInfo.ATK));
            }
        }
        public int Defence
        {
            get 
            {
                return (int)(DefenceOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).DEF)  * (1 + ChainEffBonusInfo.DEF));
            }
        }
        public int HitPoint
        {
            get
            {
                return (int)(HitPointOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).HP) * (1 + ChainEffBonusInfo.HP));
            }
        }
        public float Mental
        {
            get
            {
                // 매니저가 갖는 스킬의 효과가 실제 공수패스는 공격력 항목에 바로 영향을 주진 않지만, 공수 자체 수치를 방해하기 때문에 UI 표시용 수치에만 반영.
                return MentalOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).MENTAL);
            }
        }
        public int Organic
        {
            get
            {
                return (int)(OrganicOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).ORG));
            }
        }
        public int ActionSpeed
        {
            get
            {
                return (int)(ActionSpeedOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).SPD) * (1 + ChainEffBonusInfo.SPD));
            }
        }
        public float SwiftChance
        {
            get
            {
                // Additive rather than multiplicative: origin 0.1 + critical-form position amount
                // 0.3 + chain 0.05 gives 0.45.
                return SwiftChanceOrigin + CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).SWIFT, true) + ChainEffBonusInfo.SWIFT;
            }
        }
        public float CounterChance
        {
            get
            {
                return CounterChanceOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).COUNTER) * (1 + ChainEffBonusInfo.COUNTER);
            }
        }
        public int Pass
        {
            get
            {
                return (int)(((float)PassOrigin) * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).PASS));
            }
        }
        public int Steal
        {
            get
            {
                return (int)(StealOrigin * CalcPostionBonusValue(PositionExt.GetSafeInstance(m_PositionBonusInfo).STEAL) * (1 + ChainEffBonusInfo.STEAL));
            }
        }

		#endregion
        
        /// <summary>
	    /// 레벨업에 필요한 경험치.
	    /// </summary>
	    public int ReqExp { get; private set; }

	    /// <summary>
	    /// 이전레벨로 돌아가는 경험치.
	    /// </summary>
        public int PrevReqExp { get; private set; }

        public byte Favorite { get; set; }
        //[0] 특훈레벨
        //[1] 특기레벨
        //[2] 매니저 패시브 강화 레벨
        //[3] 호감도수치
        //별을 붙일 수 있는 것 개수 = 카드레벨/5 + 각성횟수(0~10 : 10개)
        private byte[] m_SpecializeLvList = new byte[4] { 1, 0, 0, 0 };
        public int CurMaxSpecializePoint
        {
            // Integer division, so Lv 23 with LimitBreakCnt 2 gives 1 + 4 + 2 = 7 points.
            get { return 1 + Lv/5 + LimitBreakCnt; }
        }
        public int CurRemainSpecializePoint
        {
            get
            {
                int curSpecializedPoint = 0;
                foreach (byte lv in m_SpecializeLvList)
                {
                    curSpecializedPoint += lv;
                }
                
                // Cap minus the sum of all four slots, floored at 0 so over-allocated server data
                // reads 0; with cap 7 and slots {3,2,0,0} the result is 2.
                return Math.Max(CurMaxSpecializePoint - curSpecializedPoint, 0);
            }
        }
        public bool IsCanSpecializeMore
        {
            get { return CurRemainSpecializePoint > 0; }
        }
        public bool IsDidNotSpecialize
        {
            get
            {
                int curSpecializedPoint = 0;
                foreach (byte lv in m_SpecializeLvList)
                {
                    curSpecializedPoint += lv;
                }

                // Slot 0 never drops below 1, so a sum of 1 or less means nothing beyond that
                // floor has been assigned.
                return (curSpecializedPoint <= 1);
            }
        }

    	/// <summary>
    	/// A null entry marks an empty slot, keeping list indexes equal to slot numbers; Count
    	/// follows whatever handle or item array was last assigned.
    	/// </summary>
    	private List<SpiritStone> m_SpiritStoneList = new List<SpiritStone>();
    	public long[] SpiritStoneHandles
    	{
    		get
    		{
    			// Empty slots read back as handle 0, the same value the setter treats as empty, so
    			// reading and reassigning keeps slot positions.
    			long[] handles = new long[m_SpiritStoneList.Count];
    			for (int i = 0; i < handles.Length; i++)
    			{
    				if (m_SpiritStoneList[i] != null)
    				{
    					handles[i] = m_SpiritStoneList[i].Handle;
    				}
    			}
    			return handles;
    		}
    		set
    		{
                // Null detaches every current stone from this card and leaves no slots.
                if (value == null)
                {
                    foreach (SpiritStone stone in m_SpiritStoneList)
                    {
                        if (stone != null)
                        {
                            stone.CardInfo = null;
                        }
                    }
                    m_SpiritStoneList.Clear();
                    return;
                }

                // First pass detaches stones whose handle is missing from the new array, so they
                // stop pointing here once the list is rebuilt.
                foreach (SpiritStone stone in m_SpiritStoneList)
                {
                    if (stone == null)
                    {
                        continue;
                    }
                    // remove unnecessary
                    bool shouldRemove = true;
                    foreach (long handle in value)
                    {
                        if (stone.Handle == handle)
                        {
                            shouldRemove = false;
                            break;
                        }
                    }
                    if (shouldRemove)
                    {
                        stone.CardInfo = null;
                    }
                }
                
    			m_SpiritStoneList.Clear();
    			foreach (long handle in value)
    			{
    				SpiritStone stone = null;
					// Handle 0 keeps an empty (null) slot at this position.
					if (handle != 0) 
					{
						// Stones come from the inventory; an unknown handle gets a new
						// SpiritStone(handle, 0) so the slot still carries the handle.
						stone = SpiritStoneInventory.Instance.GetSpiritStone (handle);
						if (stone == null) 
						{
							stone = new SpiritStone (handle, 0);
						}
						if (IsDummyCard == false) 
						{
							// A stone sitting on a card with a different Handle is removed from
							// that card by nulling its slot there, keeping that card's slot
							// layout, before pointing it here; a card with the same Handle, such
							// as a non-dummy copy, is left untouched.
							if (stone.CardInfo != null && stone.CardInfo.Handle != Handle)
							{
								int prevIdx = stone.CardInfo.m_SpiritStoneList.IndexOf(stone);
								if (prevIdx >= 0)
								{
									stone.CardInfo.m_SpiritStoneList[prevIdx] = null;
								}
							}
							stone.CardInfo = this;
						}
					}
    				m_SpiritStoneList.Add(stone);
    			}
    		}
    	}
    	public int MaxSpiritStoneSlotCnt
    	{
    		// Fixed at 5 and independent of the list's actual length.
    		get { return 5; }
    	}
    	public SpiritStone GetSpiritStone(int slotIdx)
    	{
        	// Indexes past the end of the list read as an empty slot instead of throwing.
        	return m_SpiritStoneList.Count > slotIdx ? m_SpiritStoneList[slotIdx] : null;
		}
    	public bool HasSpiritStone
    	{
    		get {
    			foreach (SpiritStone stone in m_SpiritStoneList)
				{
					if (stone != null)
					{
						return true;
					}
				}
    			return false;
    		}
    	}

		/// <summary>
		/// Row data for the card list UI; each constructor creates it with the level sort category.
		/// </summary>
		public CardListUIContentData CardListRenderData { get; private set; }

		/// <summary>
		/// Leaves CharInfo null and Lv 0, so CalcStats does nothing until ID and Lv are set.
		/// </summary>
		public InvenCard()
		{
			CardListRenderData = new CardListUIContentData(0, false, null, CardListUI.eSortCategory.LV, false);
		}

		public InvenCard(long handle, int id, ushort lv = 1, int exp = 0, 
                          ushort limitBreakCnt = 0, ushort powPlusCnt = 0, ushort tecPlusCnt = 0,
						  ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, byte favorite = 0, byte[] specializeLvList = null,
						  long[] stoneHandleList = null, byte upgValueCnt = 0,
                          byte lvBreakCnt = 0, ushort cloverCnt = 0, int suitID = 0, long createDate = 0, bool isDummy = false)
        {
            // Handle and IsDummyCard must be set before SetData, whose last step, the
            // SpiritStoneHandles setter, compares stone owners with Handle and checks IsDummyCard.
            Handle = handle;
            IsDummyCard = isDummy;

			SetData(id, lv, exp, limitBreakCnt, powPlusCnt, tecPlusCnt,
					phyPlusCnt, spdPlusCnt, favorite, specializeLvList,
                    stoneHandleList, upgValueCnt, lvBreakCnt, cloverCnt, suitID, createDate);
			CardListRenderData = new CardListUIContentData(0, false, null, CardListUI.eSortCategory.LV, false);
		}

        /// <summary>
        /// isDummy defaults to true, so the copy does not claim the source's stones; the
        /// specialization values are copied element by element by SetData, not shared.
        /// </summary>
        public InvenCard(InvenCard card, bool isDummy = true)
            : this(card.Handle, card.ID, card.Lv, card.Exp, card.LimitBreakCnt, card.POWPlusCnt, card.TECPlusCnt,
                    card.PHYPlusCnt, card.SPDPlusCnt, card.Favorite, card.m_SpecializeLvList,
                    card.SpiritStoneHandles, card.UpgradedValueCnt, card.LvBreakCnt, card.CloverCnt, card.SuitID, card.CreateDate, isDummy)
        {
            // For non-user cards the owner, rival love and cached skin indexes are copied, and the
            // slots are replaced by the source's own SpiritStone objects, so both cards hold the
            // same stones; user cards keep CardOwner at its default value and read skins live.
            if (card.CardOwner != eINVENCARD_OWN.USER)
            {
                CardOwner = card.CardOwner;
                RivalCardLove = card.RivalCardLove;
                EquipBasicSkinIdx = card.EquipBasicSkinIdx;
                EquipSpecialSkinIdx = card.EquipSpecialSkinIdx;

                m_SpiritStoneList.Clear();
                m_SpiritStoneList.AddRange(card.m_SpiritStoneList);
            }
        }

		/// <summary>
		/// Maps record fields onto SetData: iSkillLv - 1 becomes LimitBreakCnt (skill level 3 gives
		/// 2 breaks and a 1.2 stat bonus), iPassiveLv the specialization slots, iItemHandle the
		/// stone handles, iSpecialEnchantLv UpgradedValueCnt and iOverdriveLv LvBreakCnt.
		/// </summary>
		public InvenCard(ref BasicCard cardData, eINVENCARD_OWN _CardOwner = eINVENCARD_OWN.USER)
			: this(cardData.iHandle,
				  (int)cardData.iId,
				  (ushort)cardData.iLv,
				  (int)cardData.iExp,
				  (ushort)(cardData.iSkillLv-1),                    //스킬레벨 1레벨 시작(0레벨 스킬 없음)
				  (ushort)cardData.iPOWplusCnt,
				  (ushort)cardData.iTECplusCnt,
				  (ushort)cardData.iPHYplusCnt,
				  (ushort)cardData.iSPDplusCnt,
				  (byte)cardData.iFavorite,
				  cardData.iPassiveLv,
				  cardData.iItemHandle,
				  (byte)cardData.iSpecialEnchantLv,                     //해당 컬럼 임의 변경(특훈 컬럼 추가 요청)
                  (byte)cardData.iOverdriveLv,                          //해당 컬럼 임의 변경(과속 컬럼 추가 요청)
                  (ushort)cardData.iClover,
                  cardData.iSuit_ID,
				  cardData.iCreate_Date,
                  false)
		{
            CardOwner = _CardOwner;
        }

		/// <summary>
		/// Same field mapping as the BasicCard constructor, followed by the extended fields.
		/// </summary>
		public InvenCard(ref BasicCardEx cardData, eINVENCARD_OWN _CardOwner = eINVENCARD_OWN.USER)
			: this(cardData.basic_card.iHandle,
				  (int)cardData.basic_card.iId,
				  (ushort)cardData.basic_card.iLv,
				  (int)cardData.basic_card.iExp,
				  (ushort)(cardData.basic_card.iSkillLv-1),                    //스킬레벨 1레벨 시작(0레벨 스킬 없음)
				  (ushort)cardData.basic_card.iPOWplusCnt,
				  (ushort)cardData.basic_card.iTECplusCnt,
				  (ushort)cardData.basic_card.iPHYplusCnt,
				  (ushort)cardData.basic_card.iSPDplusCnt,
				  (byte)cardData.basic_card.iFavorite,
				  cardData.basic_card.iPassiveLv,
				  cardData.basic_card.iItemHandle,
				  (byte)cardData.basic_card.iSpecialEnchantLv,             //해당 컬럼 임의 변경(특훈 컬럼 추가 요청)
                  (byte)cardData.basic_card.iOverdriveLv,                  //해당 컬럼 임의 변경(과속 컬럼 추가 요청)
                  (ushort)cardData.basic_card.iClover,
                  cardData.basic_card.iSuit_ID,
				  cardData.basic_card.iCreate_Date,
                  false)
		{
			CardOwner = _CardOwner;
            RivalCardLove = cardData.iLove;
            EquipBasicSkinIdx = cardData.basic_skin_equip;
            EquipSpecialSkinIdx = cardData.special_skin_equip;
			// Replaces the handle-built slots with stones built from the item records; these are
			// not linked back to this card.
			SetExStones(cardData.iItemInfo);
		}

		/// <summary>
		/// PvP records give no exp, favorite, creation date or stone handles, so exp starts at 0
		/// and the slots come from the item array.
		/// </summary>
		public InvenCard(ref Card_Pvp cardData, eINVENCARD_OWN _CardOwner = eINVENCARD_OWN.USER)
			: this(cardData.inven_sid,
				  cardData.player_id,
				  cardData.player_lv,
				  0,
				  (ushort)(cardData.skill_lv-1),                           //스킬레벨 1레벨 시작(0레벨 스킬 없음)
				  cardData.plus[0],
				  cardData.plus[1],
				  cardData.plus[2],
				  cardData.plus[3],
				  0,
				  cardData.passive_skill,
				  null,
				  cardData.st_lv,                                          //해당 컬럼 임의 변경(특훈 컬럼 추가 요청)
                  0,                                                       //해당 컬럼 임의 변경(과속 컬럼 추가 요청)
				  (ushort)cardData.clover,
                  cardData.suit_id,
				  0,
                  false)
		{
			CardOwner = _CardOwner;
            RivalCardLove = cardData.love;

			UsingChapter = eCHAPTER.CLUB;
            EquipBasicSkinIdx = cardData.basic_skin_equip;
            EquipSpecialSkinIdx = cardData.special_skin_equip;
			SetExStones(cardData.item);
		}

		public void SetExStones(BasicItemInfo[] iItemInfo)
		{
			// Clears first, so a null array leaves no slots; otherwise each record becomes one
			// slot, with id 0 kept as an empty slot to preserve positions and the new stones left
			// without a CardInfo link.
			m_SpiritStoneList.Clear();
			if (iItemInfo == null)
			{
				return;
			}
			
			for(int i=0; i<iItemInfo.Length; i++)
			{
				if (iItemInfo[i].iItemID == 0)
				{
					m_SpiritStoneList.Add(null);
				}
				else
				{
					m_SpiritStoneList.Add(new SpiritStone(iItemInfo[i]));
				}
			}
		}

		/// <summary>
		/// Same rebuild as the BasicItemInfo overload, keyed on the record's id field.
		/// </summary>
		public void SetExStones(Item_Simple_Info[] iItemInfo)
		{
			m_SpiritStoneList.Clear();
			if (iItemInfo == null)
			{
				return;
			}
			
			for(int i=0; i<iItemInfo.Length; i++)
			{
				if (iItemInfo[i].id == 0)
				{
					m_SpiritStoneList.Add(null);
				}
				else
				{
					m_SpiritStoneList.Add(new SpiritStone(iItemInfo[i]));
				}
			}
		}

		/// <summary>
		/// Order matters: ID first so CharInfo exists; limit breaks and plus counts before Lv,
		/// because the CalcGameStats run that Lv triggers reads POW/TEC/PHY/SPD; UpgradedValueCnt
		/// before Lv so level stats use the new count; Lv before Exp so the Exp loop uses this
		/// level's ReqExp; stones last.
		/// </summary>
		public void SetData(int id, ushort lv = 1, int exp = 0,
							ushort limitBreakCnt = 0, ushort powPlusCnt = 0, ushort tecPlusCnt = 0,
							ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, byte favorite = 0, byte[] specializeLvList = null,
							long[] stoneHandleList = null, byte upgValueCnt = 0,
                            byte lvBreakCnt = 0, ushort cloverCnt = 0, int suitID = 0, long createDate = 0)
		{
			CreateDate = createDate;
			ID = id;
			LimitBreakCnt = limitBreakCnt;
			POWPlusCnt = powPlusCnt;
			TECPlusCnt = tecPlusCnt;
			PHYPlusCnt = phyPlusCnt;
			SPDPlusCnt = spdPlusCnt;
            CloverCnt = cloverCnt;
            SuitID = suitID;
            LvBreakCnt = lvBreakCnt;
			// This setter already runs CalcStats with the previous Lv, which is skipped while Lv
			// is still 0 on a new card.
			UpgradedValueCnt = upgValueCnt;
            Lv = lv;        // Lv 은 세팅 순서 중요.
            Exp = exp;      //
            Favorite = favorite;
            // A null list keeps the current slot levels; each given entry goes through
            // SetSpecializeLv so the slot-0 floor applies.
            if (specializeLvList != null)
            {
                for (int i = 0; i < specializeLvList.Length; i++)
                {
	            	SetSpecializeLv(i, specializeLvList[i]);
                }
            }
			// A null stone list detaches every stone and empties the slots.
			SpiritStoneHandles = stoneHandleList;
        }

        /// <summary>
        /// Refreshes from a record with the constructor's mapping; Handle, CardOwner and
        /// IsDummyCard stay as they are.
        /// </summary>
        public void SetData(ref BasicCard cardData)
		{
            SetData(cardData.iId,
				  (ushort)cardData.iLv,
				  (int)cardData.iExp,
				  (ushort)(cardData.iSkillLv-1),                    //스킬레벨 1레벨 시작(0레벨 스킬 없음)
				  (ushort)cardData.iPOWplusCnt,
				  (ushort)cardData.iTECplusCnt,
				  (ushort)cardData.iPHYplusCnt,
				  (ushort)cardData.iSPDplusCnt,
				  (byte)cardData.iFavorite,
				  cardData.iPassiveLv,
				  cardData.iItemHandle,
				  (byte)cardData.iSpecialEnchantLv,
                  (byte)cardData.iOverdriveLv,
                  (ushort)cardData.iClover,
                  cardData.iSuit_ID,
				  cardData.iCreate_Date);
		}

		/// <summary>
		/// idx must lie within the four-entry array (0 to 3).
		/// </summary>
		public byte GetSpecializeLv( int idx ) { return m_SpecializeLvList[idx]; }
		public int SpecializeLvListCount() { return m_SpecializeLvList.Length; }
        /// <summary>
        /// Slot 0 ends at 1, not 0, because SetSpecializeLv raises it.
        /// </summary>
        public void ResetSpecializeLv()
        {
            for (int i = 0; i < m_SpecializeLvList.Length; i++)
            {
                SetSpecializeLv(i, 0);
            }
        }
        public void SetSpecializeLv( int idx, byte lv )
        {
			// Slot 0 is kept at 1 or more; MainSkLv and IsDidNotSpecialize rely on that floor.
			if (idx == 0 && lv < 1)
			{
				lv = 1;
			}

			m_SpecializeLvList[idx] = lv;
		}

		private void CalcStats()
		{
			// Level 0 or no character leaves all previously computed values as they were.
			if (Lv == 0 || CharInfo == null)
			{
				return;
			}

			// Base stats come first because CalcGameStats reads the displayed stats built from
			// them; ReqExp is for the current Lv and PrevReqExp for Lv - 1.
			POWOrigin = NumValCalculator.CalcPOW(Lv, CharInfo, UpgradedValueCnt);
			TECOrigin = NumValCalculator.CalcTEC(Lv, CharInfo, UpgradedValueCnt);
			PHYOrigin = NumValCalculator.CalcPHY(Lv, CharInfo, UpgradedValueCnt);
			SPDOrigin = NumValCalculator.CalcSPD(Lv, CharInfo, UpgradedValueCnt);

            CalcGameStats();

			ReqExp = NumValCalculator.CalcReqExp(Lv, CharInfo, UpgradedValueCnt);
			PrevReqExp = NumValCalculator.CalcReqExp(Lv-1, CharInfo, UpgradedValueCnt);
		}

		public void RecalcLv()
		{
			// Lowers the level until exp reaches the current level's starting threshold, never
			// below 1; Lv 5 with Exp 250 steps down until PrevReqExp is 250 or less. It is needed
			// after exp drops, since the Exp setter only raises the level.
			while (Lv > 1 && PrevReqExp > Exp)
			{
				Lv--;
			}
		}

        public void InitAibility()
        {
            // Both are cleared; CalcGameStats must run again for the cached game-stat origins to
            // follow.
            AddAllAbility = 0.0f;
            AddRateAllAbility = 0.0f;
        }
        public void SetAddAllAibility(float _AddAllAbility)
        {
            AddAllAbility = _AddAllAbility;
        }
        public void SetAddRateAllAbility(float _AddRateAllAbility)
        {
            AddRateAllAbility = _AddRateAllAbility;
        }

		/// <summary>
		/// Static scratch buffer shared by every InvenCard; it holds the four inputs only for the
		/// length of one CalcGameStats call.
		/// </summary>
		private static CardBasicStat m_DummyStat = new CardBasicStat();
		public void CalcGameStats()
		{
            // Feeds the full displayed stats, with limit break, plus counts and outside bonuses,
            // not the bare origins.
            m_DummyStat.SetData(POW, TEC, PHY, SPD);

            AttackOrigin = NumValCalculator.CalcAttack(m_DummyStat);
            DefenceOrigin = NumValCalculator.CalcDefence(m_DummyStat);
            // HitPoint and CounterChance also scale with Lv, unlike the other game stats.
            HitPointOrigin = NumValCalculator.CalcHitPoint(m_DummyStat, Lv);
            MentalOrigin = NumValCalculator.CalcMental(m_DummyStat);
            OrganicOrigin = NumValCalculator.CalcOrganic(m_DummyStat);
            ActionSpeedOrigin = NumValCalculator.CalcActionSpeed(m_DummyStat);
            SwiftChanceOrigin = NumValCalculator.CalcSwiftChance(m_DummyStat);
            CounterChanceOrigin = NumValCalculator.CalcCounterChance(m_DummyStat, Lv);
            PassOrigin = NumValCalculator.CalcPass(m_DummyStat);
            StealOrigin = NumValCalculator.CalcSteal(m_DummyStat);
        }

        #region Limit Break
            public bool IsMaxLv
            {
                // True when CharInfo is null, because CurMaxLv is then 0, which also ends the Exp
                // loop at once.
                get { return Lv >= CurMaxLv; }
            }

            /// <summary>
            /// Plain property that triggers no recalculation, though POW/TEC/PHY/SPD,
            /// specialization points and the manager passive level read it.
            /// </summary>
            public ushort LimitBreakCnt { get; set; }

        #endregion

        #region Upgraded Value
        
        public byte UpgradedValueCnt
        {
            get
            {
                return m_UpgradedValueCnt;
            }
            set
            {
                // Every assignment reruns CalcStats, since the stat and exp formulas take this
                // count.
                m_UpgradedValueCnt = value;

                CalcStats();
            }
        }
        private byte m_UpgradedValueCnt;

        /// <summary>
        /// Only stored and copied; no formula in this class reads it.
        /// </summary>
        public byte LvBreakCnt { get; set; }

        public bool IsUpgradable
        {
            get
            {
                // Upgrades are refused for manager positions, recall rewards, characters whose
                // default cap is 1 or lower, or once TotalValue reaches 6; Ch_Value 4 with 2
                // upgrades gives 6 and returns false.
                if( CharInfo.Ch_Position.IsManager() 
                    || CharInfo.IsRecallReward
                    || DefaultMaxLv <= 1            // 1 레벨 이하면 성장조각 장착 시 +5 되는 걸로 인한 문제가 있으니(승격 시 +4는 7셀 이상부터)
                    || TotalValue >= 6 )
                {
                    return false;
                }

                return true;
            }
        }
        public int TotalValue
        {
            // Upgrades plus the character's base value; CurMaxLv uses it, so upgrades raise the
            // level cap, while DefaultMaxLv uses the base value alone.
            get { return UpgradedValueCnt + CharInfo.Ch_Value; }
        }

        #endregion

        #region Limit Break Bonus

        public float LimitBreakStatBonus
        {
            // Adds 0.1 per break: 3 breaks give 1.3.
            get { return 1.0f+(LimitBreakCnt*0.1f); }
        }

        #endregion

        public void ResetPositionBonusInfo()
        {
            // With no entry the game-stat getters fall back to what GetSafeInstance returns for
            // null.
            SetPositionBonusInfo(null);
        }

        public void SetPositionBonusInfo(Position info)
        {
            m_PositionBonusInfo = info;
        }

        /// <summary>
        /// Walks CharInfo.Positions in order, stopping at the first NONE; the first expert position
        /// whose positionH equals pos and positionW equals idx becomes the bonus, and no match
        /// clears it to null.
        /// </summary>
        public void CheckPositionBonus(eChPosition pos, int idx)
        {
            foreach (eChExpertPosition expertPos in CharInfo.Positions)
            {
                if (expertPos == eChExpertPosition.NONE)
                {
                    break;
                }
		        Position chkPositionInfo = DBManager.Instance.GetPosition (expertPos);
		        if (chkPositionInfo.positionH == pos && chkPositionInfo.positionW == idx) 
		        {
			        m_PositionBonusInfo = chkPositionInfo;
			        return;
		        }
            }
            m_PositionBonusInfo = null;
            return;
        }
        public void ResetChainEff()
        {
            m_ChainEffBonusInfo.ClearBonus();
	        m_ChainEffList.Clear ();
        }
        private void AddChainEff(eCnEffect eff)
        {
	        // Unknown effects are ignored, and the bonus is combined only when the HashSet accepts
	        // the entry as new.
	        EffectDB matchingEffectInfo = DBManager.Instance.GetEffectDB (eff);
	        if (matchingEffectInfo != null && m_ChainEffList.Add (matchingEffectInfo)) 
            {
                m_ChainEffBonusInfo.CombineBonus(matchingEffectInfo);
	        }
        }
        /// <summary>
        /// 인자로 들어온 팀에서 이 선수의 체인 효과를 갖는 선수들의 리스트 그리고 이 선수가 체인 효과를 줄 수 있는 효과들 등을 모두 구함.
        /// </summary>
        public void CalcChainEff(TeamFormation userTeam, InvenCard friendCard, ArrayList enemyCardList, bool isThisCardOnUserTeam, bool bIncludePVP = true )
        {
	        // Reset runs first so any early return below leaves the card with no chain bonus.
	        ResetChainEff ();
			
			// The card passed as friendCard, compared by reference, receives no chain effects.
			if (ReferenceEquals(this, friendCard))
			{
				return;
			}
	        
	        // When the caller says the card is not on the user team, the team is still checked and
	        // the card is skipped only if absent.
	        if (!isThisCardOnUserTeam && !userTeam.HasCard(this))
	        {
				return;
	        }

			CharacterCh memberCharacterCh = DBManager.Instance.GetCharacterCh (CharInfo.Ch_Chain_Id);
	        if( memberCharacterCh == null )
		        return;

			// Ownership flags are indexed with the same i as the mission list, and only owned
			// missions with an effect count.
			bool[] checkOwnChain = CharChainManager.Instance.GetData (CharInfo.Ch_Number);
			for (int i = 0, count = memberCharacterCh.arCnMissionInfo.Length; i < count; ++i) 
			{
				CnMissionInfo missionInfo = memberCharacterCh.GetMissionInfo (i);
				if (checkOwnChain[i] && missionInfo != null && missionInfo.Effect != eCnEffect.NONE)
				{
					EffectDB effectDBInfo = DBManager.Instance.GetEffectDB(missionInfo.Effect);
					bool isSameFriend = false;
					// The OWN condition is met when any related chain ID, up to the first 0, is on
					// the user team (HasSameChainIDCard with bIncludePVP) or equals the friend
					// card's chain ID.
					if ((effectDBInfo.Effect_Condition & (int)eCHAIN_CONDITION_CHECK_TYPE.OWN) == (int)eCHAIN_CONDITION_CHECK_TYPE.OWN)
					{
						foreach (int relatedMemberChId in missionInfo.Characters)
						{
							if (relatedMemberChId == 0)
							{
								break;
							}
							if (userTeam.HasSameChainIDCard(relatedMemberChId, bIncludePVP) || 
                                (friendCard != null && friendCard.CharInfo.Ch_Chain_Id == relatedMemberChId))
							{
								isSameFriend = true;
								break;
							}
						}
					}
					// The RIVAL check runs only when OWN did not match, enemies were given and the
					// effect has the RIVAL bit, so an effect with both bits can be met by either
					// side.
					if (isSameFriend == false && enemyCardList != null && (effectDBInfo.Effect_Condition & (int)eCHAIN_CONDITION_CHECK_TYPE.RIVAL) == (int)eCHAIN_CONDITION_CHECK_TYPE.RIVAL)
					{
						foreach (int relatedMemberChId in missionInfo.Characters)
						{
							if (relatedMemberChId == 0)
							{
								break;
							}

							// The ArrayList is untyped; foreach casts each element to Card, so it
							// must hold only Card objects or nulls.
							foreach (Card enemyCard in enemyCardList)
							{
								if (enemyCard == null)
									continue;

								if (relatedMemberChId == enemyCard.data.CharInfo.Ch_Chain_Id)
								{
									isSameFriend = true;
									break;
								}
							}
							if (isSameFriend == true)
							{
								break;
							}
						}
					}

					if (isSameFriend == true)
					{
						// Each satisfied mission adds its effect through AddChainEff, which skips
						// repeats.
						AddChainEff(missionInfo.Effect);
					}
				}
			}
        }

	    public Skill ActiveSkill 
		{ 
			// Looked up in DBManager on every read rather than cached.
			get { return DBManager.Instance.GetSkill(CharInfo.Skill_Main_ID); } 
		}

	    public Skill AceSkill 
		{ 
			get { return DBManager.Instance.GetSkill(CharInfo.Skill_Ace_ID); } 
		}

        public ushort MaxLimitBreakCnt
        {
            get { return (ushort)NumValCalculator.MaxLimitBreakCnt; }
        }
        public ushort CurMaxLv
        {
            get 
            {
                // 0 without a character; otherwise the cap comes from TotalValue, the recall flag
                // and the sort type.
                if (CharInfo == null)
                {
                    return 0;
                }

                return NumValCalculator.CalcMaxLv(TotalValue, CharInfo.IsRecallReward, CharInfo.Ch_Sorttype_Enum); 
            }
        }
        public bool IsLastSSSlotOpen
        {
            get { return CurMaxLv >= LAST_SLOT_OPEN_LEVEL; }
        }
        public ushort DefaultMaxLv
        {
            get 
            {
                if (CharInfo == null)
                {
                    return 0;
                }
                // Uses the base Ch_Value, so upgrades do not change this cap.
                return NumValCalculator.CalcMaxLv(CharInfo.Ch_Value, CharInfo.IsRecallReward, CharInfo.Ch_Sorttype_Enum); 
            }
        }
        public bool IsDefaultMaxLv
        {
            get { return Lv >= DefaultMaxLv; }
        }

        public float ExpRate
        {
            get
            {
                if (IsMaxLv)
                {
                    return 1.0f;
                }

                // Fraction of the way from PrevReqExp to ReqExp: 100, 300 and Exp 150 give 0.25;
                // at max level it reads 1.
                return ((float)(Exp-PrevReqExp))/((float)(ReqExp-PrevReqExp));
            }
        }

        /// <summary>
        /// ID is set before Lv so CalcStats has a character. It takes the element-free ID for the
        /// position, then resets level, exp, limit breaks, the POW and TEC plus counts and
        /// favorite.
        /// </summary>
        public void SetExtra( eChPosition ePos )
        {
            int cardID = GetIDByPosition( ePos );

            ID = cardID;
            Lv = 1;
            Exp = 1;
            LimitBreakCnt = 0;
            POWPlusCnt = 0;
            TECPlusCnt = 0;
            Favorite = 0;
        }
        public static bool IsExtraCardID( int nCardID, eChPosition ePos, eChElement eElement )
        {
            // The element-free IDs from the one-argument overload equal only the fire result,
            // whose offset is 0.
            int nCheckCardID = GetIDByPosition(ePos, eElement);
            if( nCardID == nCheckCardID )
                return true;

            return false;
        }
        /// <summary>
        /// Any other position returns 0.
        /// </summary>
        public static int GetIDByPosition( eChPosition ePos )
        {
            switch( ePos )
            {
                case eChPosition.FW :
                    return 10501;

                case eChPosition.MF :
                    return 10502;

                case eChPosition.DF :
                    return 10503;

                case eChPosition.GK :
                    return 10504;

                default :
                    return 0;
            }
        }
        /// <summary>
        /// Base ID by position plus 1000 per element step (fire 0, electric 1, wind 2, light 3,
        /// darkness 4): MF with wind gives 10502 + 2000 = 12502. An unknown position starts from 0
        /// and returns only the offset; an unknown element adds nothing.
        /// </summary>
        public static int GetIDByPosition( eChPosition ePos, eChElement eElement )
        {
            int nReturnID = 0;
            int nAddOffset = 1000;
            switch( ePos )
            {
                case eChPosition.FW :
                    nReturnID = 10501;
                    break;

                case eChPosition.MF :
                    nReturnID = 10502;
                    break;

                case eChPosition.DF :
                    nReturnID = 10503;
                    break;

                case eChPosition.GK :
                    nReturnID = 10504;
                    break;

                default :
                    break;
            }

            switch( eElement )
            {                
                case eChElement.fire :
                    nReturnID += (nAddOffset * 0);
                    break;

                case eChElement.electric :
                    nReturnID += (nAddOffset * 1);
                    break;

                case eChElement.wind :
                    nReturnID += (nAddOffset * 2);
                    break;

                case eChElement.light :
                    nReturnID += (nAddOffset * 3);
                    break;

                case eChElement.darkness :
                    nReturnID += (nAddOffset * 4);
                    break;
            }

            return nReturnID;
        }

		public Skill GetSpecializedSkill(int idx)
		{
			// idx indexes CharInfo.Skill_IDs directly and must be within that array.
			return DBManager.Instance.GetSkill(CharInfo.Skill_IDs[idx]);
		}

        public Skill GetHaveSkill(int SkillId)
        {
            // Null for IDs unknown to DBManager; the main skill returns ActiveSkill, then
            // Skill_IDs is searched, and the ace skill ID is not among the checks.
            if (DBManager.Instance.GetSkill(SkillId) == null)
                return null;

            if (CharInfo.Skill_Main_ID == SkillId)
                return ActiveSkill;

            for (int i = 0; i < CharInfo.Skill_IDs.Length; i++ )
            {
                if (CharInfo.Skill_IDs[i] == SkillId)
                    return DBManager.Instance.GetSkill(CharInfo.Skill_IDs[i]);
            }

            return null;

        }


	}
