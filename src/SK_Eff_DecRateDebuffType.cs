/*
 * Applies SK_Eff_DecRateDebuffType to a skill's targets through AddDecCardSkillEffect alone. Each
 * card gets the shared negative value, adjusted for that card. Unlike the effects that follow up
 * with AddCardSkillEffect, no second call is made.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateDebuffType : SK_Eff_Base
{
	
	public SK_Eff_DecRateDebuffType () : base()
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
		ExeEffDecreaseRateDebuffType(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateDebuffType(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		
		// A calculated 5 becomes -0.05.
		float value = - NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardLevel, SkillLv);
		value = value/100;

		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_DecRateDebuffType;

		foreach (Card c in TargetList) 
		{
			float EffectValue = value;

			// Adjusted for this card from its ePassiveType before the single call below.
			EffectValue = GetEffectValueByPassiveTypeSkill(c, _Skill.ePassiveType, EffectValue);

			bool IsMaintained = true;

			SKCardEffect preValue = null;
			// The returned SKCardEffect is kept in preValue but is not passed anywhere else in
			// this method.
			preValue = AddDecCardSkillEffect(ref IsMaintained, _CardSkill, c, _Skill, EffectType, EffectValue, SkillLv);

			if (IsMaintained == false) 
			{
				continue;
			}
		}
	}
}
