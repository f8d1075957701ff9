using System.Collections.Generic;

/// <summary>
/// Lowers the damage a target takes by a rate for each card it faces (Card.PerPersonDecRateDamage
/// multiplies it by TargetCount). Stored negative like SK_Eff_DecRateDamageToMe.
/// </summary>
public class SK_Eff_PerPersonDecRateDamage : SK_Eff_Base
{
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
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		// A calculated 5 becomes -0.05 per faced card.
		float BaseValue = -NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv) / 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_PerPersonDecRateDamage;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			SKCardEffect CardEffect = AddDecCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (IsApplied)
			{
				AddCardSkillEffect(CardEffect, TargetCard, EffectType, -EffectValue);
			}
		}
	}
}
