/*
 * Registers a negated SK_Eff_DecALLAbility effect on each target through AddDecCardSkillEffect.
 * Once it is accepted, it calls CalcGameStats on the card, and no display entry is queued. Targets
 * come from SkillTarget when no list is given, and the User overload does nothing.
 */
using System.Collections.Generic;


public class SK_Eff_DecALLAbility : SK_Eff_Base
{
	public SK_Eff_DecALLAbility()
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
		ExeEffDecALLAbility(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecALLAbility(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		// Negated because reduction effects are stored as negative values, which
		// AddDecCardSkillEffect compares in reverse.
		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecALLAbility;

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
