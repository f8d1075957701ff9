/*
 * Applies SK_Eff_DecRateDamageGreenElement to each card a skill targets, using a negative value
 * derived from the skill and adjusted for each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDamageGreenElement : SK_Eff_Base
{
	
	public SK_Eff_DecRateDamageGreenElement () : base()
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
		ExeEffDecRateDamageGreenElement(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateDamageGreenElement(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{

		// The Skill is looked up once per call, so every target shares the same base value and
		// ePassiveType.
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// Negated, then divided: a calculated 50 ends as -0.5.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateDamageGreenElement;
		
		foreach (Card c in TargetList)
		{
			// A fresh copy for each card.
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			// Its return value is stored as preValue and reused by AddCardSkillEffect only when
			// IsMaintained is still true afterwards.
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
