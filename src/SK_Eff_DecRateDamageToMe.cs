/*
 * Applies SK_Eff_DecRateDamageToMe to a skill's targets. A negative value is adjusted for each
 * card and given to AddDecCardSkillEffect, but AddCardSkillEffect receives its negation, so the
 * two calls see opposite signs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDamageToMe : SK_Eff_Base
{
	
	public SK_Eff_DecRateDamageToMe () : base()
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
		ExeEffDecreaseRateDamageToMe(_CardSkill, TargetList, index, SkillLv);
	}
	
	void ExeEffDecreaseRateDamageToMe(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// With a calculated 15, the shared value is -0.15.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateDamageToMe;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			// Cleared by AddDecCardSkillEffect to stop this card before the final call.
			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
			if (IsMaintained == false)
			{
				// no more action on card
			}
			else
			{
				// The sign is flipped for this call only: an adjusted -0.15 is passed as 0.15,
				// while AddDecCardSkillEffect above received -0.15.
				AddCardSkillEffect(preValue, c, eType, -EffectValue);
			}
		}
	}
}
