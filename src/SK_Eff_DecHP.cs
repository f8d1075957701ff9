/*
 * Deals non-lethal damage to each living target. The negated value is scaled by the target's
 * passive-type rate and then weakened by how many HP reductions the target has already taken. It
 * is registered as an effect and subtracted from HP, with a floor of 1. When the card panel
 * exists, it refreshes HP, plays the effect once while IsEffectShow is set, and finally queues a
 * display entry.
 */
using System;
using System.Collections.Generic;


public class SK_Eff_DecHP : SK_Eff_Base
{
	public SK_Eff_DecHP()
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
		ExeEffDecreaseHP(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecHP;

		foreach (Card Target in TargetList)
		{
			if (Target.IsDie()) { continue; }


			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);


			// Repeated hits get weaker: with a value of -100 and a rate of 0.25, the result is
			// -75, rounded to three decimals.
			float rate = BattlePlayManager.Instance.GetDecHPSkillCountDecRate(Target.DecHPSkillCount);
			value = (float)Math.Round(value - (value * rate), 3);

			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }

			// Counted only after the effect is accepted, so refused reductions do not weaken later
			// ones.
			Target.DecHPSkillCount++;

			Target.HP += value;
			// HP never drops below 1 through this effect.
			Target.HP = UnityEngine.Mathf.Max(1.0f, Target.HP);
			User CardPlayer = Target.IsUserPlayerCard() == true ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

			if (CardPanelManager.Instance != null)
			{
				BattleCard card = CardPanelManager.Instance.GetBattleCard(CardPlayer, Target);
				if (card != null)
				{
					card.InitUpdateHP();
					SK_Con_Base autoSkillType = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(SkillData, null);
					if (effect != null && effect.IsEffectShow == true)
					{
						// Non-active skills always show the effect, while active skills show it
						// only with an auto-play condition or when IsEffectActiveCountExecuteSkill
						// agrees. Clearing IsEffectShow stops a stacked effect from replaying.
						if (SkillData.Sk_Type != eSkType.active || (SkillData.Sk_Type == eSkType.active && autoSkillType != null))
						{
							card.ShowRecoverHPSkillEffect(eEffect, value);
							effect.IsEffectShow = false;
						}
						else if (SkillData.Sk_Type == eSkType.active && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(SkillData) == true)
						{
							card.ShowRecoverHPSkillEffect(eEffect, value);
							effect.IsEffectShow = false;
						}
					}
				}
			}

			AddCardSkillEffect(effect, Target, eEffect, value);
		}
	}
}
