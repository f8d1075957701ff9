/*
 * Lowers each target's ATB by a flat negative amount after registering the reduction, then
 * refreshes the panel gauge and queues a display entry. For passive and item skills, ATB is read
 * as a fraction of 3000 with a floor at MinInitATBRate. Targets already at or under that floor are
 * skipped, and results below it are raised back to it. Targets come from SkillTarget when no list
 * is given.
 */
using System.Collections.Generic;


public class SK_Eff_DecATB : SK_Eff_Base
{
	public SK_Eff_DecATB()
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
		eSKEFFECT eEffect = eSKEFFECT.SK_Eff_DecATB;

		foreach (Card Target in TargetList)
		{
			float value = EffectValue;
			value = GetEffectValueByPassiveTypeSkill(Target, SkillData.ePassiveType, value);
			
			bool isOK = true;
			SKCardEffect effect = null;

			if ( (SkillData.Sk_Type == eSkType.passive ||
				 SkillData.Sk_Type == eSkType.item) )
			{
				// With MinInitATBRate 0.2 the floor is 600, so a target at 600 or less is skipped
				// before any effect is registered.
				float curValue = Target.ATB / 3000.0f;
				if (curValue <= BattlePlayManager.Instance.MinInitATBRate)
				{
					continue;
				}
			}

			effect = AddDecCardSkillEffect(ref isOK, _CardSkill, Target, SkillData, eEffect, value, SkillLv);
			if (isOK == false) { continue; }

			// The cast truncates toward zero, so a value of -12.7 removes 12.
			Target.ATB += (int)(value);


			if ((SkillData.Sk_Type == eSkType.passive ||
				SkillData.Sk_Type == eSkType.item) )
			{
				float CurValue = Target.ATB / 3000.0f;
				// For example, ATB 700 with a value of -300 gives 400, which is raised back to
				// 600; active skills are not clamped.
				if (CurValue <= BattlePlayManager.Instance.MinInitATBRate)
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
