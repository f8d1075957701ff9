/*
 * Applies SK_Eff_DecRateCounterResist to the targets of a card skill. A shared value is negated
 * and divided by 100, adjusted for each card, then registered in two steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateCounterResist : SK_Eff_Base
{
	
	public SK_Eff_DecRateCounterResist () : base()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffDecRateCounterResist(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateCounterResist(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// Uses the card skill's CardLevel and the passed SkillLv; a result of 10 becomes -0.1.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateCounterResist;
		
		foreach (Card c in TargetList)
		{
			// Restarts from the shared value for every card in the list.
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			// First step: its result is kept as preValue for the second step, AddCardSkillEffect,
			// which runs only while IsMaintained remains true.
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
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
