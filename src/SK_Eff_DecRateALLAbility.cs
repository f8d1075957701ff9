/*
 * Registers a negated SK_Eff_DecRateALLAbility effect on each target and, once it is accepted,
 * calls CalcGameStats on the card. No display entry is queued. Targets come from SkillTarget when
 * no list is given, and the User overload does nothing.
 */
using System.Collections.Generic;


public class SK_Eff_DecRateALLAbility : SK_Eff_Base
{
	public SK_Eff_DecRateALLAbility()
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
		ExeEffDecRateALLAbility(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateALLAbility(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		// The computed value is a percentage turned into a fraction before passive-type scaling,
		// so 15 becomes -0.15 after negation.
		EffectValue /= 100.0f;
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecRateALLAbility;
		
		foreach (Card Target in TargetList)
		{
			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);
			
			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }

			Target.CalcGameStats();
		}
	}
}
