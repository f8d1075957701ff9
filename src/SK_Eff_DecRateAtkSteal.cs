/*
 * Applies SK_Eff_DecRateAtkSteal to each targeted card as a negative value derived from the
 * skill's calculated effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateAtkSteal : SK_Eff_Base
{
	
	public SK_Eff_DecRateAtkSteal () : base()
	{
	}

	/// <summary>
	/// Entry point without a list: builds the targets through the skill's SkillTarget and forwards
	/// them.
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
		ExeEffDecreaseRateAtkSteal(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateAtkSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		// With a calculated 30 this gives -30, then -0.3, the same starting value for every card.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;

		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateAtkSteal;

		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			// The effect returned here is passed as preValue to AddCardSkillEffect, which runs
			// only while IsMaintained stays true.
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
