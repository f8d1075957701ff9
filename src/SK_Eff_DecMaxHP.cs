/*
 * Lowers maximum HP by registering a negated effect on each living target, then moves current HP
 * by the same change in MaxHP, keeping it at least 1. It then refreshes the card panel, plays the
 * effect once while IsEffectShow is set, and queues a display entry. Targets come from SkillTarget
 * when no list is given.
 */
using System.Collections.Generic;


public class SK_Eff_DecMaxHP : SK_Eff_Base
{
	public SK_Eff_DecMaxHP()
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
		ExeEffDecreaseMaxHP(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		float beforeValue = 0, afterValue = 0;
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecMaxHP;

		foreach (Card Target in TargetList)
		{
			if (Target.IsDie()) { continue; }


			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);

			// MaxHP is read before and after registration, and their difference, not the value
			// itself, moves HP. This way the HP shift matches whatever change in MaxHP the
			// registration produced.
			beforeValue = Target.MaxHP;
			
			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }

			afterValue = Target.MaxHP;
			// For example, MaxHP falling from 1000 to 900 with HP 950 leaves HP at 850, while HP
			// 50 would be held at 1.
			Target.HP += afterValue - beforeValue;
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
						// Non-active skills always show the effect, while active ones need an
						// auto-play condition or a passing IsEffectActiveCountExecuteSkill check.
						// Clearing IsEffectShow stops a repeat.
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
