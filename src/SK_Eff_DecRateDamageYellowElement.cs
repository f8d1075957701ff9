/*
 * Applies SK_Eff_DecRateDamageYellowElement to each card picked by the skill's SkillTarget. Every
 * card starts from one negative value, which is adjusted for that card before the effect is
 * registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDamageYellowElement : SK_Eff_Base
{
	
	public SK_Eff_DecRateDamageYellowElement () : base()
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
		ExeEffDecRateDamageYellowElement(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateDamageYellowElement(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		// The Skill is resolved by SkillId from DBManager's singleton; its ePassiveType drives
		// each card's adjustment below.
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// For a calculated 45, the value ends at -0.45.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateDamageYellowElement;
		
		foreach (Card c in TargetList)
		{
			// A per-card copy of value.
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
			// Checked after AddDecCardSkillEffect: false skips AddCardSkillEffect for this card
			// only, and the loop continues with the next card.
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
