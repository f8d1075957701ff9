/*
 * Lowers a rate of type SK_Eff_DecRateAtk on the skill's targets by a negative value that all of
 * them share, adjusted for each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateAtk : SK_Eff_Base
{
	
	public SK_Eff_DecRateAtk () : base()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		// Filled by the target selector through ref and then handed to the list overload, so both
		// entry points share one path.
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffDecreaseRateAtk(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateAtk(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// Negated, then scaled: a result of 15 gives a value of -0.15. An empty target list still
		// costs this lookup and calculation.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;

		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateAtk;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
			// IsMaintained starts true and only AddDecCardSkillEffect can clear it; when it is
			// cleared, AddCardSkillEffect is skipped for this card.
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
