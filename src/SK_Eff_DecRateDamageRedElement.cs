/*
 * Applies SK_Eff_DecRateDamageRedElement to each card the skill targets, using a negative value
 * computed from the skill, the card skill's CardLevel and SkillLv.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDamageRedElement : SK_Eff_Base
{
	
	public SK_Eff_DecRateDamageRedElement () : base()
	{
	}

	/// <summary>
	/// Entry point that lets the skill choose its own targets before the list overload runs.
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
		ExeEffDecRateDamageRedElement(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateDamageRedElement(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// A calculated 22 turns into -22, then -0.22, before any per-card adjustment.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;
		
		eSKEFFECT eType = eSKEFFECT.SK_Eff_DecRateDamageRedElement;
		
		foreach (Card c in TargetList)
		{
			float EffectValue = value;

			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;
			
			SKCardEffect preValue = null;
			// AddDecCardSkillEffect may report through IsMaintained that nothing more should
			// happen; otherwise its returned preValue and the adjusted value go to
			// AddCardSkillEffect.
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
