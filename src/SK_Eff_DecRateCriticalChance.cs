/*
 * Applies type SK_Eff_DecRateCriticalChance to every card the skill targets. It starts from one
 * negative value and adjusts it for each card before registering it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateCriticalChance : SK_Eff_Base
{
	
	public SK_Eff_DecRateCriticalChance () : base()
	{
	}

	/// <summary>
	/// List-less entry point: the skill's own target selector fills the list, so callers need not
	/// pick targets.
	/// </summary>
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
		ExeEffDecreaseRateCriticalChance(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateCriticalChance(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// Negation comes before the division: 40 from the calculator gives -40, then -0.4.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateCriticalChance;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			// IsMaintained goes in as true and may come back false; only a true result lets
			// AddCardSkillEffect use this preValue.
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
