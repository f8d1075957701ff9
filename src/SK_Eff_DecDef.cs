/*
 * Registers a negated SK_Eff_DecDef effect on each target and queues its display entry. No stat is
 * written here, so the value lives only in the effect added to the card's ListSKEffect. Targets
 * come from SkillTarget when no list is given, and the User overload does nothing.
 */
using System.Collections.Generic;


public class SK_Eff_DecDef : SK_Eff_Base
{
	public SK_Eff_DecDef()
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
		ExeEffDecreaseDef(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseDef(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecDef;
		
		foreach (Card Target in TargetList)
		{
			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);
			
			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			// A refused registration, where a stronger reduction is already present, also skips
			// the display entry.
			if (isOK == false) { continue; }


			AddCardSkillEffect(effect, Target, eEffect, value);
		}
	}
}
