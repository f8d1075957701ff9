/*
 * Registers a negated SK_Eff_DecAtkSteal effect on each target and queues its display entry. No
 * card field is changed directly, so the effect exists only in the card's ListSKEffect. Targets
 * come from SkillTarget when no list is given, and the User overload does nothing.
 */
using System.Collections.Generic;


public class SK_Eff_DecAtkSteal : SK_Eff_Base
{
	public SK_Eff_DecAtkSteal()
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
		return;
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffDecreaseAtkSteal(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseAtkSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecAtkSteal;

		foreach (Card Target in TargetList)
		{
			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);
			
			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			// When a stronger reduction already holds, nothing is registered or shown for this
			// target.
			if (isOK == false) { continue; }


			AddCardSkillEffect(effect, Target, eEffect, value);
		}
	}
}
