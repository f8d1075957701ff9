using System.Collections.Generic;

/// <summary>
/// Records a rate of the damage a target deals that comes back to it as HP (Card.RecoverHPByDamage).
/// </summary>
public class SK_Eff_RecoveryHPByDamage : SK_Eff_Base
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
		// The table value is a percentage; 30 becomes 0.3 of the dealt damage.
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv) / 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_RecoveryHPByDamage;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			SKCardEffect CardEffect = AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (IsApplied)
			{
				AddCardSkillEffect(CardEffect, TargetCard, EffectType, EffectValue);
			}
		}
	}
}
