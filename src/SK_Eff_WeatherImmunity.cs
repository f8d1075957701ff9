using System.Collections.Generic;

/// <summary>
/// Makes a target immune to one weather skill: the effect value is that weather skill's id, which
/// BattleSkillManager.SetWeatherSkillTargetList compares against, so it is kept as it is.
/// </summary>
public class SK_Eff_WeatherImmunity : SK_Eff_Base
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
		float WeatherSkillId = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_WeatherImmunity;

		foreach (Card TargetCard in TargetList)
		{
			bool IsApplied = true;
			SKCardEffect CardEffect = AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, WeatherSkillId, SkillLv);
			if (IsApplied)
			{
				AddCardSkillEffect(CardEffect, TargetCard, EffectType, WeatherSkillId);
			}
		}
	}
}
