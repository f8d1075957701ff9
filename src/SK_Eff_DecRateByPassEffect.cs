/*
 * Applies SK_Eff_DecRateByPassEffect to each targeted card, using a negative value computed once
 * from the skill.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateByPassEffect : SK_Eff_Base
{
	
	public SK_Eff_DecRateByPassEffect () : base()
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
		ExeEffDecRateByPassEffect(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateByPassEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		// The Skill found by SkillId feeds both the value calculation and, through ePassiveType,
		// each card's adjustment.
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// For a calculated 25, the value becomes -25 and then -0.25.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateByPassEffect;
		
		foreach (Card c in TargetList)
		{
			// Copied for each target so that adjustments stay with that card.
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			// Set to true before each call. AddDecCardSkillEffect may clear it through ref, and
			// then this card gets no AddCardSkillEffect call.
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
