/*
 * Applies SK_Eff_DecRateDamageBlueElement to the targeted cards. One negated value, scaled by
 * 1/100, is adjusted for each card and registered through AddDecCardSkillEffect, then
 * AddCardSkillEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDamageBlueElement : SK_Eff_Base
{
	
	public SK_Eff_DecRateDamageBlueElement () : base()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		// Filled by reference from the skill's target selector; the list overload below handles
		// the rest.
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffDecRateDamageBlueElement(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateDamageBlueElement(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// For 35 from the calculator, the value is -0.35.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateDamageBlueElement;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			// Reset to true for each card, since AddDecCardSkillEffect may set it false through
			// ref and the next card must not inherit that.
			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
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
