/*
 * Applies SK_Eff_DecRateCriticalResist to the cards chosen by a skill's SkillTarget, each
 * receiving its own adjusted copy of one negative value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateCriticalResist : SK_Eff_Base
{
	
	public SK_Eff_DecRateCriticalResist () : base()
	{
	}

	/// <summary>
	/// Builds the list and forwards it, so the list overload holds all the effect logic.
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
		ExeEffDecRateCriticalResist(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateCriticalResist  (CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// Example: 8 from the calculator gives -8 and then -0.08 as each card's starting value.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateCriticalResist;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, eType, EffectValue, SkillLv);
			
			// A false IsMaintained after AddDecCardSkillEffect means this card gets no
			// AddCardSkillEffect call; a true one passes its preValue on.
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
