/*
 * Applies SK_Eff_DecRateCriticalDamage to a card skill's targets. The effect value is computed
 * once, then copied and adjusted for each card. It is passed to AddDecCardSkillEffect and, if
 * kept, to AddCardSkillEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateCriticalDamage : SK_Eff_Base
{
	
	public SK_Eff_DecRateCriticalDamage () : base()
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
		ExeEffDecRateCriticalDamage(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateCriticalDamage(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		// Fetched from DBManager's singleton instance by SkillId before any target is touched.
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// A calculated 12 yields -0.12 after negation and division, and every card starts from
		// this figure.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateCriticalDamage;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			// Adjusted from the card and _Skill.ePassiveType; the adjusted figure, not value, goes
			// to both later calls.
			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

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
