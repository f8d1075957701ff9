/*
 * Implements skill effects that drain a resource from target cards into the skill's own card or
 * side, plus a speed-stop effect and a goalkeeper damage bonus. Each class resolves its targets
 * through the skill's SkillTarget and forwards the list to a private routine. That routine reads
 * the skill from DBManager and computes a base value with NumValCalculator; most routines divide
 * it by 100 into a rate. For each target, the value is adjusted by passive type and registered
 * through AddIncCardSkillEffect or AddDecCardSkillEffect, and the target is skipped when the
 * registration is not applied. In the absorb effects, the amount actually drained is measured as a
 * before/after difference and summed, then given to the owner, whose battle card display refreshes
 * when a CardPanelManager exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 대상의 HP를 흡수
/// </summary>
public class SK_Eff_AbsorbHP : SK_Eff_Base
{
	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		// Builds the target list from the skill's target selector, then calls the list overload,
		// so both entry points share one routine.
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffAbsorbHP(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAbsorbHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		// Raw effect value from skill, index, card level and skill level; this effect uses it as a
		// flat HP amount and does not divide it by 100.
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AbsorbHP;
		int TotalAbsorbHP = 0;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);
			// Each earlier HP-draining hit on this card raises DecHPSkillCount, and the rate
			// returned for that count shrinks the drain: a base of 50 with a rate of 0.2 gives 40,
			// rounded to three decimals.
			float DecRate = BattlePlayManager.Instance.GetDecHPSkillCountDecRate(TargetCard.DecHPSkillCount);
			EffectValue = (float)Math.Round((double)(EffectValue - EffectValue * DecRate), 3);

			bool IsApplied = true;
			// Registers the effect on the target; when IsApplied comes back false, the target
			// neither loses HP nor adds to the total.
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (!IsApplied)
			{
				continue;
			}

			// Incremented only after the effect is applied, so refused hits do not reduce later
			// drains.
			TargetCard.DecHPSkillCount++;

			int BeforeHP = (int)TargetCard.HP;
			TargetCard.HP += -EffectValue;
			// This effect cannot take HP below 1.
			TargetCard.HP = Mathf.Max(1f, TargetCard.HP);
			int AfterHP = (int)TargetCard.HP;
			// Only HP actually lost is absorbed: a target at 30 HP hit for 40 drops to 1 and adds
			// 29, not 40.
			TotalAbsorbHP += BeforeHP - AfterHP;

			User TargetOwner = TargetCard.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
			if (CardPanelManager.Instance != null)
			{
				BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard(TargetOwner, TargetCard);
				if (TargetBattleCard != null)
				{
					TargetBattleCard.InitUpdateHP();
					TargetBattleCard.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_DecHP, -EffectValue);
					// After the battle card has shown the number itself, the stored effect is
					// marked so it is not shown a second time.
					CardEffect.IsEffectShow = false;
				}
			}

			AddCardSkillEffect(CardEffect, TargetCard, eSKEFFECT.SK_Eff_DecHP, -EffectValue);
		}

		// The owner gains exactly the summed HP the targets lost.
		_CardSkill.CardInfo.HP += TotalAbsorbHP;

		User SkillOwner = _CardSkill.CardInfo.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
		if (CardPanelManager.Instance != null)
		{
			BattleCard OwnerBattleCard = CardPanelManager.Instance.GetBattleCard(SkillOwner, _CardSkill.CardInfo);
			if (OwnerBattleCard != null)
			{
				OwnerBattleCard.InitUpdateHP();
				OwnerBattleCard.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_IncHP, TotalAbsorbHP);
			}
		}

		// Item skills skip the owner's recorded gain effect, although the HP has already been
		// added.
		if (MySkill.Sk_Type != eSkType.item)
		{
			AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncHP, (float)TotalAbsorbHP);
		}
	}
}

/// <summary>
/// 대상의 ATB를 비율로 흡수
/// </summary>
public class SK_Eff_AbsorbRateATB : SK_Eff_Base
{
	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		// Same target resolution as the flat HP absorb.
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffAbsorbRateATB(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAbsorbRateATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		// Turns the table value into a rate: 20 becomes 0.2.
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AbsorbRateATB;
		int TotalAbsorbATB = 0;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			// 패시브, 아이템은 최소 ATB 비율 이하의 대상에게 적용하지 않는다
			if (MySkill.Sk_Type == eSkType.passive || MySkill.Sk_Type == eSkType.item)
			{
				// ATB is compared as a fraction of 3000; for passive and item skills, a target
				// already at or below the minimum rate is skipped before the effect is registered.
				if (TargetCard.ATB / 3000f <= BattlePlayManager.Instance.MinInitATBRate)
				{
					continue;
				}
			}

			bool IsApplied = true;
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (!IsApplied)
			{
				continue;
			}

			// The drain is a share of the full 3000 scale, not of the target's current ATB: a rate
			// of 0.2 always removes 600.
			int DecATB = (int)(3000f * EffectValue);
			int BeforeATB = TargetCard.ATB;
			TargetCard.ATB += -DecATB;
			int AfterATB = TargetCard.ATB;
			// The difference is taken before the floor below, so the total counts the full drain
			// even when the target's ATB is then raised back to the minimum.
			TotalAbsorbATB += BeforeATB - AfterATB;

			if (MySkill.Sk_Type == eSkType.passive || MySkill.Sk_Type == eSkType.item)
			{
				if (TargetCard.ATB / 3000f <= BattlePlayManager.Instance.MinInitATBRate)
				{
					// For passive and item skills, the target's ATB is restored to the minimum
					// rate times 3000.
					TargetCard.ATB = (int)(3000f * BattlePlayManager.Instance.MinInitATBRate);
				}
			}

			User TargetOwner = TargetCard.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
			if (CardPanelManager.Instance != null)
			{
				BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard(TargetOwner, TargetCard);
				if (TargetBattleCard != null)
				{
					TargetBattleCard.UpdateATB();
				}
			}

			AddCardSkillEffect(CardEffect, TargetCard, eSKEFFECT.SK_Eff_DecRateATB, -EffectValue);
		}

		// 패시브, 아이템은 최대 ATB 비율 이상이면 흡수하지 않는다
		if (MySkill.Sk_Type == eSkType.passive || MySkill.Sk_Type == eSkType.item)
		{
			// If the owner is already at or above the maximum rate, the routine returns here; the
			// targets keep their loss, but the owner gains nothing and no owner effect is
			// recorded.
			if (_CardSkill.CardInfo.ATB / 3000f >= BattlePlayManager.Instance.MaxInitATBRate)
			{
				return;
			}
		}

		SKCardEffect OwnerEffect = new SKCardEffect();
		// The owner's effect stores the rate BaseValue, not the absorbed amount.
		OwnerEffect.SetSKCardEffect(_CardSkill, EffectType, BaseValue, SkillLv, _CardSkill.CardInfo, null);
		OwnerEffect.IsEffectShow = true;
		_CardSkill.CardInfo.ListSKEffect.Add(OwnerEffect);

		_CardSkill.CardInfo.ATB += TotalAbsorbATB;

		if (MySkill.Sk_Type == eSkType.passive || MySkill.Sk_Type == eSkType.item)
		{
			if (_CardSkill.CardInfo.ATB / 3000f >= BattlePlayManager.Instance.MaxInitATBRate)
			{
				// Caps the owner's ATB at the maximum rate for passive and item skills.
				_CardSkill.CardInfo.ATB = (int)(3000f * BattlePlayManager.Instance.MaxInitATBRate);
			}
		}

		User SkillOwner = _CardSkill.CardInfo.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
		if (CardPanelManager.Instance != null)
		{
			BattleCard OwnerBattleCard = CardPanelManager.Instance.GetBattleCard(SkillOwner, _CardSkill.CardInfo);
			if (OwnerBattleCard != null)
			{
				OwnerBattleCard.UpdateATB();
			}
		}

		if (MySkill.Sk_Type != eSkType.item)
		{
			// Recorded as a rate on the 3000 scale: 600 absorbed ATB is recorded as 0.2.
			AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncRateATB, TotalAbsorbATB / 3000f);
		}
	}
}

/// <summary>
/// 대상의 ATK를 비율로 흡수
/// </summary>
public class SK_Eff_AbsorbRateATK : SK_Eff_Base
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
		ExeEffAbsorbRateATK(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAbsorbRateATK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		// Rate of the target's ATK: 15 becomes 0.15.
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AbsorbRateATK;
		int TotalAbsorbATK = 0;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (!IsApplied)
			{
				continue;
			}

			// The steal is a truncated share of the target's current ATK: 0.15 of 333 gives 49.
			int StealATK = (int)(TargetCard.ATK * EffectValue);
			int BeforeATK = TargetCard.ATK;

			User TargetOwner = TargetCard.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

			SKCardEffect StealEffect = new SKCardEffect();
			// The loss is stored as a negative DecAtkSteal effect on the target's effect list; ATK
			// is not written directly.
			StealEffect.SetSKCardEffect(_CardSkill, eSKEFFECT.SK_Eff_DecAtkSteal, -StealATK, SkillLv, TargetCard, TargetOwner);
			TargetCard.ListSKEffect.Add(StealEffect);

			int AfterATK = TargetCard.ATK;
			// The total uses the change TargetCard.ATK reports across adding that effect, not
			// StealATK itself.
			TotalAbsorbATK += BeforeATK - AfterATK;

			AddCardSkillEffect(CardEffect, TargetCard, eSKEFFECT.SK_Eff_DecRateAtkSteal, -EffectValue);
		}

		SKCardEffect OwnerEffect = new SKCardEffect();
		// The owner receives the summed amount as its own IncAtkSteal effect, tied to the skill's
		// Owner user.
		OwnerEffect.SetSKCardEffect(_CardSkill, eSKEFFECT.SK_Eff_IncAtkSteal, TotalAbsorbATK, SkillLv, _CardSkill.CardInfo, _CardSkill.Owner);
		OwnerEffect.IsEffectShow = true;
		_CardSkill.CardInfo.ListSKEffect.Add(OwnerEffect);

		if (MySkill.Sk_Type != eSkType.item)
		{
			AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncAtkSteal, (float)TotalAbsorbATK);
		}
	}
}

/// <summary>
/// 대상의 최대 HP 비율만큼 HP를 흡수
/// </summary>
public class SK_Eff_AbsorbRateHP : SK_Eff_Base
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
		ExeEffAbsorbRateHP(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAbsorbRateHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		// Rate of the target's maximum HP: 10 becomes 0.1.
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AbsorbRateHP;
		int TotalAbsorbHP = 0;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);
			float DecRate = BattlePlayManager.Instance.GetDecHPSkillCountDecRate(TargetCard.DecHPSkillCount);
			// Same reduction for repeated HP drains as the flat HP absorb, applied to the rate.
			EffectValue = (float)Math.Round((double)(EffectValue - EffectValue * DecRate), 3);

			bool IsApplied = true;
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (!IsApplied)
			{
				continue;
			}

			TargetCard.DecHPSkillCount++;

			// The drain scales with MaxHP, not current HP: 0.1 of 1000 MaxHP removes 100, and the
			// target is still floored at 1 HP.
			int DecHP = (int)(TargetCard.MaxHP * EffectValue);
			int BeforeHP = (int)TargetCard.HP;
			TargetCard.HP += -DecHP;
			TargetCard.HP = Mathf.Max(1f, TargetCard.HP);
			int AfterHP = (int)TargetCard.HP;
			TotalAbsorbHP += BeforeHP - AfterHP;

			User TargetOwner = TargetCard.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
			if (CardPanelManager.Instance != null)
			{
				BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard(TargetOwner, TargetCard);
				if (TargetBattleCard != null)
				{
					TargetBattleCard.InitUpdateHP();
					TargetBattleCard.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_DecRateHP, -EffectValue);
					CardEffect.IsEffectShow = false;
				}
			}

			// The target's record holds the negative rate, not the HP amount removed.
			AddCardSkillEffect(CardEffect, TargetCard, eSKEFFECT.SK_Eff_DecRateHP, -EffectValue);
		}

		// The owner gains the summed HP actually lost, as in the flat absorb.
		_CardSkill.CardInfo.HP += TotalAbsorbHP;

		User SkillOwner = _CardSkill.CardInfo.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
		if (CardPanelManager.Instance != null)
		{
			BattleCard OwnerBattleCard = CardPanelManager.Instance.GetBattleCard(SkillOwner, _CardSkill.CardInfo);
			if (OwnerBattleCard != null)
			{
				OwnerBattleCard.InitUpdateHP();
				OwnerBattleCard.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_IncHP, TotalAbsorbHP);
			}
		}

		if (MySkill.Sk_Type != eSkType.item)
		{
			AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncHP, (float)TotalAbsorbHP);
		}
	}
}

/// <summary>
/// 상대 팀의 기세를 흡수
/// </summary>
public class SK_Eff_AbsorbSpirits : SK_Eff_Base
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
		ExeEffAbsorbSpirits(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAbsorbSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		// Rate form of the table value; it is turned back into points per target below.
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AbsorbSpirits;
		int TotalAbsorbSpirits = 0;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (!IsApplied)
			{
				continue;
			}

			// Spirits belong to the user, not the card, so several targets on the same side each
			// drain that one user again.
			User TargetOwner = TargetCard.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

			// Turns the rate back into whole points: 0.15 drains 15 BattleSpirits from the
			// target's owner.
			int DecSpirits = (int)(EffectValue * 100f);
			int BeforeSpirits = TargetOwner.BattleSpirits;
			TargetOwner.BattleSpirits += -DecSpirits;
			int AfterSpirits = TargetOwner.BattleSpirits;
			TotalAbsorbSpirits += BeforeSpirits - AfterSpirits;

			AddCardSkillEffect(CardEffect, TargetCard, eSKEFFECT.SK_Eff_DecRateSpirits, -EffectValue);
		}

		User SkillOwner = _CardSkill.CardInfo.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
		// The skill owner's user gains the summed drop measured from the targets' owners.
		SkillOwner.BattleSpirits += TotalAbsorbSpirits;

		SKCardEffect OwnerEffect = new SKCardEffect();
		OwnerEffect.SetSKCardEffect(_CardSkill, EffectType, BaseValue, SkillLv, _CardSkill.CardInfo, null);
		OwnerEffect.IsEffectShow = true;
		_CardSkill.CardInfo.ListSKEffect.Add(OwnerEffect);

		if (MySkill.Sk_Type != eSkType.item)
		{
			// Recorded as a rate again: 30 absorbed points become 0.3.
			AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncRateSpirits, TotalAbsorbSpirits / 100f);
		}
	}
}

/// <summary>
/// 행동 속도 정지
/// </summary>
public class SK_Eff_ActionSpeedZero : SK_Eff_Base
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
		ExeEffActionSpeedZero(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffActionSpeedZero(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		// The value is negated before conversion, so the effect is stored as a decrease: 100
		// becomes -1.0.
		float BaseValue = -NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_ActionSpeedZero;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			// Registers through the decreasing-effect path, unlike the absorb effects, which use
			// AddIncCardSkillEffect.
			SKCardEffect CardEffect = base.AddDecCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (IsApplied)
			{
				// The recorded value is fixed at -1 whatever the computed rate.
				AddCardSkillEffect(CardEffect, TargetCard, EffectType, -1f);
			}
		}
	}
}

/// <summary>
/// 골키퍼에게 주는 데미지 비율 증가
/// </summary>
public class SK_Eff_AddIncRateDamageToGK : SK_Eff_Base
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
		ExeEffAddDamageToGK(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffAddDamageToGK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float BaseValue = NumValCalculator.CalcSkillEffectValue(MySkill, index, _CardSkill.CardLevel, SkillLv);
		// Converted to a rate, so 25 becomes 0.25; each accepting target records that
		// passive-adjusted rate unchanged.
		BaseValue /= 100f;
		eSKEFFECT EffectType = eSKEFFECT.SK_Eff_AddIncRateDamageToGK;

		foreach (Card TargetCard in TargetList)
		{
			float EffectValue = GetEffectValueByPassiveTypeSkill(TargetCard, MySkill.ePassiveType, BaseValue);

			bool IsApplied = true;
			SKCardEffect CardEffect = base.AddIncCardSkillEffect(ref IsApplied, _CardSkill, TargetCard, MySkill, EffectType, EffectValue, SkillLv);
			if (IsApplied)
			{
				AddCardSkillEffect(CardEffect, TargetCard, EffectType, EffectValue);
			}
		}
	}
}
