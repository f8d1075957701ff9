/*
 * Holds one card's live battle state: base stats read from the InvenCard in data, combined with
 * the skill effects in ListSKEffect. Most derived stats (ATK, STEAL, DEF, ActionSpeed, MaxHP, the
 * many rates) are recomputed on every read by filtering ListSKEffect through GetTotalSKEffectValue
 * and its lowest and highest variants, so adding or removing an effect changes them at once. Init
 * or CopySample must run before any stat is read, because the lists start null and the getters
 * read data without checks. ATB fills through IncATB up to c_nMaxATB and gates IsValidAction.
 * Death and respawn run through SetDead, a DeadTick countdown in ProcRebirth, and InitDeadTick.
 * Incoming damage is scaled in GetDamageBySkill using this card's and the attacker's effects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Card
{
    /// <summary>
    /// Ceiling for ATB. The ATB setter clamps to it, IsMaxATB compares against it, and InitATB
    /// scales MinRateATB by it, so 0.5 becomes 1500.
    /// </summary>
    public const int c_nMaxATB = 3000;
    /// <summary>
    /// Source of every base stat. The constructor leaves it null, and nearly every derived getter
    /// reads it without a null check, so it must be assigned (through CopySample or by the caller
    /// before Init) before stats, HP or Organic are touched.
    /// </summary>
    public InvenCard data = null;
    public CardPosition position = CardPosition.grid;
    public bool isAce = false;            // ace 카드 인지
    public bool IsGK { get; set; }               // 골키퍼 카드 인지
    public eHELPCARD eHelpCard = eHELPCARD.NOTHING;// help 카드 인지
    public bool IsSkillCreate { get; set; } // 체인지 스킬 생성 되었는지 체크
    public bool IsSkillShow { get; set; }   // 호출된 스킬이 보여지고 있는지 체크

    public eBATTLEPLAY_POSITION eFormationPos;   // 실제 경기 배치 위치
    public eDETAILPOS DetailPos { get; set; }   // 전술 배치 위치
    public eSKILL_EFF_POS eSkillEffPos;    // 실제 포지션

    /// <summary>
    /// Ticks per round, set in Init only when data.ActiveSkill exists: 15 in the tutorial or with
    /// no BattlePlayManager, otherwise IncRoundTick. CoolTime divides MaxSkillATB by it.
    /// </summary>
    private int RoundTick;
    /// <summary>
    /// -1 means no death countdown is running. SetDead arms it to two rounds of ticks only when it
    /// is negative, ProcRebirth counts it down, and InitDeadTick puts it back to -1.
    /// </summary>
    public int DeadTick
    {
        get { return m_nDeadTick; }
        set { m_nDeadTick = value; }
    }
    /// <summary>
    /// Fraction of MaxHP stored in GKRedFlashHP by InitBeforBattleStart. With MaxHP 1000 the
    /// threshold is 300.
    /// </summary>
    private const float c_fHPRedFlashRate = 0.3f;
    private const float c_fMaxIncRatePenetration = 1f;

    // 처음 경기시작시 부터 끝까지 사용되는 효과 리스트
    public List<SKCardEffect> ListSKEffect = null;
    // 호출된 스킬 리스트
    public List<CardSkillEffect> ShowCardSkillEffectList = null;
    // 직업스킬
    public List<int> ListJobSkillList = null;

    /// <summary>
    /// Entries lose one LiveATB per AllCardsEndEffectCountSkillClear call and are dropped once it
    /// reaches zero.
    /// </summary>
    public List<ActiveCountExeSkill> ListActCountExeSkill = null;   // 일정 턴동안 모든 카드에 적용되는 스킬

    public bool Critical = false;                   // 치명타 공격범(경기 중 그 턴에만 사용)
    public List<bool> AttackedCriticalList = new List<bool>();  // 치명타 스킬 리스트
    public bool AttackedCritical = false;           // 치명타 수비(경기 중 그 턴에만 사용)
    public bool StealCounterAtFWLine = false;       // 삑사리 반격(경기 중 그 턴에만 사용)
    public bool NeedInitOneMoreAction = false;      // 1회행동 초기화 필요여부
    public bool HaveOneMoreAction = false;          // 1회행동 가지고 있는지 여부
    public bool ActiveSkillOneMoreAction = false;   // 액티브스킬에 의한 1회행동 여부(한번더 ATB가 차는 효과)

    public CARDSTATUS m_Status = CARDSTATUS.NONE;

    /// <summary>
    /// Chooses a side from IsUserPlayerCard, which compares the owner type given to Init with
    /// Player. Before Init, or for any other type, the rival is returned. Yields null when
    /// BattleInfo has no instance. It does not read m_OwnUser.
    /// </summary>
    public User player
    {
        get
        {
            if (BattleInfo.Instance != null)
            {
                if (IsUserPlayerCard())
                {
                    return BattleInfo.Instance.UserPlayer;
                }
                else
                {
                    return BattleInfo.Instance.RivalPlayer;
                }
            }
            return null;
        }
    }
    private int m_nPoint;
    public bool LinePush { get; set; }           // 이 카드 한장만 발동 가능한 기능 수행되었는지 체크
    public bool ReserveActiveGuard { get; set; } // 액티브 스킬에 의한 가드예약 여부

    public int Priority = 0;     // 1: 공격카드, 2: 공격카드 with ace, 3: 수비카드, 4: 수비카드 with ace
    public int Damage { get; set; }             // Counter 카드가 이 카드에게 입히는 데미지
    public Card AttackToMeCardInfo { get; set; }
    public Card TargetCardInfo { get; set; }

    // 참고(배경정의 Status 참조)
    // 라운드가 끝나는 시점에 INIT해준다 m_nPoint ==> m_nRealPoint;
    // 점수가 그라운드에서 변경되면 Point의 값도 변경되어야 한다
    public int Point
    {
        get
        {
            return m_nPoint;
        }

        // Writing Point also writes RealPoint, so RealPoint passes through its clamp while
        // m_nPoint keeps the raw value. With MaxMatchPoint 5, setting Point to 7 leaves Point 7
        // and RealPoint 5.
        set
        {
            m_nPoint = value;
            RealPoint = m_nPoint;
        }
    }

    private int m_nRealPoint;
    public int RealPoint
    {
        get { return m_nRealPoint; }

        // Only an upper clamp against MaxMatchPoint, whose default is 0. Until MaxMatchPoint is
        // set, any positive value is stored as 0.
        set
        {
            m_nRealPoint = value;
            if (m_nRealPoint > MaxMatchPoint)
            {
                m_nRealPoint = MaxMatchPoint;
            }
        }
    }

    // 포지션별로 다르게 계산되어야 한다
    public int MaxMatchPoint { get; set; }

    // 현재 HP
    private float m_fHP;
    public float HP
    {
        get
        {
            return m_fHP;
        }

        // Clamps to the range 0 to MaxHP, then rounds to three decimals: 12.34567 becomes 12.346,
        // and 1500 with MaxHP 1200 becomes 1200. MaxHP reads data and ListSKEffect, so both must
        // exist before any write.
        set
        {
            m_fHP = value;
            if (m_fHP < 0)
            {
                m_fHP = 0;
            }
            else if (m_fHP > MaxHP)
            {
                m_fHP = MaxHP;
            }

            m_fHP = (float)Math.Round(m_fHP, 3);
        }
    }

    // 스킬에 의해서 변경된 HP 비율 (현재 HP 비율이 아님)
    public float RateHPBySkill
    {
        get
        {
            float nRate = 0;

            return nRate;
        }
    }

    // 최대 HP
    private int m_nMaxHP;
    public int MaxHP
    {
        get
        {
            // Base HitPoint plus the flat skill bonus plus base times the skill rate, truncated
            // and floored at 1. With HitPoint 1000, flat +200 and rate -0.1 the result is 1000 +
            // 200 - 100 = 1100. The floor of 1 keeps HP/MaxHP divisions in HPRate and the EveryHP
            // bonuses from dividing by zero.
            return (int)Mathf.Max(1, data.HitPoint + (int)MaxHPBySkill + data.HitPoint * RateMaxHPBySkill);
        }
    }

    public float MaxHPBySkill
    {
        get
        {
            // Inc and Dec entries are both added, so the sign of each EffectValue decides the
            // direction. The same pattern is used by every other Inc/Dec pair in this class.
            float nMaxHP = 0;
            nMaxHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncMaxHP );
            nMaxHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecMaxHP );

            return nMaxHP;
        }
    }

    public float RateMaxHPBySkill
    {
        get
        {
            float nRateMaxHP = 0;
            nRateMaxHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateMaxHP );
            nRateMaxHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateMaxHP );

            return nRateMaxHP;
        }
    }

    public float RateReceiveHP
    {
        get
        {
            float nRateReceiveHP = 0;
            nRateReceiveHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateReceiveHP );
            nRateReceiveHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateReceiveHP );

            return nRateReceiveHP;
        }
    }

    public float RateReceiveHPExceptWeatherInfluence
    {
        get
        {
            float nRateReceiveHP = 0;
            // Same sum as RateReceiveHP, but the overload skips effects whose skill table entry
            // has Sk_Type weather.
            nRateReceiveHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateReceiveHP, eSkType.weather );
            nRateReceiveHP += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateReceiveHP, eSkType.weather );

            return nRateReceiveHP;
        }
    }

    public float RateNeedSpirits
    {
        get
        {
            float nRateNeedSpirits = 0;
            // Only the Inc effect is summed here; there is no Dec term.
            nRateNeedSpirits += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateNeedSpirits );
            return nRateNeedSpirits;
        }
    }

    // 최대 오가닉
    private int m_nMaxOrganic;
    public int MaxOrganic
    {
        get
        {
            // The upper bound used by the Organic setter; it comes straight from data with no
            // skill adjustment.
            return data.Organic;
        }
    }

    // 현재 오가닉
    private int m_nOrganic;
    public int Organic
    {
        get
        {
            // A stored value of zero or below is returned as-is, so the skill rate can never turn
            // an empty stock into a positive one.
            if( m_nOrganic <= 0 )
                return m_nOrganic;

            int nOriginalOrganic = m_nOrganic;
            // The rate scales the stored value and truncates: stored 50 with rate 0.2 reads as 60.
            // With a positive rate the read value can exceed MaxOrganic, since only the stored
            // value is clamped.
            nOriginalOrganic += (int)( m_nOrganic * RateOrganicBySkill );
            return nOriginalOrganic;
        }

        set
        {
            // Clamps only from above against MaxOrganic; negative values are kept.
            m_nOrganic = value;
            if (m_nOrganic > MaxOrganic)
            {
                m_nOrganic = MaxOrganic;
            }
        }
    }

    public float RateOrganicBySkill
    {
        get
        {
            float nRateOrganic = 0;
            // Organic is scaled by the BallOwn rate effects, not by an Organic-named effect.
            nRateOrganic += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateBallOwn );
            nRateOrganic += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateBallOwn );
            return nRateOrganic;
        }
    }

    // 치명타 공격력
    private float m_fCriticalAtk;
    public float CriticalAtk
    {
        get { return m_fCriticalAtk; }
        set { m_fCriticalAtk = value; }
    }
    // 공격력
    private int m_nATK;
    private int m_nPlusATK;
    public int ATK
    {
        get
        {
            // Base Attack plus flat skill bonus plus truncated base times rate, plus the
            // accumulated pass bonus and PlusATK, floored at 0. With Attack 100, AtkBySkill 20 and
            // RateAtkBySkill 0.15, the result is 100 + 20 + 15 = 135 before pass bonuses.
            return Mathf.Max( 0, data.Attack + (int)AtkBySkill + (int)( data.Attack * RateAtkBySkill ) + IncATKByPass + PlusATK );
        }
    }

    public int PlusATK
    {
        get
        {
            // Scales with how many targets were set in TargetCount: Attack 100, Over2IncRateATK
            // 0.05 and 3 targets gives 15.
            return (int)( data.Attack * (Over2IncRateATK * TargetCount) );
        }
    }

    // 스틸
    private int m_nSTEAL;
    private int m_nPlusSTEAL;
    public int STEAL
    {
        get
        {
            // Same shape as ATK but on data.Steal. It also adds IncATKByPass, so the pass bonus
            // raises attack and steal alike.
            return Mathf.Max( 0, data.Steal + (int)StealBySkill + (int)( data.Steal * RateStealBySkill ) + IncATKByPass + PlusSTEAL );
        }
    }

    public int PlusSTEAL
    {
        get
        {
            // Uses the same Over2IncRateATK rate as PlusATK; there is no separate steal rate for
            // this term.
            return (int)( data.Steal * (Over2IncRateATK * TargetCount) );
        }
    }

    /// <summary>
    /// Mirrors AtkBySkill. The combined AtkSteal effects and the three EverySpd/Def/MaxHP scalers
    /// are added here and in AtkBySkill, so one such effect raises both stats.
    /// </summary>
    public float StealBySkill
    {
        get
        {
            float nSteal = 0;
            nSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncSteal );
            nSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecSteal );

            nSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtkSteal );
            nSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecAtkSteal );

            nSteal += IncAtkStealEverySpd;

            nSteal += IncAtkStealEveryDef;

            nSteal += IncAtkStealEveryMaxHP;

            return nSteal;
        }
    }

    public float RateStealBySkill
    {
        get
        {
            float nRateSteal = 0;
            nRateSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateSteal );
            nRateSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateSteal );

            nRateSteal += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateAtkSteal );
            // Takes the lowest value instead of the sum, so only the strongest reduction applies:
            // entries of -0.1 and -0.3 yield -0.3, not -0.4.
            nRateSteal += GetLowestSKEffectValue( eSKEFFECT.SK_Eff_DecRateAtkSteal );

            nRateSteal += IncRateAtkStealEveryHPDec;
            nRateSteal += IncRateAtkStealEveryHP;

            return nRateSteal;
        }
    }

    public float AtkBySkill
    {
        get
        {
            float nAtk = 0;
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtk );
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecAtk );

            // AtkBySkill, StealBySkill 통합
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtkSteal );
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecAtkSteal );

            // These scaler terms are flat values, added to the flat bonus, not to the rate.
            nAtk += IncAtkStealEverySpd;

            nAtk += IncAtkStealEveryDef;

            nAtk += IncAtkStealEveryMaxHP;

            return nAtk;
        }
    }

    public float IncAtkStealEverySpd
    {
        get
        {
            float nAtk = 0;
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtkStealEverySpd );
            // Only a positive total is scaled; zero or negative totals pass through unchanged.
            // ActionSpeed / 3 is integer division, so a value of 2 with ActionSpeed 10 gives 2 * 3
            // = 6.
            if( nAtk > 0 ) { nAtk *= ( ActionSpeed / 3 ); }
            return nAtk;
        }
    }

    public float IncAtkStealEveryDef
    {
        get
        {
            float nAtk = 0;
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtkStealEveryDef );
            // DEF / 20 is integer division, so DEF 45 multiplies by 2. DEF does not read
            // AtkBySkill, so there is no circular read.
            if( nAtk > 0 ) { nAtk *= ( DEF / 20 ); }
            return nAtk;
        }
    }

    public float IncAtkStealEveryMaxHP
    {
        get
        {
            float nAtk = 0;
            nAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncAtkStealEveryMaxHP );
            // MaxHP / 20 is integer division: MaxHP 1000 multiplies the effect by 50.
            if( nAtk > 0 ) { nAtk *= ( MaxHP / 20 ); }
            return nAtk;
        }
    }

    public float RateAtkBySkill
    {
        get
        {
            float nRateAtk = 0;
            nRateAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateAtk );
            nRateAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateAtk );

            // RateAtkBySkill, RateStealBySkill 통합
            nRateAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateAtkSteal );
            // Same lowest-value rule as in RateStealBySkill: only the strongest DecRateAtkSteal
            // applies.
            nRateAtk += GetLowestSKEffectValue( eSKEFFECT.SK_Eff_DecRateAtkSteal );

            nRateAtk += IncRateAtkStealEveryHPDec;
            nRateAtk += IncRateAtkStealEveryHP;

            return nRateAtk;
        }
    }

    public float IncRateAtkStealEveryHPDec
    {
        get
        {
            float nRateAtk = 0;
            nRateAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateAtkStealEveryHPDec );
            // Scales by HP lost in 5% steps. HP 600 of 1000 is 60%, so (100 - 60) / 5 = 8 and the
            // effect is multiplied by 8. At full HP the factor is 0.
            if( nRateAtk > 0 ) { nRateAtk *= ( (100 - (int)( HP / MaxHP * 100.0f )) / 5 ); }
            return nRateAtk;
        }
    }

    public float IncRateAtkStealEveryHP
    {
        get
        {
            float nRateAtk = 0;
            nRateAtk += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateAtkStealEveryHP );
            // The opposite of the HPDec variant: scales by HP remaining. HP 600 of 1000 gives 60 /
            // 5 = 12.
            if( nRateAtk > 0 ) { nRateAtk *= ( ((int)( HP / MaxHP * 100.0f )) / 5 ); }
            return nRateAtk;
        }
    }

    public bool MustInitIncATKByPass { get; set; }
    public int IncATKByPass
    {
        get;
        set;
    }     // 0.5 UP, 0.35 UP 으로 얻은 파워 수치의 누적값을 넣어둔 변수 [매패스 +@됨 //.. 방어단계에서 초기화]
    public bool IncATKBySkillPass { get; set; }
    public bool IgnoreNormalPassEffect { get; set; }    // 일반적인 패스에 따른 영향을 받지 않는다.

    // 방어력
    private int m_nDEF;
    public int DEF
    {
        get
        {
            // Same formula as ATK without the pass or multi-target terms, floored at 0.
            return Mathf.Max( 0, data.Defence + (int)DefBySkill + (int)( data.Defence * RateDefBySkill ) );
        }
    }

    public float DefBySkill
    {
        get
        {
            float nDefence = 0;
            nDefence += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncDef );
            nDefence += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecDef );

            return nDefence;
        }
    }

    public float RateDefBySkill
    {
        get
        {
            float nRateDef = 0;
            nRateDef += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateDef );
            nRateDef += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateDef );

            return nRateDef;
        }
    }

    // 멘탈
    private float m_nMental;
    public float Mental
    {
        get
        {
            // Only a rate applies, with no flat term and no floor at 0.
            return data.Mental + data.Mental * RateMentalBySkill;
        }
    }

    public float RateMentalBySkill
    {
        get
        {
            float nRateMental = 0;
            nRateMental += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateMental );
            nRateMental += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateMental );

            return nRateMental;
        }
    }

    // 행동력
    private int m_nActionSpeed;
    public int ActionSpeed
    {
        get
        {
            // Base plus flat plus truncated rate, floored at 0. When a BattlePlayManager exists
            // the result is clamped between base times MinActionSpeedRate and base times
            // MaxActionSpeedRate: base 10, skills bringing it to 25 and MaxActionSpeedRate 2 give
            // 20.
            int nSpeed = Mathf.Max( 0, data.ActionSpeed + (int)ActionSpeedBySkill + (int)( data.ActionSpeed * RateActionSpeedBySkill ) );
            
            if(BattlePlayManager.Instance != null)
            {
                int nMaxSpd = (int)(data.ActionSpeed * BattlePlayManager.Instance.MaxActionSpeedRate);
                int nMinSpd = (int)(data.ActionSpeed * BattlePlayManager.Instance.MinActionSpeedRate);
                nSpeed = Mathf.Clamp(nSpeed, nMinSpd, nMaxSpd);
            }
            
            // ActionSpeedZero overrides the clamp, so a card holding that effect gains no ATB from
            // IncATB.
            bool ActionSpeedZero = GetSKEffect(eSKEFFECT.SK_Eff_ActionSpeedZero);
            if (ActionSpeedZero)
            {
                nSpeed = 0;
            }

            return nSpeed;
        }
    }

    public float ActionSpeedBySkill
    {
        get
        {
            float nActionSpeed = 0;
            nActionSpeed += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncSpd );
            nActionSpeed += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecSpd );

            return nActionSpeed;
        }
    }

    public float RateActionSpeedBySkill
    {
        get
        {
            float nRateActionSpeed = 0;
            nRateActionSpeed += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateActionSpeed );
            nRateActionSpeed += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateActionSpeed );

            return nRateActionSpeed;
        }
    }


    // 치명타 확률
    private float m_fCriticalChance;
	public float CriticalChance
	{
		// Unlike CounterChance, the skill part is added directly rather than multiplied by the
		// base chance.
		get	{ return Mathf.Max( 0, data.SwiftChance + CriticalChanceBySkill ); }
	}

    // 치명타 확률 (SkillEffect로 적용되는 비율로 변경)
    public float CriticalChanceBySkill
    {
        get
        {
            float nCriticalChance = 0;
            nCriticalChance += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCriticalChance );
            nCriticalChance += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateCriticalChance );

            nCriticalChance += IncRateCriticalEverySpd;

            nCriticalChance += Over2IncRateCriticalChance;

            return nCriticalChance;
        }
    }

    public float IncRateCriticalEverySpd
    {
        get
        {
            float nIncRateCritical = 0;
            nIncRateCritical += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCriticalEverySpd );
            // Only a positive total is scaled; ActionSpeed / 3 is integer division, so speed 8
            // multiplies by 2.
            if( nIncRateCritical > 0 ) { nIncRateCritical *= (ActionSpeed / 3); }
            return nIncRateCritical;
        }
    }

    public float Over2IncRateCriticalChance
    {
        get
        {
            float nCriticalChance = 0;
            nCriticalChance += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_Over2IncRateCriticalChance );
            // Grows with the number of targets the caller stored in TargetCount; with zero targets
            // the term is 0.
            nCriticalChance *= TargetCount;

            return nCriticalChance;
        }
    }

    // 반격확률
    private float m_fCounterChance;
    public float CounterChance
    {
        // The skill rate multiplies the base chance: base 0.2 with rate 0.5 gives 0.3. Floored at
        // 0.
        get { return Mathf.Max( 0, data.CounterChance + ( data.CounterChance * RateCounterChanceBySkill ) ); }
    }

    public float RateCounterChanceBySkill
    {
        get
        {
            float nRateCounterChance = 0;
            nRateCounterChance += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCounterChance );
            nRateCounterChance += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateCounterChance );

            nRateCounterChance += Over2IncRateCounterChance;

            return nRateCounterChance;
        }
    }

    public float Over2IncRateCounterChance
    {
        get
        {
            float nCounterChance = 0;
            nCounterChance += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_Over2IncRateCounterChance);
            nCounterChance *= TargetCount;

            return nCounterChance;
        }
    }


    // 반격 공격력
    private float m_fCounterAttack;

    // ATB (현재값) - (0 <= ATB <= 3000) max 값인 3000이 되면 스킬 투입 가능
    private int m_nATB;
    public int ATB
    {
        get
        {
            return m_nATB;
        }

        set
        {
            // Keeps ATB within 0 to c_nMaxATB, so AddATB, IncATBByPass and DecATBByBlock cannot
            // leave that range: 2900 plus 250 stores 3000.
            m_nATB = value;
            if( m_nATB >= Card.c_nMaxATB )
            {
                m_nATB = Card.c_nMaxATB;
            }
            else if( m_nATB < 0 )
            {
                m_nATB = 0;
            }
        }
    }


    public int ATBBySkill
    {
        get
        {
            int nATB = 0;

            return nATB;
        }
    }
    
    // Skill ATB (현재값)
    private int m_nSkillATB;
    public int SkillATB
    {
        get
        {
            return m_nSkillATB;
        }

        set
        {
            // Only an upper clamp. If MaxSkillATB later drops because a rate effect changes, the
            // stored value is not re-clamped until the next write.
            m_nSkillATB = value;
            if( m_nSkillATB >= MaxSkillATB ) 
            {
                m_nSkillATB = MaxSkillATB;
            }
        }
    }

    private int m_nMaxSkillATBOrigin;
    public int MaxSkillATBOrigin
    {
        get
        {
            return m_nMaxSkillATBOrigin;
        }
        set
        {
            m_nMaxSkillATBOrigin = value;
        }
    }

    // MaxSkill ATB
    public int MaxSkillATB
    {
        get
        {
            // Origin plus truncated origin times rate, floored at 0. An origin of 75 with rate
            // -0.2 gives 60.
            return Mathf.Max( 0, MaxSkillATBOrigin + (int)( MaxSkillATBOrigin * RateMaxSkillATBBySkill ) );
        }
    }

    public float RateMaxSkillATBBySkill
    {
        get
        {
            float nRateMaxSkillATB = 0;
            nRateMaxSkillATB += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateMaxSkillATB );
            nRateMaxSkillATB += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateMaxSkillATB );

            return nRateMaxSkillATB;
        }
    }

    // CoolTime 턴
    public int CoolTime
    {
        get
        {
            // Covers the tutorial case where Init sets MaxSkillATBOrigin to 0.
            if (MaxSkillATB <= 0)
                return 0;

            // Integer division by ticks per round: MaxSkillATB 60 with RoundTick 15 gives a cool
            // time of 4.
            int nCoolTime = MaxSkillATB / RoundTick;
            return nCoolTime;
        }
    }


    private int m_nTEC;
    public int TEC
    {
        get
        {
            return data.TEC;
        }
    }

    // 받는 피해 감소 및 증가 비율 (비율 인컴)
    public float IncRateDamageToYou
    {
        get
        {
            float IncRateDamageToYou = 0;
            IncRateDamageToYou += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateDamageToYou );

            return IncRateDamageToYou;
        }
    }


    // 입은 피해만큼 Hp회복
    public float RecoverHPByDamage
    {
        get
        {
            float nValue = 0;
            nValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_RecoveryHPByDamage );

            return nValue;
        }
    }

    public float RecoverHPByDamageOnlySkill
    {
        get
        {
            float nValue = 0;
            // Same filter as GetTotalSKEffectValue. It then drops item and job effects, using the
            // SkillType stored on the effect rather than a skill table lookup.
            IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                              where prop.eSkillEffect == eSKEFFECT.SK_Eff_RecoveryHPByDamage && prop.IsValidConditionList() && prop.IsLive()
                                              select prop;

            foreach( SKCardEffect effect in query )
            {
                if( effect.SkillType == eSkType.item || effect.SkillType == eSkType.job )
                    continue;

                nValue += effect.EffectValue;
            }

            return nValue;
        }
    }

    // 치명타 데미지 비율 (비율 인컴)
    public float RateCriticalDamage
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCriticalDamage );
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateCriticalDamage );

            nRateValue += Over2IncRateCriticalDamage;

            return nRateValue;
        }
    }

    public float Over2IncRateCriticalDamage
    {
        get
        {
            float value = 0;
            value += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_Over2IncRateCriticalDamage );
            value *= TargetCount;

            return value;
        }
    }

    // 입은 치명타의 데미지를 감소한다 (난이도 설정, 비율 디컴)
    public float DecRateInflictedCriticalDamage
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateInflictedCriticalDamage );

            return nRateValue;
        }
    }

    // 입게되는 관통능력 감소 (난이도 설정, 비율 디컴)
    public float DecRateInflictedPenetration
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateInflictedPenetration );

            return nRateValue;
        }
    }

    // 입게되는 공격력/스틸 비율 감소 (난이도 설정, 비율 디컴)
    public float DecRateInflictedRateAtkSteal
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateInflictedRateAtkSteal );

            return nRateValue;
        }
    }

    // 관통 (비율 인컴) 1.0f로 한계 있음
    public float RatePenetration
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRatePenetration );
            nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRatePenetration );

            // Capped at 1.0 from above; there is no lower bound, so Dec effects can make it
            // negative.
            if( nRateValue >= 1.0f ) nRateValue = 1.0f;

            return nRateValue;
        }
    }

	public float RateCounterResist
	{
		get
		{
			float nRateValue = 0;
			nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCounterResist );
			nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateCounterResist );

            // The cap comes from DBManager and is read on every access.
            float fMaxRateCounterResist = SingletonBehaviour<DBManager>.Instance.GetMaxCounterResist();
			if( nRateValue > fMaxRateCounterResist ) nRateValue = fMaxRateCounterResist;

			return nRateValue;
		}
	}

	// 크리티컬 스킬에 의해 크리티컬 당하지 않을 확률(크리티컬 저항력)
	public float RateCriticalResist
	{
		get
		{
			float nRateValue = 0;
			nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRateCriticalResist );
			nRateValue += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRateCriticalResist );

			return nRateValue;
		}
	}

    public float AddIncRateDamageToGK
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_AddIncRateDamageToGK);

            return nRateValue;
        }
    }

    /// <summary>
    /// 1회 행동 하는가(ATB를 상한선까지 끌어올린다)
    /// </summary>
    public bool OneMoreAction
    {
        get
        {
            return GetSKEffect( eSKEFFECT.SK_Eff_OneMoreAction );
        }
    }

    /// <summary>
    /// Removes every OneMoreAction entry, regardless of condition or lifetime. The re-init flag is
    /// raised only when the card was holding an extra action.
    /// </summary>
    public void RemoveOneMoreAction()
    {
        RemoveSKEffect( eSKEFFECT.SK_Eff_OneMoreAction );
        if (HaveOneMoreAction)
            NeedInitOneMoreAction = true;
    }
    
    // 기절 턴
    private int m_nBlackOutTick;
    public int BlackOutTick
    {
        get
        {
            return m_nBlackOutTick;
        }

        set
        {
            // Floored at 0. IsValidAction, IsValidTarget, IsValidTargetStatus and IncATB all treat
            // any value above 0 as stunned.
            m_nBlackOutTick = value;
            if( m_nBlackOutTick <= 0 )
            {
                m_nBlackOutTick = 0;
            }
        }
    }

    public float Over2IncRateATK
    {
        get
        {
            float nValue = 0;

            nValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_Over2IncRateATK);

            return nValue;
        }
    }

    public float Over2IncRateATB
    {
        get
        {
            float nValue = 0;

            nValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_Over2IncRateATB);

            return nValue;
        }
    }

    public float PerPersonDecRateDamage
    {
        get
        {
            float nRateValue = 0;
            nRateValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_PerPersonDecRateDamage);
            // Multiplied by TargetCount. GetRateDamage applies it only when the product is
            // negative, so -0.05 with 2 targets lowers damage by 10%.
            nRateValue *= TargetCount;

            return nRateValue;
        }
    }

    public float IncATKByRateATKByPass
    {
        get
        {
            float fValue = 0f;
            fValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncATKByRatePASS);

            return fValue;
        }
    }

    public float IncATKByRateTECByPass
    {
        get
        {
            float fValue = 0f;
            fValue += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncATKByRateTEC);

            return fValue;
        }
    }

    private int m_nInflictDamage;
    public int InflictDamage
    {
        get { return m_nInflictDamage; }
        set { m_nInflictDamage = value; }
    }

    private int m_nPass;
    public int PASS
    {
        get
        {
            // Same base-plus-flat-plus-rate shape as DEF, floored at 0.
            return Mathf.Max( 0, data.Pass + (int)PassBySkill + (int)(data.Pass * RatePassBySkill ) );
        }
    }

    public float PassBySkill
    {
        get
        {
            float nPass = 0;
            nPass += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncPass );
            nPass += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecPass );

            return nPass;
        }
    }

    public float RatePassBySkill
    {
        get
        {
            float nRatePass = 0;
            nRatePass += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_IncRatePass );
            nRatePass += GetTotalSKEffectValue( eSKEFFECT.SK_Eff_DecRatePass );

            return nRatePass;
        }
    }

    public float RateByPassEffect
    {
        get
        {
            float nRateByPass = 0;
            nRateByPass += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateByPassEffect);
            nRateByPass += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateByPassEffect);

            return nRateByPass;
        }
    }

    public float MinRateATB
    {
        get
        {
            float nRateMin = 0;
            // Uses the highest entry, so overlapping MinATB effects do not stack. InitATB
            // multiplies it by c_nMaxATB to set the starting ATB.
            nRateMin += GetHighestSKEffectValue( eSKEFFECT.SK_Eff_MinATB );

            return nRateMin;
        }
    }

    public float RateStrengthenType
    {
        get
        {
            float nRateType = 0;
            nRateType += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateStrengthenType);
            nRateType += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateStrengthenType);
            return nRateType;
        }
    }

    public float RateSupportType
    {
        get
        {
            float nRateType = 0;
            nRateType += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateSupportType);
            nRateType += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateSupportType);
            return nRateType;
        }
    }

    public float RateDebuffType
    {
        get
        {
            float value = 0;

            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateDebuffType);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDebuffType);

            return value;            
        }
    }

    /// <summary>
    /// 모든 능력치
    /// </summary>
    public float RateAllAbility 
    {
        get
        {
            float value = 0;

            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateALLAbility);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateALLAbility);

            return value;
        }
    }

    public float AllAbilityBySkill
    {
        get
        {
            float value = 0;

            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncALLAbility);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecALLAbility);

            return value;
        }
    }

    // 라운드가 진행되는 마다 Tick값을 하나씩 증가시킴 (10 Tick 이 되면 패시브 스킬발생 체크)
    public int TargetCount { get; set; }
    /// <summary>
    /// Counts IncATB calls since the last InitATB. TargetCount above is not touched here; it is set
    /// from outside and multiplies every Over2 term.
    /// </summary>
    public int TickATB { get; set; }

    /// <summary>
    /// Reset to 0 in Init.
    /// </summary>
    public int BlockedCount { get; set; }

    public bool IsEffectShow
    {
        get
        {
            // Ignores condition and lifetime, unlike the summing helpers: any entry flagged for
            // display counts.
            IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                              where prop.IsEffectShow == true
                                              select prop;

            foreach (SKCardEffect effect in query)
                return true;

            return false;
        }
    }

    public ACTIONSTATUS ActionStatus { get; set; }     // 행동형태( NONE, BALL_ACTION, BALL_DEFENCE, OFFTHEBALL)

    /// <summary>
    /// MaxHP is floored at 1, so this never divides by zero; it is 0 for a card with no HP left.
    /// </summary>
    public float HPRate { get { return HP/MaxHP; } }
    /// <summary>
    /// GK만 해당 되는 릴벨.. GK 체력이 20% 이하일 경우 GK얼굴이 빨시 깜빡 거림 Client 시나리오 7 의5번항목
    /// </summary>
    public float GKRedFlashHP { get; set; }

    /// <summary>
    /// Starts at -1 so that the first SetDead fires the Died triggers and arms the countdown.
    /// </summary>
    private int m_nDeadTick = -1;

    public int DecHPSkillCount { get; set; }   // 질뢰 스킬에 의해서 감소한 HP Count

	/// <summary>
	/// Leaves data and every list null, so no stat getter may be read until Init or CopySample
	/// runs. Setting Point here only touches MaxMatchPoint, which is still 0.
	/// </summary>
	public Card()
	{
		data = null;
		position = CardPosition.grid;
		isAce = false;
		IsGK = false;
		ActionStatus = ACTIONSTATUS.NONE;
		Point = 0;
		RealPoint = 0;
		Priority = 0;
        DecHPSkillCount = 0;
    }

	~Card()
	{
		if (null != ListSKEffect)
		{
			ListSKEffect.Clear();
			ListSKEffect = null;
		}

		if (null != ListJobSkillList)
		{
			ListJobSkillList.Clear();
			ListJobSkillList = null;
		}

		if (null != ListActCountExeSkill)
		{
			ListActCountExeSkill.Clear();
			ListActCountExeSkill = null;
		}

		if (null != ShowCardSkillEffectList)
		{
			ShowCardSkillEffectList.Clear();
			ShowCardSkillEffectList = null;
		}

        m_UpdateStatus = null;
		m_ActionRebirth = null;
    }

	public void CopySample(Card CopyCardInfo)
	{
		// The InvenCard reference is shared with the source card, and its game stats are
		// recalculated in place.
		data = CopyCardInfo.data;
		data.CalcGameStats();

		// 1회성이 아닐 수 있어서 깊은 복사를해 둠
		ListSKEffect = new List<SKCardEffect>();
		// New lists are built, so adding or removing entries on this card leaves the source's
		// lists unchanged. The SKCardEffect entries themselves are the same objects as the
		// source's.
		for (int nIndex = 0; nIndex < CopyCardInfo.ListSKEffect.Count; nIndex++)
        {
            ListSKEffect.Add(CopyCardInfo.ListSKEffect[nIndex]);
        }

		// 1회성이 아닐 수 있어서 깊은 복사를해 둠
		ListJobSkillList = new List<int>();
		for (int nIndex = 0; nIndex < CopyCardInfo.ListJobSkillList.Count; nIndex++)
        {
            ListJobSkillList.Add(CopyCardInfo.ListJobSkillList[nIndex]);
        }

		// 지속타입 효과
		ListActCountExeSkill = new List<ActiveCountExeSkill>();
		for (int nIndex = 0; nIndex < CopyCardInfo.ListActCountExeSkill.Count; nIndex++)
        {
            ListActCountExeSkill.Add(CopyCardInfo.ListActCountExeSkill[nIndex]);
        }

		// 1회성이 아닐 수 있어서 깊은 복사를해 둠
		ShowCardSkillEffectList = new List<CardSkillEffect>();
		for (int nIndex = 0; nIndex < CopyCardInfo.ShowCardSkillEffectList.Count; nIndex++)
		{
            // 현재 손에 있는 스킬 모두 출력
			ShowCardSkillEffectList.Add(CopyCardInfo.ShowCardSkillEffectList[nIndex]);
		}
        
		// 초기값 적용
		HP = CopyCardInfo.HP;
		Organic = CopyCardInfo.Organic;
		CriticalAtk = CopyCardInfo.CriticalAtk;
		IncATKByPass = CopyCardInfo.IncATKByPass;

		// Clears the attacker and target references left from any earlier use of this card.
		InitBattleCardInfo();
	}

	public void ClearSample()
	{
		// ShowCardSkillEffectList is left as it is. After this, data is null, so stats cannot be
		// read again until CopySample runs.
		ListSKEffect.Clear();
		ListSKEffect = null;

		ListJobSkillList.Clear();
		ListJobSkillList = null;

		ListActCountExeSkill.Clear();
		ListActCountExeSkill = null;

		data = null;

		DecHPSkillCount = 0;

		InitIncATKByPass();
		InitBattleCardInfo();
	}

	#region 상대팀 정보 초기화
	// 초기화 함수 (스킬정보 추가됨)
	public void Init( System.Type OwnerType, User player = null)
	{
		// Resets the card for a new match. Fresh lists are created before HP is set, because MaxHP
		// reads ListSKEffect. ATB is initialized last, because it reads MinRateATB and
		// OneMoreAction from those lists. data must already be assigned.
		Point = 0;
		RealPoint = 0;
		m_Status = CARDSTATUS.NONE;

		// Drives IsUserPlayerCard and therefore which User the player property and the logging
		// calls pick.
		m_TypeOwner = OwnerType;

		Priority = 0;

		// Stored separately from the player property, which never reads it.
		m_OwnUser = player;

		// 1회성이 아닐 수 있어서 깊은 복사를해 둠
		ListSKEffect = new List<SKCardEffect>();
		ShowCardSkillEffectList = new List<CardSkillEffect>();
		ListJobSkillList = new List<int>();

		// Needs the list created just above and data.CharInfo already set.
		InsertJobSkill( ref ListJobSkillList );

		// 지속타입 효과
		ListActCountExeSkill = new List<ActiveCountExeSkill>();
		ListActCountExeSkill.Clear();

		// 초기값 적용
		HP = MaxHP;

		Organic = MaxOrganic;
		CriticalAtk = 0;
		DecHPSkillCount = 0;

		// When the card has no active skill, MaxSkillATBOrigin and RoundTick keep whatever they
		// held before.
		if (null != data.ActiveSkill)
		{
			// 튜토리얼 중에는 MaxSkillATBOrigin = 0; 으로 처리
			if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			{
				MaxSkillATBOrigin = 0;
				RoundTick = 15;
			}
			else if (null != BattlePlayManager.Instance)
			{
				// The cool time in turns becomes ticks: Sk_Cool 4 with IncRoundTick 15 gives 60.
				MaxSkillATBOrigin = (data.ActiveSkill.Sk_Cool * BattlePlayManager.Instance.IncRoundTick);
				RoundTick = BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				MaxSkillATBOrigin = (data.ActiveSkill.Sk_Cool * 15);
				RoundTick = 15;
			}
		}

		Point = 0;                  // 매치 점수는 0점으로 초기화
		BlockedCount = 0;

		// InitATB starts ATB from MinRateATB, or fills it when OneMoreAction is present;
		// InitSkillATB empties the skill gauge.
		InitATB();
		InitSkillATB();
	}
	#endregion

    public void CalcGameStats()
    {
        // Pushes the all-ability skill bonuses into data before it recalculates, so data's stats
        // include them.
        if (data != null)
        {
            data.SetAddAllAibility(AllAbilityBySkill);
            data.SetAddRateAllAbility(RateAllAbility);

            data.CalcGameStats();
        }
    }
    
    /// <summary>
    /// 경기시작 하기전에 HP, 치명타량을 초기화
    /// </summary>
    public void InitBeforBattleStart()
    {
        HP = MaxHP;                 // HP 초기화
        // Recomputed here because MaxHP can change with skills between matches.
        GKRedFlashHP = MaxHP * c_fHPRedFlashRate;
        CriticalAtk = 0;             // 치명타 공격력 0으로 초기화
        Point = 0;
    }

    public void InitPriority()
    {
        Priority = 0;
    }

    /// <summary>
    /// Only when a countdown has run (DeadTick 0 or more) does it fire the Revival passive and
    /// trigger skills. It always sets DeadTick to -1, which re-arms the Died triggers in SetDead.
    /// </summary>
    public void InitDeadTick()
    {
        // 카드 죽음 체크를 끝냈을 때 체크하고 싶은 스킬 조건으로 체크... 여기서 데드틱을 조건으로 만들어봅시다
        if (DeadTick >= 0)
        {
            if (BattleSkillManager.Instance.IsHavePassiveSkill(this, eSKCONDITION.SK_Con_Revival))
            {
                BattleSkillManager.Instance.CreateTimingPassiveSkill(this, eSKCONDITION.SK_Con_Revival);
            }

            BattleSkillManager.Instance.CreateTriggerActionSkill(this, eSKCONDITION.SK_Con_Revival);
            CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);
        }

        DeadTick = -1;
    }

    /// <summary>
    /// 현재 리스트에 있는 SKEffect 중에서 eEffect에 해당되는 Effect 수치를 모두 더해서 반환한다.
    /// </summary>
    /// <param name="eEffect">가산되는 효과</param>
    /// <returns></returns>
    public float GetTotalSKEffectValue( eSKEFFECT eEffect )
    {
        // Sums EffectValue over entries of the given type whose conditions hold and that are still
        // live. It returns 0 when none match. It throws if ListSKEffect is null, so Init or
        // CopySample must come first.
        float value = 0f;

        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            value += effect.EffectValue;
        }

        return value;
    }

    public float GetTotalSKEffectValue(eSKEFFECT eEffect, eSkType ExceptType)
    {
        float value = 0f;

        // Like the single-argument version, but it looks up each effect's skill and skips those
        // whose Sk_Type equals ExceptType. Effects whose skill is not found are still counted.
        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach (SKCardEffect effect in query)
        {
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(effect.SkillId);

            if (SkillData != null && SkillData.Sk_Type == ExceptType)
                continue;

            value += effect.EffectValue;
        }

        return value;
    }

    /// <summary>
    /// 여러개가 중첩되는 값을 구해오고 싶을 때 사용 하세요 (여기서는 가장 큰 수치)
    /// ex) 정의의 숨결 스킬 라운드 -20%
    /// ex) 정의의 숨결 스킬 라운드 -5% * n 명 나
    /// </summary>
    public float GetHighestSKEffectValue( eSKEFFECT eEffect )
    {
        // Starts at 0, so the result is the largest matching value, but never below 0. Entries of
        // 0.2 and 0.5 give 0.5; only negative entries give 0.
        float value = 0f;

        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            if( value <= effect.EffectValue )
            {
                value = effect.EffectValue;
            }
        }

        return value;
    }

    public float GetLowestSKEffectValue( eSKEFFECT eEffect )
    {
        // Starts at 0, so the result is the most negative matching value, never above 0. Entries
        // of -0.1 and -0.3 give -0.3; only positive entries give 0.
        float value = 0f;

        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            if( value >= effect.EffectValue )
            {
                value = effect.EffectValue;
            }
        }

        return value;
    }

    // SkillEffect 리스트에 있으면 true 없으면 false
    public bool GetSKEffect( eSKEFFECT eEffect )
    {
        // True as soon as one valid, live entry of the type exists.
        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            return true;
        }

        return false;
    }

    // 효과, 스킬 ID, 패시브 타입 스킬 효과
    public SKCardEffect GetPassiveSKCardEffect( eSKEFFECT eEffect, int SkillId )
    {
        // Unlike the summing helpers, this does not check conditions or lifetime. It returns the
        // first passive entry that matches both effect and skill ID, or null.
        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.SkillId == SkillId && prop.SkillType == eSkType.passive
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            return effect;
        }

        return null;
    }

    // 효과, 스킬 ID, 아이템 타입 스킬 효과
    public SKCardEffect GetItemSKCardEffect(eSKEFFECT eEffect, int SkillId)
    {
        // Same as GetPassiveSKCardEffect but limited to item-type entries.
        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect && prop.SkillId == SkillId && prop.SkillType == eSkType.item
                                          select prop;

        foreach (SKCardEffect effect in query)
        {
            return effect;
        }

        return null;
    }

    // 효과에 해당하는 첫 스킬 효과
    public SKCardEffect GetSKCardEffect(eSKEFFECT eEffect)
    {
        // Matches on effect type only, without skill, type, condition or lifetime checks.
        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eEffect
                                          select prop;

        foreach (SKCardEffect effect in query)
        {
            return effect;
        }

        return null;
    }

    // 스킬효과(eSKEFFECT)의 지속시간(nSkEffect.LivedATB)을 고려하여 사라져야 할 스킬 효과 삭제
    public void UsedSKEffectClear()
    {
        // Each call takes one LivedATB from every effect and drops those no longer live. The index
        // advances only when an entry is kept, because Remove shifts the later entries down.
        for (int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            SKEffect.LivedATB -= 1;

            if (SKEffect.IsLive())
            {
                nIndex++;
            }
            else
            {
                ListSKEffect.Remove(SKEffect);
                SKEffect = null;
            }
        }

        InitBattleCardInfo();
    }

    #region 특정 효과 삭제
    public void AllCardsEndEffectCountSkillClear()
    {
        // An entry with LiveATB 1 reaches 0 on this call and is removed; the index advances only
        // for kept entries.
        for (int nIndex = 0; nIndex < ListActCountExeSkill.Count; )
        {
            ActiveCountExeSkill ActionCountExeSkill = ListActCountExeSkill[nIndex];
            ActionCountExeSkill.LiveATB -= 1;

            if (ActionCountExeSkill.LiveATB > 0)
            {
                nIndex++;
            }
            else
            {
                ListActCountExeSkill.Remove(ActionCountExeSkill);
                ActionCountExeSkill = null;
            }
        }
    }

    public void UsedSKEffectClearByAttackSuccess()
    {
        // The first pass leaves effects whose skill has the SuccessAttack condition untouched and
        // ages all others by one. The second pass drops count-maintained effects whose EffectCount
        // has reached 0.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect nSKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( nSKEffect.SkillId );

            if( BattleSkillManager.Instance.IsHaveConditionSkill( SkillData, eSKCONDITION.SK_Con_SuccessAttack ) )
            {
                nIndex++;
                continue;
            }

            nSKEffect.LivedATB -= 1;

            if( nSKEffect.IsLive() )
            {
                nIndex++;
            }
            else
            {
                ListSKEffect.Remove( nSKEffect );
                nSKEffect = null;
            }
        }

        // 현재 효과 적용중인 스킬을 찾아서, 남은 카운트가 0인 것은 삭제해준다.
        for (int nIndex = 0; nIndex < ListSKEffect.Count;)
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(SKEffect.SkillId);

            if (!BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill(SkillData))
            {
                nIndex++;
                continue;
            }

            if (SKEffect.EffectCount <= 0)
            {
                ListSKEffect.Remove(ListSKEffect[nIndex]);
            }
            else
            {
                nIndex++;
            }
        }

        InitBattleCardInfo();
    }

    public void ClearActiveSkillPassTypeSkillEffects()
    {
        // Removes every entry flagged ActiveSkillPassType and keeps the rest in order.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect nSKEffect = ListSKEffect[nIndex];

            if( nSKEffect.ActiveSkillPassType == false )
            {
                nIndex++;
                continue;
            }

            ListSKEffect.Remove( ListSKEffect[nIndex] );
        }
    }

    public bool IsHaveActiveSkillPassTypeSkillEffects()
    {
        for( int i = 0; i < ListSKEffect.Count; ++i )
        {
            SKCardEffect skEffect = ListSKEffect[i];

            if( skEffect.ActiveSkillPassType == true )
                return true;
        }

        return false;
    }

    /// <summary>
    /// True only if a flagged entry's skill also carries the given condition.
    /// </summary>
    public bool IsHaveActiveSkillPassTypeSkillEffects( eSKCONDITION eCondition )
    {
        for( int i = 0; i < ListSKEffect.Count; ++i )
        {
            SKCardEffect skEffect = ListSKEffect[i];

            if( skEffect.ActiveSkillPassType == true )
            {
                Skill skillData = SingletonBehaviour<DBManager>.Instance.GetSkill( skEffect.SkillId );

                if( BattleSkillManager.Instance.IsHaveConditionSkill( skillData, eCondition ) )
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void RemoveSKEffect( eSKEFFECT eEffect )
    {
        // Removes all entries of the type, with no condition or lifetime check; the index stays
        // put after a removal.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect nSKEffect = ListSKEffect[nIndex];

            if( nSKEffect.eSkillEffect == eEffect )
            {
                ListSKEffect.Remove( nSKEffect );
                continue;
            }

            nIndex++;
        }
    }
    #endregion

    #region CARDSTATUS 체크
    /// <summary>
    /// The order matters: death and stun block action even for a LINEPUSH card. Only after those
    /// checks does LINEPUSH let the card act without a full ATB gauge.
    /// </summary>
    public bool IsValidAction()
    {
        if (IsDie())
        {
            return false;
        }

        if (BlackOutTick > 0)
        {
            return false;
        }

        // 경기 종료 전에 무조건 라인업 하는 기능이 있을 경우 ATB 가 100% 차지 않은 상태에서도 액션 가능
        if ((m_Status & CARDSTATUS.LINEPUSH) == CARDSTATUS.LINEPUSH)
        {
            return true;
        }

        if (!IsMaxATB())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Requires the VALIDTARGET flag to be set. Death is read from the DIE flag only, not from HP.
    /// </summary>
    public bool IsValidTarget()
    {
        if( ( m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
        {
            return false;
        }

        if (BlackOutTick > 0)
        {
            return false;
        }

        if( ( m_Status & CARDSTATUS.VALIDTARGET ) == CARDSTATUS.VALIDTARGET )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Like IsValidTarget but without requiring the VALIDTARGET flag.
    /// </summary>
    public bool IsValidTargetStatus()
    {
        if ((m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
        {
            return false;
        }

        if (BlackOutTick > 0)
        {
            return false;
        }

        return true;
    }

    // 이미 죽었냐 안 죽었냐
    public bool IsDie()
    {
        // Dead by flag or by HP at 0. IsAlive checks only the flag, so a card at HP 0 without the
        // DIE flag reports true from both.
        if( (m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
        {
            return true;
        }

        if (HP <= 0)
            return true;

        return false;
    }

    public bool IsBlackOut()
    {
        if( BlackOutTick > 0 )
        {
            return true;
        }

        return false;
    }

    public bool IsAlive()
    {
        if( ( m_Status & CARDSTATUS.DIE ) == CARDSTATUS.DIE )
        {
            return false;
        }

        return true;
    }

    public bool IsLinePushCard()
    {
        if( ( m_Status & CARDSTATUS.LINEPUSH ) == CARDSTATUS.LINEPUSH )
        {
            return true;
        }

        return false;
    }
    #endregion

    #region ACTIONSTATUS 체크
    public void InitActionStatus()
    {
        // Clears just the two action bits; DIE, LINEPUSH and the other flags stay.
        m_Status &= ~CARDSTATUS.ACTION;
        m_Status &= ~CARDSTATUS.NEW_ACTION;
    }
    #endregion


    #region 이벤트
    private System.Type m_TypeOwner;
    /// <summary>
    /// Set by SetDead, invoked in ProcRebirth when the countdown ends, and cleared by InitCardInfo.
    /// </summary>
    private System.Action m_UpdateStatus;
    private System.Action m_ActionRebirth;
    public User m_OwnUser;

    #endregion

    #region 이벤트 미사용(임시로)
    public bool IsUserPlayerCard()
    {
        // Before Init, m_TypeOwner is null, so the card counts as the rival's.
        return m_TypeOwner == typeof(Player);
    }
    #endregion



    #region ATB
    public bool IsMaxATB()
    {
        return ATB >= c_nMaxATB;
    }
    #endregion

    #region SKATB
    public bool IsValidSkillATB()
    {
        return SkillATB >= MaxSkillATB;
    }
    #endregion

    #region 추가 기능
    /// <summary>
    /// Dead or stunned cards gain nothing. Otherwise ATB grows by twice ActionSpeed per call: speed
    /// 50 adds 100, filling from 0 to 3000 in 30 calls.
    /// </summary>
    public void IncATB()
    {
        if (IsDie())
        {
            return;
        }

        if (IsBlackOut())
        {
            return;
        }

        ATB += (ActionSpeed * 2);
        TickATB++;
    }

    /// <summary>
    /// Each call takes one from DeadTick. At 0 or below the card respawns: the RESPAWN bit is
    /// cleared, HP gets the respawn amount (clamped by the HP setter), the callbacks stored by
    /// SetDead run, and InitDeadTick resets the countdown. Starting from 30, the 31st call revives.
    /// The DIE bit is not cleared here.
    /// </summary>
    public void ProcRebirth()
    {
        if (DeadTick <= 0)
        {
            InitRespawnStatus();
            HP += BattlePlayManager.Instance.GetRespawnHP(this);

            if (m_UpdateStatus != null)
            {
                m_UpdateStatus();
            }
            if (m_ActionRebirth != null)
            {
                m_ActionRebirth();
            }

            InitDeadTick();
        }
        else
        {
            DeadTick--;
        }
    }

    public void InitATB()
    {
        // TickATB restarts with the gauge. ATB then starts from the MinATB floor: a highest MinATB
        // of 0.5 gives 1500.
        ATB = 0;
        TickATB = 0;
        ATB = (int)(MinRateATB * (float)c_nMaxATB);

        // An available OneMoreAction starts the card with a full gauge, so it can act at once.
        if (OneMoreAction)
        {
            ATB = c_nMaxATB;
        }
    }

    public void InitSkillATB()
    {
        SkillATB = 0;
    }

    public void IncATBByPass( int nTechnic )
    {
        ATB += nTechnic;
    }

    public void AddATB( int nAddATB )
    {
        ATB += nAddATB;
    }

    public void DecATBByBlock( int nTechnic )
    {
        ATB -= nTechnic;
    }

    public void HalfATBByWait()
    {
        // A fixed 1500, half of c_nMaxATB; if that constant changes, this value does not follow
        // it.
        ATB = 1500;
    }

    public void SetDead( Action UpdateRebirth, Action ActionRebirth = null )
    {
        // Marks the card dead and keeps the callbacks for ProcRebirth.
        m_Status |= CARDSTATUS.DIE;

        m_UpdateStatus = UpdateRebirth;
        m_ActionRebirth = ActionRebirth;


        // 카드 죽음 체크를 끝냈을 때 체크하고 싶은 스킬 조건으로 체크... 여기서 데드틱을 조건으로 만들어봅시다
        if( DeadTick == -1 )
        {
            if (BattleSkillManager.Instance.IsHavePassiveSkill(this, eSKCONDITION.SK_Con_Died))
            {
                BattleSkillManager.Instance.CreateTimingPassiveSkill(this, eSKCONDITION.SK_Con_Died);
            }

            BattleSkillManager.Instance.CreateTriggerActionSkill(this, eSKCONDITION.SK_Con_Died);
            CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);
        }

        if( BattlePlayManager.Instance != null )
        {
            if( DeadTick < 0 )
            {
                // Two rounds of ticks: with IncRoundTick 15 the card waits 30 ProcRebirth calls.
                DeadTick = 2 * BattlePlayManager.Instance.IncRoundTick;
            }
        }
        else
        {
            if( DeadTick < 0 )
            {
                DeadTick = 2 * 15;
            }
        }

        // Strips buffs and count-based active effects, and resets the pass bonus and the
        // extra-action flag, so nothing carries over into the respawn.
        ClearBuffSkill();
        ClearActiveEffectCountSkill();

        InitIncATKByPass();
        IncATKBySkillPass = false;
        HaveOneMoreAction = false;

        BattlePanelManager.Instance.SetActiveGuardReserveInfo( false, false );
    }

    /// <summary>
    /// Scales incoming damage in a fixed order: this card's own reductions (softened by
    /// penetration), then element reduction, element matchup, and the attacker's general and
    /// element-specific increases. The result is at least 1. Example: 1000 damage, GetRateDamage
    /// 0.3 and penetration 0.15 give 745. A 0.2 element reduction softened to 0.17 gives 618.35. An
    /// attacker IncRateDamageToYou of 0.1 gives 680.
    /// </summary>
    public int GetDamageBySkill( Card AttackCardToMe, Card TargetCard, int nDamage )
    {
        // 발동스킬이 받는 데미지 증가에 관영만 처리하도록 합니다.
        AttackToMeCardInfo = AttackCardToMe;
        TargetCardInfo = TargetCard;
        float fDamage = nDamage;

        // Penetration counts only when the attacker has some. This card's
        // DecRateInflictedPenetration is added, the sum is floored at 0 and then halved: 0.4 +
        // -0.1 = 0.3, which becomes 0.15.
        float fRatePenetration = 0f;

        if( AttackCardToMe.RatePenetration > 0 )
        {
            fRatePenetration = AttackCardToMe.RatePenetration + DecRateInflictedPenetration;
            if( fRatePenetration < 0 )
            {
                fRatePenetration = 0;
            }
            fRatePenetration -= fRatePenetration * 0.5f;
        }

        float fRateMe = GetRateDamage();
        // A negative rate means this card's effects increase damage; penetration is then zeroed so
        // it cannot soften that increase.
        if (fRateMe < 0)
        {
            fRatePenetration = 0;
        }

        // Penetration shrinks the reduction proportionally: a rate of 0.3 with penetration 0.15
        // becomes 0.255.
        fRateMe += fRateMe * -fRatePenetration;        

        fDamage -= fDamage * fRateMe;

        // The attacker's element picks which DecRateDamage effect on this card applies. The
        // strongest, most negative entry is taken as a positive rate and softened by penetration
        // as well.
        eSKEFFECT DecRateDamageSKEFFECT = GetDecRateDamageSKEFFECTByElement(AttackCardToMe.data.CharInfo.Ch_Element);
        float fRateMeByElement = Mathf.Abs(GetLowestSKEffectValue(DecRateDamageSKEFFECT));
        fRateMeByElement += fRateMeByElement * -fRatePenetration;
        fDamage -= fDamage * fRateMeByElement;


        // When this card's element beats the attacker's, the configured rate is added as a
        // fraction of the damage, so its sign decides whether damage rises or falls.
        eRESULT_ELEMENT nWinner = BattlePlayManager.Instance.GetResultElement( data.CharInfo.Ch_Element, AttackCardToMe.data.CharInfo.Ch_Element );

        if (nWinner == eRESULT_ELEMENT.WIN)
        {
            float fValue = BattlePlayManager.Instance.GetElementWinDecRateDamage();
            fDamage += fValue * fDamage;
        }

        // The attacker's increases compound one by one: two 0.1 entries multiply damage by 1.21,
        // not 1.2.
        IEnumerable<SKCardEffect> query = from prop in AttackCardToMe.ListSKEffect
                                          where prop.eSkillEffect == eSKEFFECT.SK_Eff_IncRateDamageToYou && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach (SKCardEffect effect in query)
        {
            fDamage += fDamage * effect.EffectValue;
        }

        // 마지막이 피해 증가이니 이 곳에서 체크합니다.
        eSKEFFECT IncRateDamageElementSKEFFECT = GetIncRateDamageSKEFFECTByElement(data.CharInfo.Ch_Element);
        // The attacker's bonus against this card's element is applied last, also compounding.
        IEnumerable<SKCardEffect> queryIncRateDamageElementSKEFFECT = from prop in AttackCardToMe.ListSKEffect
                                                                     where prop.eSkillEffect == IncRateDamageElementSKEFFECT && prop.IsValidConditionList()
                                                                            && prop.IsLive()
                                                                        select prop;

        foreach (SKCardEffect effect in queryIncRateDamageElementSKEFFECT)
        {
            fDamage += fDamage * effect.EffectValue;
        }

        return Mathf.Max(1, (int)fDamage);
    }

    public eSKEFFECT GetDecRateDamageSKEFFECTByElement(eChElement element)
    {
        // Elements outside the five cases yield NOTHING; GetLowestSKEffectValue then returns 0
        // unless entries of that type exist.
        eSKEFFECT skEffect = eSKEFFECT.NOTHING;

        switch (element)
        {
            case eChElement.fire:
                skEffect = eSKEFFECT.SK_Eff_DecRateDamageRedElement;
                break;
            case eChElement.electric:
                skEffect = eSKEFFECT.SK_Eff_DecRateDamageBlueElement;
                break;
            case eChElement.darkness:
                skEffect = eSKEFFECT.SK_Eff_DecRateDamagePurpleElement;
                break;
            case eChElement.light:
                skEffect = eSKEFFECT.SK_Eff_DecRateDamageYellowElement;
                break;
            case eChElement.wind:
                skEffect = eSKEFFECT.SK_Eff_DecRateDamageGreenElement;
                break;
            default:
                break;
        }

        return skEffect;
    }

    public eSKEFFECT GetIncRateDamageSKEFFECTByElement(eChElement element)
    {
        // The increase counterpart of the mapping above, used with this card's own element.
        eSKEFFECT skEffect = eSKEFFECT.NOTHING;

        switch (element)
        {
            case eChElement.fire:
                skEffect = eSKEFFECT.SK_Eff_IncRateDamageRedElement;
                break;
            case eChElement.electric:
                skEffect = eSKEFFECT.SK_Eff_IncRateDamageBlueElement;
                break;
            case eChElement.darkness:
                skEffect = eSKEFFECT.SK_Eff_IncRateDamagePurpleElement;
                break;
            case eChElement.light:
                skEffect = eSKEFFECT.SK_Eff_IncRateDamageYellowElement;
                break;
            case eChElement.wind:
                skEffect = eSKEFFECT.SK_Eff_IncRateDamageGreenElement;
                break;
            default:
                break;
        }

        return skEffect;
    }

    // 현재 효과 적용중인 스킬이 같은 종류의 스킬이면 새로 만들지 않는다.
    public bool ValidCreateSkill( Skill SkillData )
    {
        // Ace, active and item skills, and any skill with the SUPER_POSITION addon, may always add
        // effects. Any other skill is refused while an effect from the same skill ID is still on
        // the card.
        if( SkillData.Sk_Type == eSkType.ace || SkillData.Sk_Type == eSkType.active || SkillData.Sk_Type == eSkType.item )
        {
            return true;
        }

        if( SkillData.Sk_skill_addon == (int)eSkillAddon.SUPER_POSITION )
        {
            return true;
        }

        foreach( SKCardEffect skEffect in ListSKEffect )
        {
            if( skEffect.SkillId == SkillData.Sk_ID )
            {
                return false;
            }
        }

        return true;
    }

    // 이미 적용중인 스킬이 있으면 추가 적용 할 수 있는지를 체크한다.
    public SKCardEffect IsHaveAddOnSkillEffect( Skill SkillData, eSKEFFECT eEffect )
    {
        // Skills with no addon never stack. Otherwise it returns the existing entry with the same
        // skill ID and effect type, or null.
        if( SkillData.Sk_skill_addon == (int)eSkillAddon.NONE )
        {
            return null;
        }

        foreach( SKCardEffect skEffect in ListSKEffect )
        {
            if( skEffect.SkillId == SkillData.Sk_ID && skEffect.eSkillEffect == eEffect )
            {
                return skEffect;
            }
        }

        return null;
    }

    // 이미 적용중인 스킬 효과를 추가 적용한다.
    public bool SetSuperPositionSKEffect( CardSkill CardSkillData, SKCardEffect Effect, float EffectValue )
    {
        // Once AddOnCount reaches Sk_addon_max, only the lifetime is refreshed, the entry is
        // hidden and false is returned. Below the cap the value stacks (0.1 onto 0.1 gives 0.2),
        // lifetime and count are refreshed, and AddOnCount grows by one.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( CardSkillData.SkillId );

        if( SkillData.Sk_addon_max <= Effect.AddOnCount )
        {
            // 일단 추가지속턴은 남아있는 지속턴 보드보다 클 경우만 갱신하도록 했으나...중첩시킬 경우 긴 지속턴이 유리하게 바뀔 수 있으니 체크해 볼 필요가 있다.
            Effect.LivedATB = CardSkillData.LivedATB;
            Effect.IsEffectShow = false;

            return false;
        }

        Effect.EffectValue += EffectValue;
        Effect.LivedATB = CardSkillData.LivedATB;

        // 추가 시 횟수 지정을 해 줘야 한다.
        Effect.EffectCount = CardSkillData.EffectCount;
        Effect.AddOnCount++;

        Effect.IsEffectShow = ( BattleSkillManager.Instance == null ? false : BattleSkillManager.Instance.IsSkillCardEffectShow(
            SingletonBehaviour<DBManager>.Instance.GetSkill( Effect.SkillId ) ) );

        return true;
    }

    /// <summary>
    /// Hides every entry, whatever its state.
    /// </summary>
    public void ClearEffectShow()
    {
        foreach( SKCardEffect effect in ListSKEffect )
        {
            effect.IsEffectShow = false;
        }
    }

    private void ClearBuffSkill()
    {
        // Used on death. Ace effects stay, as do skills with unlimited duration (-1) unless they
        // are count-maintained; everything else is removed.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( SKEffect.SkillId );

            if( SkillData.Sk_Type == eSkType.ace )
            {
                nIndex++;
                continue;
            }

            // 금지나 기절 등이랑 구분이 필요하다.. 지속시간이 무한대는 -1로 처리하고
            if( SkillData.Sk_sustainment_time == -1 && !BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill( SkillData ) )
            {
                nIndex++;
                continue;
            }

            ListSKEffect.Remove( SKEffect );
        }

        InitBattleCardInfo();
    }

    private void ClearActiveEffectCountSkill()
    {
        // Removes active-type effects that are count-maintained; all other effects are kept.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( SKEffect.SkillId );

            if( SkillData.Sk_Type != eSkType.active )
            {
                nIndex++;
                continue;
            }

            if( BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill( SkillData ) )
            {
                ListSKEffect.Remove( SKEffect );
            }
            else
            {
                nIndex++;
            }
        }
    }
    #endregion



    #region Card Skill
    // Lv : 1 ~ 4
    public int GetSpecializeSkillLv(int index)
    {
        // Delegates to data; the index is the slot in CharInfo.Skill_IDs used by
        // CreatePassiveSkillByTick.
        return data.GetSpecializeLv(index);
    }
    #endregion



    public void InitCardInfo()
    {
        // Drops the rebirth callbacks, so a ProcRebirth reaching 0 afterwards runs no callback.
        m_UpdateStatus = null;
        m_ActionRebirth = null;

        ActiveSkillOneMoreAction = false;
    }

    public void InitOneMoreActionCard()
    {
        // Removes every entry whose LivedATB is 0 or below, without looking at conditions or skill
        // type.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            if( SKEffect.LivedATB > 0 )
            {
                nIndex++;
                continue;
            }

            ListSKEffect.Remove( SKEffect );
            SKEffect = null;
        }
    }

    public void InsertJobSkill( ref List<int> refJobSkillList )
    {
        // The character type picks one of the job-skill ID arrays, and each ID found in the skill
        // table is appended. Types outside the six cases add nothing.
        switch (data.CharInfo.Ch_Type)
        {
            case eChType.ABI: // 어시스터
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nAssistorJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nAssistorJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;

            case eChType.SPD: // 피니셔
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nStrikerJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nStrikerJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;

            case eChType.PHY: // 세이버
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nDefenderJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nDefenderJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;

            case eChType.INT: // 리더
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nLeaderJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nLeaderJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;

            case eChType.BAL: // 마스터
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nAttackerJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nAttackerJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;

            case eChType.GK: // 골키퍼
            {
                for (int nIndex = 0; nIndex < BattleSkillManager.c_nGoalKeeperJobSkills.Length; nIndex++)
                {
                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleSkillManager.c_nGoalKeeperJobSkills[nIndex]);

                    if (SkillData != null)
                    {
                        refJobSkillList.Add(SkillData.Sk_ID);
                    }
                }
            }
            break;
        }
    }

    public void AllClearRemainSkillEffect()
    {
        // Exemptions are checked in order: ace skills, skills holding OneMoreAction, and
        // ActiveSkillPassType entries are kept. Then skills with zero duration are removed, and
        // count-executed skills are removed once LivedATB reaches 0.
        for (int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect Effect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(Effect.SkillId);

            // Ace만 제외하고 전부 삭제.. 기본 세팅에서 '1회 행동' 평가 있으니 골키퍼는 아직 예외적 처리
            if (SkillData.Sk_Type == eSkType.ace)
            {
                nIndex++;
                continue;
            }

            if (BattleSkillManager.Instance.IsHaveSkillEffect(SkillData, eSKEFFECT.SK_Eff_OneMoreAction))
            {
                nIndex++;
                continue;
            }

            // ActiveSkillPassType 은 체크하지 않는다.
            if (Effect.ActiveSkillPassType)
            {
                nIndex++;
                continue;
            }

            // 지속턴이 없는건 삭제한다.
            if (SkillData.Sk_sustainment_time == 0)
            {
                ListSKEffect.Remove(Effect);
                continue;
            }

            // 현재 효과 적용중인 스킬를 찾아서, 남은 카운트가 0인 것은 삭제해준다.
            if (BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(SkillData))
            {
                if (Effect.LivedATB <= 0)
                {
                    ListSKEffect.Remove(Effect);
                    continue;
                }
            }

            nIndex++;
        }

        InitBattleCardInfo();
    }

    public void DecreaseActiveSkillEffectCount( eSKCONDITION condition )
    {
        // 현재 효과 적용중인 스킬을 찾아서, 주어진 조건이 포함되어 있으면 남은 카운트를 감소시킨다
        for( int nIndex = 0; nIndex < ListSKEffect.Count; ++nIndex )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( SKEffect.SkillId );

            if( !BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill( SkillData ) )
            {
                continue;
            }

            for( int i = 0; i < SkillData.SkSkConditionInfoList.Length; ++i )
            {
                SkConditionInfo conditionInfo = SkillData.SkSkConditionInfoList[i];

                eSKCONDITION eCondition = ( eSKCONDITION )conditionInfo.Sk_condition;

                // A skill listing the same condition twice loses two counts in one call, and each
                // decrement writes its own battle log entry.
                if( eCondition == condition )
                {
                    SKEffect.EffectCount -= 1;

                    User CallUser = null;
                    if( IsUserPlayerCard() )
                    {
                        CallUser = BattleInfo.Instance.UserPlayer;
                    }
                    else
                    {
                        CallUser = BattleInfo.Instance.RivalPlayer;
                    }

                    if( BattleLogManager.Instance != null )
                    {
                        BattleLogManager.Instance.CreateLog( this, CallUser, eBATTLELOG.LOG_SkillActive, SKEffect.SkillId, data.Lv, data.MainSkLv );
                    }
                }
            }
        }
    }

    public void AllClearActiveSkillEffectCount()
    {
        // 현재 효과 적용중인 스킬을 찾아서, 남은 카운트가 0인 것은 삭제해준다.
        for( int nIndex = 0; nIndex < ListSKEffect.Count; )
        {
            SKCardEffect SKEffect = ListSKEffect[nIndex];
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( SKEffect.SkillId );

            if( !BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill( SkillData ) )
            {
                nIndex++;
                continue;
            }

            if (SKEffect.EffectCount <= 0)
            {
                ListSKEffect.Remove(ListSKEffect[nIndex]);
            }
            else
            {
                nIndex++;
            }
        }
    }

    /// <summary>
    /// Multiplies one plus each value over both DecRateDamageToMe and IncRateDamageToMe, then
    /// applies the per-target reduction if negative, and returns 1 minus the product. Entries of
    /// -0.2, -0.1 and +0.1 give 0.792 and a result of 0.208. A positive result reduces damage; a
    /// negative one raises it.
    /// </summary>
    public float GetRateDamage()
    {
        float fRate = 1.0f;

        IEnumerable<SKCardEffect> query = from prop in ListSKEffect
                                          where prop.eSkillEffect == eSKEFFECT.SK_Eff_DecRateDamageToMe && prop.IsValidConditionList()
                                                && prop.IsLive()
                                          select prop;

        foreach( SKCardEffect effect in query )
        {
            fRate *= ( 1.0f + effect.EffectValue );
        }

        IEnumerable<SKCardEffect> query2 = from prop in ListSKEffect
                                           where prop.eSkillEffect == eSKEFFECT.SK_Eff_IncRateDamageToMe && prop.IsValidConditionList()
                                                 && prop.IsLive()
                                           select prop;

        foreach( SKCardEffect effect in query2 )
        {
            fRate *= ( 1.0f + effect.EffectValue );
        }

        if (PerPersonDecRateDamage < 0)
        {
            fRate *= (1.0f + PerPersonDecRateDamage);
        }

        return ( 1.0f - fRate );
    }

    public void InitBattleCardInfo()
    {
        // Clears the references stored by GetDamageBySkill.
        AttackToMeCardInfo = null;
        TargetCardInfo = null;
    }

    /// <summary>
    /// Runs on each tick increase. Character passive skills from slot 1 onward, and spirit stone
    /// passives, are checked for tick triggering, the current turn and a random roll. Every effect
    /// of each skill that passes is executed. Only character skills are counted in the returned
    /// total.
    /// </summary>
    public int CreatePassiveSkillByTick()
    {
        User CallUser = null;
        if( IsUserPlayerCard() )
        {
            CallUser = BattleInfo.Instance.UserPlayer;
        }
        else
        {
            CallUser = BattleInfo.Instance.RivalPlayer;
        }

        int nSkillCount = 0;

        // Slot 0 of Skill_IDs is skipped, and empty IDs (0) are ignored.
        for( int nIndex = 1; nIndex < data.CharInfo.Skill_IDs.Length; ++nIndex )
        {
            if( data.CharInfo.Skill_IDs[nIndex] == 0 ) continue;

            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( data.CharInfo.Skill_IDs[nIndex] );
            if( SkillData == null ) continue;
            if( SkillData.Sk_Type != eSkType.passive ) continue;

            int nSkillLevel = GetSpecializeSkillLv( nIndex );

            // A skill whose specialization level is 0 is treated as not learned.
            if( nSkillLevel == 0 ) continue;

            // Tick 이 증가할 때만 체크 하도록 합니다
            if( !BattleSkillManager.Instance.IsIncreaseByTickPassiveSkill( SkillData ) ) continue;

            int nCondition_Value1 = SkillData.Sk_condition_value1;

            // 특정 턴에만 실행되도록 체크 합니다 10 Tick 이 되면 발동을 해야하니... 
            if( !BattleSkillManager.Instance.IsPossibleCreateTickPassiveSkill( nCondition_Value1 ) ) continue;

            // 스킬발동 확률 테이블에 적용된 확률에 맞춰 스킬 발생의 성공여부 랜덤으로 체크
            if (!BattleSkillManager.Instance.IsValidCreatePassiveProbability(SkillData.Sk_ID, nSkillLevel))
            {
                continue;
            }

            CardSkill nSkill = new CardSkill();
            nSkill.CreatePassiveSkill( this, SkillData, CallUser );

            for( int nSkillEffIndex = 0; nSkillEffIndex < nSkill.SkillEffectList.Count; nSkillEffIndex++ )
            {
                nSkill.SkillEffectList[nSkillEffIndex].ExecuteSkillEffect( nSkill, nSkillEffIndex, nSkillLevel );
            }

            nSkillCount++;
        }

        // 영력석 패시브 검사
        for (int nIndex = 0; nIndex < data.MaxSpiritStoneSlotCnt; nIndex++)
        {
            SpiritStone SpiritStoneInfo = data.GetSpiritStone(nIndex);

            if (SpiritStoneInfo != null && SpiritStoneInfo.ItemInfo != null)
            {
                foreach (SkillLevel skillInfo in SpiritStoneInfo.SkillLevels)
                {
                    int nSkillLevel = skillInfo.Level;
                    if (nSkillLevel == 0) continue;

                    Skill SkillData = skillInfo.SkillData;

                    // Tick 이 증가할 때만 체크 하도록 합니다
                    if (!BattleSkillManager.Instance.IsIncreaseByTickPassiveSkill(SkillData)) continue;

                    int nCondition_Value1 = SkillData.Sk_condition_value1;

                    // 특정 턴에만 실행되도록 체크 합니다 10 Tick 이 되면 발동을 해야하니... 
                    if (!BattleSkillManager.Instance.IsPossibleCreateTickPassiveSkill(nCondition_Value1)) continue;

                    // 스킬발동 확률 테이블에 적용된 확률에 맞춰 스킬 발생의 성공여부 랜덤으로 체크
                    if (!BattleSkillManager.Instance.IsValidCreatePassiveProbability(SkillData.Sk_ID, nSkillLevel))
                    {
                        continue;
                    }

                    CardSkill nSkill = new CardSkill();
                    nSkill.CreatePassiveSkill(this, SkillData, CallUser);

                    for (int nSkillEffIndex = 0; nSkillEffIndex < nSkill.SkillEffectList.Count; nSkillEffIndex++)
                    {
                        nSkill.SkillEffectList[nSkillEffIndex].ExecuteSkillEffect(nSkill, nSkillEffIndex, nSkillLevel);
                    }
                }
            }
        }

        return nSkillCount;
    }

    public void AddShowCardSkillEffect( CardSkillEffect NewCardSkillEffect )
    {
        ShowCardSkillEffectList.Add( NewCardSkillEffect );
    }

    public void ClearCardSkillEffect()
    {
        // Entries are nulled before the list is cleared.
        for( int nIndex = 0; nIndex < ShowCardSkillEffectList.Count; ++nIndex )
        {
            ShowCardSkillEffectList[nIndex] = null;
        }

        ShowCardSkillEffectList.Clear();
    }

    public void ClearCardSkillEffectShowed()
    {
        // Removes entries already shown; the index advances only for kept ones.
        for( int nIndex = 0; nIndex < ShowCardSkillEffectList.Count; )
        {
            CardSkillEffect SkillEffect = ShowCardSkillEffectList[nIndex];

            if( SkillEffect.m_bShowed == true )
            {
                ShowCardSkillEffectList.Remove( SkillEffect );
            }
            else
            {
                nIndex++;
            }
        }
    }

    public void ClearPrevCardSkillEffect()
    {
        for( int nIndex = 0; nIndex < ShowCardSkillEffectList.Count; )
        {
            CardSkillEffect SkillEffect = ShowCardSkillEffectList[nIndex];

            // Drops entries created before the current BattleSkillManager ActionIndex, keeping
            // those from this action onward.
            if( SkillEffect.m_ActionIndex < BattleSkillManager.Instance.ActionIndex )
            {
                ShowCardSkillEffectList.Remove( SkillEffect );
            }
            else
            {
                nIndex++;
            }
        }
    }

    public void InitIncATKByPass()
    {
        // SetDead and ClearSample both reset the pass bonus through this.
        IncATKByPass = 0;
    }

    public void InitRespawnStatus()
    {
        // Clears only the RESPAWN bit; ProcRebirth calls this before adding respawn HP.
        m_Status &= ~CARDSTATUS.RESPAWN;
    }
}
