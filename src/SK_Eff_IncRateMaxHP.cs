/*
 * Raises MaxHP of the cards a skill targets by a rate and resets each card's HP to the HP fraction
 * it had before the effect was added. The rate is scaled to a fraction, then grown by the card's
 * receive-HP bonus, with or without weather influence, and by its passive type. It is then handed
 * to AddIncCardSkillEffect. Applied cards get their HP reset, a refreshed panel, an optional
 * one-time recovery effect, and an AddCardSkillEffect record.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateMaxHP : SK_Eff_Base
{
	public SK_Eff_IncRateMaxHP()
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
		ExeEffIncreaseRateMaxHP(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncreaseRateMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		rate /= 100f;
		float hpRate = 0f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateMaxHP;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			// When weather skills count toward MaxHP, the full RateReceiveHP applies; otherwise
			// the rate that leaves weather out is used. For example, 0.1 with a 0.2 bonus gives
			// 0.12.
			if (IsWeatherSkillInfluenceMaxHP(skillByID, eSKEFFECT))
			{
				effectValue += effectValue * target.RateReceiveHP;
			}
			else
			{
				effectValue += effectValue * target.RateReceiveHPExceptWeatherInfluence;
			}
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			// Read before AddIncCardSkillEffect so the earlier HP fraction survives the call.
			hpRate = target.HPRate;
			bool isApplied = true;
			SKCardEffect sKCardEffect = null;
			sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
			if (!isApplied)
			{
				continue;
			}
			// For example, HPRate 0.5 and MaxHP 1200 give HP 600; the floor of 1 keeps the card
			// from dropping to zero.
			target.HP = Mathf.Max(1f, target.MaxHP * hpRate);

            User user;
            if (target.IsUserPlayerCard())
            {
                user = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                user = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            User player = user;

			if (CardPanelManager.Instance != null)
			{
				BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(player, target);
				if (battleCard != null)
				{
					battleCard.InitUpdateHP();
					SK_Con_Base sK_Con_Base = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skillByID, null);
					if (sKCardEffect != null && sKCardEffect.IsEffectShow)
					{
						// Non-active skills show the recovery effect; active ones need an
						// auto-play condition or IsEffectActiveCountExecuteSkill to be true.
						if (skillByID.Sk_Type != eSkType.active || (eSkType.active == skillByID.Sk_Type && sK_Con_Base != null))
						{
							battleCard.ShowRecoverHPSkillEffect(eSKEFFECT, effectValue);
							// Cleared so this effect instance is shown only once.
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
