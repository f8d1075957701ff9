/*
 * Heals the cards a skill targets by a fraction of their MaxHP and updates their battle display.
 * The heal rate is computed once and reduced for repeated active-skill use on the caster's side.
 * Each card then scales it by its own receive-heal rate and passive type before
 * AddIncCardSkillEffect decides whether it applies. Applied cards get HP added, a refreshed panel,
 * a one-time recovery effect where allowed, and an AddCardSkillEffect record.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateHP : SK_Eff_Base
{
	public SK_Eff_IncRateHP()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncreaseRateHP(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncreaseRateHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float healRate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		healRate /= 100f;

        User user;
        // Picks the caster's side from the card that owns the skill, not from the targets.
        if (_CardSkill.CardInfo.IsUserPlayerCard())
        {
            user = Singleton<BattleInfo>.Instance.UserPlayer;
        }
        else
        {
            user = Singleton<BattleInfo>.Instance.RivalPlayer;
        }

		if (BattleSkillManager.Instance.IsActiveIncHPSkill(skillByID))
		{
			// Cuts the rate by the caster side's decrease rate and rounds to three places; e.g.
			// 0.2 with a decrease rate of 0.25 gives 0.15.
			healRate = (float)System.Math.Round((double)(healRate - healRate * user.GetActiveSkillCountDecRate()), 3);
		}
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateHP;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = healRate;
			// Adds the card's receive-heal bonus; 0.15 with RateReceiveHP 0.1 gives 0.165.
			effectValue += effectValue * target.RateReceiveHP;
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			bool isApplied = true;
			SKCardEffect sKCardEffect = null;
			sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
			if (!isApplied)
			{
				continue;
			}
			// The cast truncates, so MaxHP 1000 at 0.165 adds 165 HP.
			int incHP = (int)(target.MaxHP * effectValue);
			target.HP += incHP;

            User targetUser;
            if (target.IsUserPlayerCard())
            {
                targetUser = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                targetUser = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            User player = targetUser;

			// Panel work is skipped when no CardPanelManager exists, but HP has already changed by
			// then.
			if (CardPanelManager.Instance != null)
			{
				BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(player, target);
				if (battleCard != null)
				{
					battleCard.InitUpdateHP();
					SK_Con_Base sK_Con_Base = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skillByID, null);
					if (sKCardEffect != null && sKCardEffect.IsEffectShow)
					{
						// Non-active skills show the effect; active ones show it only with an
						// auto-play condition or when IsEffectActiveCountExecuteSkill allows it.
						if (skillByID.Sk_Type != eSkType.active || (eSkType.active == skillByID.Sk_Type && sK_Con_Base != null))
						{
							battleCard.ShowRecoverHPSkillEffect(eSKEFFECT, effectValue);
							// Clearing the flag keeps the same effect from being shown again.
							sKCardEffect.IsEffectShow = false;
						}
						else if (eSkType.active == skillByID.Sk_Type && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skillByID))
						{
							battleCard.ShowRecoverHPSkillEffect(eSKEFFECT, effectValue);
							sKCardEffect.IsEffectShow = false;
						}
					}
				}
			}
			AddCardSkillEffect(sKCardEffect, target, eSKEFFECT, effectValue);
		}
	}
}
