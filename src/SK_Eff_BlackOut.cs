/*
 * Puts a positive black-out value on each target card whose IsGK is false. When registration
 * succeeds, it turns the value into ticks added to the card's BlackOutTick and then refreshes the
 * card's panel status. The context-only overload gathers targets from the skill's SkillTarget and
 * forwards them to the list overload, and the User overload does nothing.
 */
using System.Collections.Generic;


public class SK_Eff_BlackOut : SK_Eff_Base
{
	public SK_Eff_BlackOut()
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
		ExeEffBlackOut(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffBlackOut(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_BlackOut;

		foreach (Card Target in TargetList)
		{
			if (Target.IsGK) { continue; }

			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);

			bool isOK = true;
			SKCardEffect effect = null;
			effect = AddIncCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }


			if (BattlePlayManager.Instance != null)
			{
				// Ticks scale with the round tick length, and without a BattlePlayManager a fixed
				// 15 per unit is used, so a value of 2 gives 30 ticks. These are added to any
				// ticks already pending.
				Target.BlackOutTick += (int)(value * BattlePlayManager.Instance.IncRoundTick);
			}
			else
			{
				Target.BlackOutTick += (int)(value * 15.0f);
			}
			User CardPlayer = Target.IsUserPlayerCard() == true ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

			if (CardPanelManager.Instance != null)
			{
				BattleCard card = CardPanelManager.Instance.GetBattleCard(CardPlayer, Target);
				if (card != null)
				{
					card.UpdateStatus();
				}
			}
		}
	}
}
