/*
 * Static game-balance formulas for cards, holding no state of its own. CalcPOW, CalcTEC, CalcPHY
 * and CalcSPD pass a character's min/max range, growth curve, and grade plus upgrade count into
 * CalcStat, with a fixed top level of 60. The derived-stat methods then turn a CardBasicStat into
 * combat values. CalcReqExp and CalcLv share one experience curve keyed by GetExpTable. The price
 * and enchant methods read live modifiers from the ManagementManager, DBManager and
 * PlayerAssetManager singletons, so those must be loaded before calling them.
 */
using UnityEngine;

// Determines the various in-game stat of cards based on their level/stats
public static class NumValCalculator
{
	// Various card level caps
	public static int MaxLimitBreakCnt { get { return 5; } }

	public static int MaxBasicStatValue { get { return 350; } }
	public static int CalcAbsoluteMaxLv ( Character charInfo ) { return 60; }

	// method that determines the card's maximum level
	public static ushort CalcMaxLv ( int value, bool isRecallReward = false, eChSortType sortType = eChSortType.PLAYER )
	{
		// Preserve original behavior for 'Recall Reward' cards by returning their higher max level
		if ( sortType == eChSortType.SPECIAL_CARD && !isRecallReward )
			return 1;
		// Manager cards are capped at level 1 as well; every other case grants ten levels per
		// point of value, e.g. value 3 gives 30.
		if ( sortType == eChSortType.MANAGER )
			return 1;
		return ( ushort ) ( value * 10 );
	}

	///////////////////////////////////////////////////////////////////////////
	public static int CalcPOW ( int curLv, Character charInfo, byte upgCnt )
	{
		// The grade used for min-stat scaling is Ch_Value plus the upgrade count, so each upgrade
		// moves the card one step along GetMinStatRate.
		return CalcStat ( curLv, CalcAbsoluteMaxLv ( charInfo ), charInfo.Ch_MinPOW, charInfo.Ch_MaxPOW, charInfo.Ch_Growtype, charInfo.Ch_Value + upgCnt );
	}

	public static int CalcTEC ( int curLv, Character charInfo, byte upgCnt )
	{
		return CalcStat ( curLv, CalcAbsoluteMaxLv ( charInfo ), charInfo.Ch_MinTEC, charInfo.Ch_MaxTEC, charInfo.Ch_Growtype, charInfo.Ch_Value + upgCnt );
	}

	public static int CalcPHY ( int curLv, Character charInfo, byte upgCnt )
	{
		return CalcStat ( curLv, CalcAbsoluteMaxLv ( charInfo ), charInfo.Ch_MinPHY, charInfo.Ch_MaxPHY, charInfo.Ch_Growtype, charInfo.Ch_Value + upgCnt );
	}

	public static int CalcSPD ( int curLv, Character charInfo, byte upgCnt )
	{
		return CalcStat ( curLv, CalcAbsoluteMaxLv ( charInfo ), charInfo.Ch_MinSPD, charInfo.Ch_MaxSPD, charInfo.Ch_Growtype, charInfo.Ch_Value + upgCnt );
	}
	
	///////////////////////////////////////////////////////////////////////////
	public static float GetMinStatRate ( int value )
	{
		// Value 6 or more keeps the full minimum stat; below that the minimum is scaled by 0.176
		// raised to a tenth of the gap, e.g. value 5 gives about 0.84 and value 1 about 0.42.
		if ( value >= 6 ) return 1.0f;		// N 타입
		return Mathf.Pow ( 0.176f, ( 6 - (float)value ) / 10 );	// M 타입
	}

	public static int GetExpTable ( int value )
	{
		// Experience scale per grade, which CalcReqExp reaches at level 59; any value outside 1–6
		// yields 0, which makes every level's requirement 0.
		switch ( value )
		{
		case 1:
			return 1500000;
		case 2:
			return 1500000;
		case 3:
			return 2300000;
		case 4:
			return 3000000;
		case 5:
			return 3500000;
		case 6:
			return 4200000;
		}
		return 0;
	}

	///////////////////////////////////////////////////////////////////////////
	public static int CalcStat ( int curLv, int maxLv, int minStat, int maxStat, float growRate, int value )
	{
		// Lowers the level-1 stat by the grade factor, then interpolates toward maxStat along a
		// power curve: level 1 gives the scaled minimum and level maxLv gives maxStat. Example:
		// min 100, max 300, value 6, growRate 1, curLv 31, maxLv 60 gives 100 + 200 × 30/59 ≈ 201.
		minStat = (int)( minStat * GetMinStatRate ( value ) );
		return (int)( minStat + ( maxStat - minStat ) * Mathf.Pow ( (float)( curLv - 1 ) / (float)( maxLv - 1 ), growRate ) );
	}

	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// ATK (Attack)
	/// </summary>
	public static int CalcAttack ( CardBasicStat stat )
	{
		// Example: POW 100 and SPD 50 give 5 + 100 + 10 = 115.
		return (int)( 5 + stat.POW * 1 + stat.SPD * 0.2f );
	}

	/// <summary>
	/// DEF (Defence)
	/// </summary>
	public static int CalcDefence ( CardBasicStat stat )
	{
		return (int)( stat.PHY * 0.2f + stat.TEC * 0.8f );
	}

	/// <summary>
	/// HP (Hit Point)
	/// </summary>
	/// <param name="lv">card level</param>
	public static int CalcHitPoint ( CardBasicStat stat, ushort lv )
	{
		// Each level adds 0.8 HP before truncation, so level 10 with PHY 50 gives 20 + 8 + 90 =
		// 118.
		return (int)( 20 + lv * 0.8f + stat.PHY * 1.8f );
	}

	/// <summary>
	/// PT (Ptitude)
	/// </summary>
	public static float CalcMental ( CardBasicStat stat )
	{
		return 0.03f + stat.POW * 0.002f + stat.PHY * 0.002f;
	}

	/// <summary>
	/// JS (Judgement Speed)
	/// </summary>
	public static int CalcOrganic ( CardBasicStat stat )
	{
		return (int)( stat.TEC * 2.9f );
	}

	/// <summary>
	/// AS (Action Speed)
	/// </summary>
	public static int CalcActionSpeed ( CardBasicStat stat )
	{
		return (int)( 30 + stat.SPD * 0.1f );
	}

	/// <summary>
	/// 순발력 (Swiftness)
	/// </summary>
	public static float CalcSwiftChance ( CardBasicStat stat )
	{
		// The weighted stat sum is scaled by 0.001 on top of a 0.05 base, e.g. POW, TEC and SPD
		// all 100 give 0.05 + 150 × 0.001 = 0.2.
		return 0.05f + ( stat.POW * 0.3f + stat.TEC * 0.8f + stat.SPD * 0.4f ) * 0.001f;
	}

	/// <summary>
	/// 위치선정 (Shadowing)
	/// </summary>
	/// <param name="lv">current level</param>
	public static float CalcCounterChance ( CardBasicStat stat, ushort lv )
	{
		// Only SPD is divided by 12; the sum is quartered and then divided by level + 30, so the
		// chance falls as the level rises. Example: TEC 100, SPD 120, level 30 gives (5 + 100 +
		// 10) / 4 / 60 ≈ 0.48.
		return ( ( 5 + stat.TEC + stat.SPD / 12.0f ) / 4 ) / ( lv + 30 );
	}

	/// <summary>
	/// PA (Pass)
	/// </summary>
	public static int CalcPass ( CardBasicStat stat )
	{
		return (int)( 3 + stat.TEC * 0.8f );
	}

	/// <summary>
	/// 스틸 (Steal)
	/// </summary>
	public static int CalcSteal ( CardBasicStat stat )
	{
		return (int)( 5 + stat.TEC * 1 + stat.SPD * 0.2f );
	}
	
	///////////////////////////////////////////////////////////////////////////
	public static int CalcReqExp ( int curLv, Character charInfo, byte upgCnt )
	{
		// Grows with the 2.5th power of the level's share of 59, scaled so level 59 needs exactly
		// the GetExpTable amount; for value 1, level 1 needs about 56 and level 59 needs
		// 1,500,000.
		return (int)( GetExpTable ( charInfo.Ch_Value + upgCnt ) * Mathf.Pow ( curLv * 100.0f / 59.0f, 2.5f ) / 100000.0f );
	}

	public static int CalcLv ( int exp, Character charInfo, byte upgCnt, int maxLv, int? baseLv = null )
	{
		// Counts up from baseLv (or 1) while the current level's requirement is met and the cap is
		// not reached, so the result is the first level whose CalcReqExp exceeds exp, never above
		// maxLv; a baseLv at or over maxLv is returned unchanged.
		int lv = 1;
		if ( baseLv != null )
			lv = ( int ) baseLv;
		for ( ; CalcReqExp( lv, charInfo, upgCnt ) <= exp && maxLv > lv; lv++ );
		return lv;
	}

	public static int CalcGoldPrice ( int curLv, Character charInfo, int totalValue /*index of 'CharacterUpgMatBouns'*/, bool bIncludeManagerSkill = true )
	{
		// Starts from the table price and, when requested, raises it by the SP manager's
		// sell-price bonus percent, e.g. 1000 with 20 becomes 1200.
		int retAmt = charInfo.Ch_Price;
		if ( bIncludeManagerSkill )
		{
			int incSellPricePercent = Singleton<ManagementManager>.Instance.GetValueByManager( eChPosition.SP, eSKEFFECT.SK_Eff_IncSellGoldPrice );
			retAmt = ( int ) ( retAmt * ( 1.0f + ( float ) incSellPricePercent / 100.0f ) );
		}
		return retAmt;
	}

	public static int CalcGpPrice ( Character charInfo )
	{
		return charInfo.Ch_Base_Gp;
	}

	public static int CalcEnchantPrice ( int baseCurLv, Character matCharInfo, bool bIncludeManagerSkill = true )
	{
		// Cost is 100 per level of the base card plus 5000 when the material is a bonus medium,
		// then cut by the summed manager discount percent; level 10 with a 10% discount gives 900.
		int retAmt = baseCurLv * 100 + ( matCharInfo.IsBonusMedium ? 5000 : 0 );
		if ( bIncludeManagerSkill )
		{
			int decEnchantPricePercent = Singleton<ManagementManager>.Instance.GetValueByAllManagers( eSKEFFECT.SK_Eff_DecEnchantPrice );
			retAmt = ( int ) ( retAmt * ( 1.0f - ( float ) decEnchantPricePercent / 100.0f ) );
		}
		return retAmt;
	}

	public static int CalcEnchantExp ( InvenCard matCard, bool bSameElement, bool bIncludeManagerSkill = true )
	{
		// Bonus mediums give no experience, and recall rewards hand over their stored Exp as is,
		// skipping the element and manager bonuses below.
		if ( matCard.CharInfo.IsBonusMedium )
			return 0;
		if (matCard.CharInfo.IsRecallReward)
			return matCard.Exp;
 		// Example: base exp 50, level 5, stored exp 300 gives (50 + 50) × 5 + 100 = 600, or 900
 		// for a matching element, and 990 after a 10% manager bonus.
 		int retAmt = ( int ) ( ( ( matCard.CharInfo.Ch_Base_Exp + matCard.Lv * 10 ) * matCard.Lv + matCard.Exp / 3.0f ) * ( bSameElement ? 1.5f : 1 ) );
		if ( bIncludeManagerSkill )
		{
			int incEnchantExpPercent = Singleton<ManagementManager>.Instance.GetValueByAllManagers( eSKEFFECT.SK_Eff_IncEnchantExp );
			retAmt = ( int ) ( retAmt * ( 1.0f + ( float ) incEnchantExpPercent / 100.0f ) );
		}
		return retAmt;
	}

	public static float CalcSkillEffectValue ( Skill skillInfo, int idx, int cardLv, int skLv )
	{
		// A skill level below 1 yields no effect value.
		if ( skLv < 1 )
			return 0.0f;
		SkEffectInfo skEffectInfo = skillInfo.SkEffectInfoList[idx];
		// Adds per-card-level and per-skill-level growth to the base value and rounds to four
		// decimals, e.g. base 0.1 with growths 0.002 and 0.01 at card level 11, skill level 3
		// gives 0.14.
		float val = skEffectInfo.Sk_Card_Growth * ( cardLv - 1 ) + skEffectInfo.Sk_Level_Growth * ( skLv - 1 );
		float retAmt = skEffectInfo.Sk_Effect_Value + val;
		return Mathf.Round( retAmt * 10000 ) / 10000;
	}

	public static int CalcSkillCoolTime ( Skill skillInfo, int skLv )
	{
		// Each skill level past 1 cuts the cooldown by Sk_Cool_Growth of its base, truncated to
		// int; cooldown 30 with growth 0.05 at level 3 becomes 27.
		float val = 1.0f - skillInfo.Sk_Cool_Growth * ( skLv - 1 );
		float retAmt = skillInfo.Sk_Cool * val;
		return ( int ) retAmt;
	}

	public static int CalcSpiritStoneSalePrice ( int baseCurLv, Item baseInfo )
	{
		// Integer arithmetic, so the half-price per level truncates: selling price 100 at level 3
		// gives 100 + 150 = 250.
		return baseInfo.It_Selling_Price + baseInfo.It_Selling_Price * baseCurLv / 2;
	}

	// 일괄해제
	public static int CalcSpiritStoneUnequipPrice ( SpiritStone baseInfo )
	{
		return baseInfo.ItemInfo.It_Selling_Price * 10;
	}

	// 강화
	public static int CalcSpiritStoneEnchantPrice ( SpiritStone baseInfo )
	{
		// The item's It_Value picks the enchant table row, except unique stones; each level above
		// 1 adds 40% of the row's gold cost, so cost 1000 at level 3 gives 1800.
		int index = baseInfo.ItemInfo.It_Value;

		if ( baseInfo.ItemInfo.IsUnique )
			index = 7; // 명품 강화

		var enchantInfo = SingletonBehaviour<DBManager>.Instance.m_Enchants[ index ];
		int nPrice = enchantInfo.Sp_Cost_Gold;
		int nAddPrice = ( int ) ( nPrice * ( baseInfo.Lv - 1 ) * 0.4f );
		return nPrice + nAddPrice;
	}

	// 강화매각
	public static int CalcSpiritStoneEnchantSalePrice ( SpiritStone baseInfo )
	{
		int nPrice = NumValCalculator.CalcSpiritStoneEnchantPrice( baseInfo );
		// The discount percent comes from the first parameter of the spirit-stone sale event; 1800
		// with 20 gives 1440 after integer division.
		int nDiscountPer = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo( eSCHEDULE.SALE_SPIRITSTONE ).EventDateInfo.param[0];
		return nPrice * ( 100 - nDiscountPer ) / 100;
	}

	public static int CalcSpiritStoneEvolutionPrice ( Item baseInfo )
	{
		// The price doubles with each It_Value from 1000 at 1 to 16000 at 5; other values cost 0.
		switch ( baseInfo.It_Value )
		{
		case 1:
			return 1000;
		case 2:
			return 2000;
		case 3:
			return 4000;
		case 4:
			return 8000;
		case 5:
			return 16000;
		}

		return 0;
	}
}
