/*
 * Provides what every skill-effect class shares: empty ExecuteSkillEffect overloads to override,
 * and helpers that place an SKCardEffect on a target card's ListSKEffect. AddIncCardSkillEffect
 * and AddDecCardSkillEffect resolve clashes with an effect of the same kind and skill already on
 * the card. They then stack onto an add-on effect or append a new one, and use the ref flag to
 * tell the caller whether to apply the change. Subclasses scale values with
 * GetEffectValueByPassiveTypeSkill first and queue display entries with AddCardSkillEffect last.
 */
using System.Collections.Generic;

public class SK_Eff_Base
{
	public SK_Eff_Base()
	{
	}

	public virtual void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		return;
	}

	public virtual void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
		return;
	}

	public virtual void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		return;
	}

	/// <summary>
	/// Returns the effect that now carries the value, or null with EnableEffect false when an
	/// existing stronger effect wins. The checks run in order: passive duplicate, ranged item
	/// duplicate, then stack or create.
	/// </summary>
	public virtual SKCardEffect AddIncCardSkillEffect(ref bool EnableEffect, CardSkill _CardSkill, Card TargetCard, Skill SkillData, eSKEFFECT eEffect, float fValue, int nSkillLv)
	{
		EnableEffect = true;
		SKCardEffect result = null;

		if (TargetCard.ValidCreateSkill(SkillData) == false)
		{
			SKCardEffect Effect = TargetCard.GetPassiveSKCardEffect(eEffect, SkillData.Sk_ID);
			if (Effect != null)
			{
				// A stronger passive of the same skill is kept and refreshed, while an equal or
				// weaker one is removed and rebuilt below. For example, an existing 10 against a
				// new 15 is replaced, but an existing 20 survives.
				if (Effect.EffectValue > fValue)
				{
					Effect.SetEffectRefresh(SkillData, _CardSkill);
					EnableEffect = false;
					return result;
				}
				else
				{
					TargetCard.ListSKEffect.Remove(Effect);
				}
			}
		}

		if (IsRangeItemSkill(SkillData))
		{
			SKCardEffect Effect = TargetCard.GetItemSKCardEffect(eEffect, SkillData.Sk_ID);
			if (Effect != null)
			{
				// Unlike the passive branch, a stronger item effect is not refreshed.
				if (Effect.EffectValue > fValue)
				{
					EnableEffect = false;
					return result;
				}
				else
				{
					TargetCard.ListSKEffect.Remove(Effect);
				}
			}
		}


		SKCardEffect temp = TargetCard.IsHaveAddOnSkillEffect(SkillData, eEffect);
		if (temp != null)
		{
			// The stack call sets EnableEffect itself, so the add-on effect is returned even when
			// the flag comes back false.
			EnableEffect = TargetCard.SetSuperPositionSKEffect(_CardSkill, temp, fValue);
			result = temp;
		}
		else
		{
			SKCardEffect _SkEffect = new SKCardEffect();
			_SkEffect.SetSKCardEffect(_CardSkill, eEffect, fValue, nSkillLv, TargetCard, null);
			TargetCard.ListSKEffect.Add(_SkEffect);
			result = _SkEffect;
		}

		return result;
	}

	/// <summary>
	/// Mirror of AddIncCardSkillEffect for reductions, which carry negative values.
	/// </summary>
	public virtual SKCardEffect AddDecCardSkillEffect(ref bool EnableEffect, CardSkill _CardSkill, Card TargetCard, Skill SkillData, eSKEFFECT eEffect, float fValue, int nSkillLv)
	{
		EnableEffect = true;
		SKCardEffect result = null;

		if (TargetCard.ValidCreateSkill(SkillData) == false)
		{
			SKCardEffect Effect = TargetCard.GetPassiveSKCardEffect(eEffect, SkillData.Sk_ID);
			if (Effect != null)
			{
				if (Effect.EffectValue < fValue)	//EffectValue가 음수값을 사용하기때문에 비교 부등호가 일반과 반대이다. 예)-10, -20
				{
					Effect.SetEffectRefresh(SkillData, _CardSkill);
					EnableEffect = false;
					return result;
				}
				else
				{
					TargetCard.ListSKEffect.Remove(Effect);
				}
			}
		}

		if (IsRangeItemSkill(SkillData))
		{
			SKCardEffect Effect = TargetCard.GetItemSKCardEffect(eEffect, SkillData.Sk_ID);
			if (Effect != null)
			{
				// An existing -20 against a new -10 survives, while an existing -10 against a new
				// -20 is removed so the deeper cut replaces it.
				if (Effect.EffectValue < fValue)
				{
					EnableEffect = false;
					return result;
				}
				else
				{
					TargetCard.ListSKEffect.Remove(Effect);
				}
			}
		}


		SKCardEffect temp = TargetCard.IsHaveAddOnSkillEffect(SkillData, eEffect);
		if (temp != null)
		{
			EnableEffect = TargetCard.SetSuperPositionSKEffect(_CardSkill, temp, fValue);
			result = temp;
		}
		else
		{
			SKCardEffect _SkEffect = new SKCardEffect();
			_SkEffect.SetSKCardEffect(_CardSkill, eEffect, fValue, nSkillLv, TargetCard, null);
			TargetCard.ListSKEffect.Add(_SkEffect);
			result = _SkEffect;
		}

		return result;
	}

	/// <summary>
	/// Multiplies by one plus the card's rate for that passive type, so -10 with RateDebuffType 0.2
	/// gives -12. Other types and a null card return the value unchanged.
	/// </summary>
	public float GetEffectValueByPassiveTypeSkill(Card CardInfo, ePASSIVETYPE ePassive, float EffectValue)
	{
		if (CardInfo == null) { return EffectValue; }

		float result = EffectValue;
		if (ePassive == ePASSIVETYPE.STRENGTHEN)
		{
			result += result * CardInfo.RateStrengthenType;
		}
		else if (ePassive == ePASSIVETYPE.SUPPORT)
		{
			result += result * CardInfo.RateSupportType;
		}
		else if (ePassive == ePASSIVETYPE.DEBUFF)
		{
			result += result * CardInfo.RateDebuffType;
		}

		return result;
	}

	/// <summary>
	/// Returns false for ace, weather, job and love skills, and for max-HP increases that carry a
	/// passive or any listed ace condition. Returns true otherwise, including for every other
	/// effect.
	/// </summary>
	protected bool IsWeatherSkillInfluenceMaxHP(Skill SkillData, eSKEFFECT effect)
	{
		if (SkillData.Sk_Type == eSkType.ace ||
			SkillData.Sk_Type == eSkType.weather ||
			SkillData.Sk_Type == eSkType.job ||
			SkillData.Sk_Type == eSkType.love) { return false; }

		if (effect == eSKEFFECT.SK_Eff_IncRateMaxHP ||
		   effect == eSKEFFECT.SK_Eff_IncMaxHP)
		{
			for (int i = 0; i < SkillData.SkSkConditionInfoList.Length; i++)
			{
				SkConditionInfo Info = SkillData.SkSkConditionInfoList[i];
				switch ((eSKCONDITION)Info.Sk_condition)
				{
					case eSKCONDITION.SK_Con_Passive:
					case eSKCONDITION.SK_Con_Ace_Fire:
					case eSKCONDITION.SK_Con_Ace_Electric:
					case eSKCONDITION.SK_Con_Ace_Wind:
					case eSKCONDITION.SK_Con_Ace_Light:
					case eSKCONDITION.SK_Con_Ace_Dark:
					case eSKCONDITION.SK_Con_Ace_AllElement:
					case eSKCONDITION.SK_Con_Ace_TypePHY:
					case eSKCONDITION.SK_Con_Ace_TypeABI:
					case eSKCONDITION.SK_Con_Ace_TypeSPD:
					case eSKCONDITION.SK_Con_Ace_TypeINT:
					case eSKCONDITION.SK_Con_Ace_TypeBAL:
					case eSKCONDITION.SK_Con_Ace_TypeSUP:
					case eSKCONDITION.SK_Con_Ace_TypeALL:
					case eSKCONDITION.SK_Con_Ace_AllTypeElement:
						return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// True only for item skills aimed at one of the nine listed targets.
	/// </summary>
	protected bool IsRangeItemSkill(Skill SkillData)
	{
		if (SkillData.Sk_Type != eSkType.item) { return false; }

		eSKTARGET SkillTarget = (eSKTARGET)SkillData.Sk_Target_Section;
		switch (SkillTarget)
		{
			case eSKTARGET.SK_Tar_MyTeam:
			case eSKTARGET.SK_Tar_YourTeam:
			case eSKTARGET.SK_Tar_Owner:
			case eSKTARGET.SK_Tar_Enemy:
			case eSKTARGET.SK_Tar_AliveMyTeam:
			case eSKTARGET.SK_Tar_AliveYourTeam:
			case eSKTARGET.SK_Tar_AliveAllMyTeam:
			case eSKTARGET.SK_Tar_AliveAllYourTeam:
			case eSKTARGET.SK_Tar_All:
				return true;
		}

		return false;
	}

	protected void AddCardSkillEffect(Card CardInfo, eSKEFFECT eEffect, float fValue)
	{
		CardSkillEffect effect = new CardSkillEffect(eEffect, fValue);

		CardInfo.AddShowCardSkillEffect(effect);
	}

	/// <summary>
	/// Like the overload above, but queues nothing for a null effect or for one from an item or job
	/// skill.
	/// </summary>
	protected void AddCardSkillEffect(SKCardEffect CardEffect, Card CardInfo, eSKEFFECT eEffect, float fValue)
	{
		if (CardEffect == null) { return; }
		if (CardEffect.SkillType == eSkType.item) { return; }
		if (CardEffect.SkillType == eSkType.job) { return; }

		CardSkillEffect effect = new CardSkillEffect(eEffect, fValue);

		CardInfo.AddShowCardSkillEffect(effect);
	}
}
