/*
 * Reduces the SK_Eff_DecRateCounterChance rate on the cards a skill targets, using one negative
 * value that is scaled down by 100 and adjusted for each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateCounterChance : SK_Eff_Base
{
	
	public SK_Eff_DecRateCounterChance () : base()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		// Populated through ref by SkillTarget.GetTargetList; if the list stays empty, the loop
		// below adds nothing.
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffDecreaseRateCounterChance(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateCounterChance(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateCounterChance;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			// The adjustment depends on the target card and the skill's ePassiveType, so each card
			// may end with a different value.
			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
			// Skip branch: when AddDecCardSkillEffect reports IsMaintained as false, the card is
			// left as that call left it.
			if (IsMaintained == false)
			{
				// no more action on card
			}
			else
			{
				AddCardSkillEffect(preValue, c, eType, EffectValue);
			}
		}
	}
}
