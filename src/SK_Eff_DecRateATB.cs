/*
 * Lowers each target's ATB by a fraction of the 3000-point gauge rather than a flat amount, then
 * refreshes the panel gauge and queues a display entry. For passive and item skills the
 * MinInitATBRate floor applies. Targets at or below it are skipped, and results under it are
 * raised to it. Targets come from SkillTarget when no list is given.
 */
using System.Collections.Generic;


public class SK_Eff_DecRateATB : SK_Eff_Base
{
	public SK_Eff_DecRateATB()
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
		ExeEffDecreaseATB(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

		float EffectValue = -NumValCalculator.CalcSkillEffectValue(SkillData, index, _CardSkill.CardLevel, SkillLv);
		// Converts a percentage to a fraction, so 10 becomes -0.1.
		EffectValue /= 100.0f;
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecRateATB;

		foreach (Card Target in TargetList)
		{
			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);
			
			bool isOK = true;
			SKCardEffect effect = null;

			if ((SkillData.Sk_Type == eSkType.passive ||
				SkillData.Sk_Type == eSkType.item) )
			{
				float curValue = Target.ATB / 3000.0f;
				// A target already at the floor gets no effect at all, so nothing is registered or
				// shown for it.
				if (curValue <= BattlePlayManager.Instance.MinInitATBRate)
				{
					continue;
				}
			}

			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }

			// For example, -0.1 removes 300 ATB, and the cast truncates toward zero.
			float tempValue = 3000.0f * value;
			Target.ATB += (int)(tempValue);

			if ( (SkillData.Sk_Type == eSkType.passive ||
				SkillData.Sk_Type == eSkType.item) )
			{
				float curValue = Target.ATB / 3000.0f;
				// With MinInitATBRate 0.2, a gauge left at 450 is raised to 600.
				if (curValue <= BattlePlayManager.Instance.MinInitATBRate)
				{
					Target.ATB = (int)(3000.0f * BattlePlayManager.Instance.MinInitATBRate);
				}
			}

			User CardPlayer = Target.IsUserPlayerCard() == true ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

			if (CardPanelManager.Instance != null)
			{
				BattleCard card = CardPanelManager.Instance.GetBattleCard(CardPlayer, Target);
				if (card != null)
				{
					card.UpdateATB();
				}
			}

			AddCardSkillEffect(effect, Target, eEffect, value);
		}
	}
}
