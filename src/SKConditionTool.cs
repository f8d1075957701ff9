/*
 * Defines skill trigger conditions. Each SK_Con_Base subclass holds the skill, target card, target
 * user and an integer value set through SetCondition, and overrides IsValidSkillEffect to decide
 * whether the skill's effect may apply. SetCondition has to run before any check, because the
 * overrides read Target and OwnerSkill. Several conditions fetch the skill from DBManager and
 * restrict only ace-type skills, which need a matching target ActionStatus; every other skill type
 * passes. Other conditions test goalkeeper status, ball ownership or the target's element, and
 * many accept every case, while the base class supplies defaults for the activation,
 * passive-creation and auto-play hooks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// =============================================================================================
/// ===================================== 발동 조건 스킬 클래스 ===================================
/// =============================================================================================
/// </summary>

/// <summary>
/// 발동 조건 기본 클래스
/// </summary>
public class SK_Con_Base
{
	/// <summary>
	/// Skill this condition belongs to; its SkillId is the key used to look up the skill type in
	/// DBManager.
	/// </summary>
	protected CardSkill OwnerSkill;
	/// <summary>
	/// Card whose state the overrides test, such as ActionStatus, IsGK or element; it is null until
	/// SetCondition runs.
	/// </summary>
	protected Card Target;
	protected User TargetUser;
	protected int ConditionValue;

	/// <summary>
	/// Stores all four values in one step, so a condition object is reusable by calling this again
	/// with new arguments before the next check.
	/// </summary>
	public void SetCondition(CardSkill _CardSkill, int nValue, Card targetCard, User targetUser)
	{
		OwnerSkill = _CardSkill;
		Target = targetCard;
		TargetUser = targetUser;
		ConditionValue = nValue;
	}

	/// <summary>
	/// Default check accepts every case, so a subclass that does not override it never blocks the
	/// effect.
	/// </summary>
	public virtual bool IsValidSkillEffect()
	{
		return true;
	}

	/// <summary>
	/// Default accepts every case, so effect creation is not restricted unless a subclass overrides
	/// this.
	/// </summary>
	public virtual bool IsCreateValidSkillEffect()
	{
		return true;
	}

	/// <summary>
	/// Default accepts activation for any battle card, whether or not it comes from a command.
	/// </summary>
	public virtual bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
	{
		return true;
	}

	/// <summary>
	/// Default accepts any card and condition value when a passive is created.
	/// </summary>
	public virtual bool IsValidCreatePassiveConditionValue(Card SkillCard, int conditionvalue)
	{
		return true;
	}

	/// <summary>
	/// Returns false by default, so no auto-play follows an active skill unless a subclass
	/// overrides this.
	/// </summary>
	public virtual bool IsAutoPlayAfterActiveSkill()
	{
		return false;
	}

	/// <summary>
	/// The default auto-play step only hides the active skill info panel.
	/// </summary>
	public virtual void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
	{
		BattlePanelManager.Instance.ShowActiveSkillInfo(false, null);
	}

	/// <summary>
	/// Leaves TargetList unchanged by default; an override adds cards to the list it receives by
	/// reference.
	/// </summary>
	public virtual void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
	{
	}
}

/// <summary>
/// 패스 성공 후
/// </summary>
public class SK_Con_Pass : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// The skill data is looked up on every call, using the owning skill's id.
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillId);

		// Only ace-type skills depend on the target's action; for example, a passive skill returns
		// true here even when the target just shot.
		if (MySkill.Sk_Type == eSkType.ace)
		{
			// A normal pass and a long pass both satisfy the condition.
			if (Target.ActionStatus == ACTIONSTATUS.PASS || Target.ActionStatus == ACTIONSTATUS.LONGPASS)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return true;
	}
}

/// <summary>
/// 골키퍼
/// </summary>
public class SK_Con_PositionGK : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// True only when the target card is a goalkeeper.
		return Target.IsGK;
	}
}

/// <summary>
/// 공격 성공 후
/// </summary>
public class SK_Con_Attack : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillId);

		// Same ace-only gate as the pass condition, but only ATTACK satisfies it.
		if (MySkill.Sk_Type == eSkType.ace)
		{
			if (Target.ActionStatus == ACTIONSTATUS.ATTACK)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return true;
	}
}

/// <summary>
/// 슈팅 성공 후
/// </summary>
public class SK_Con_Shoot : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillId);

		// Ace skills need SHOOT; other skill types pass.
		if (MySkill.Sk_Type == eSkType.ace)
		{
			if (Target.ActionStatus == ACTIONSTATUS.SHOOT)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return true;
	}
}

/// <summary>
/// 일반 공격 성공 후
/// </summary>
public class SK_Con_SuccessAttack : SK_Con_Base
{
	/// <summary>
	/// Accepts every case, as do the conditions below that simply return true.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 크리티컬 공격 성공 후
/// </summary>
public class SK_Con_CriticalAttack : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 일반 공격에 의해 공격받은후
/// </summary>
public class SK_Con_AttackedByAttack : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 슈팅에 의해 공격받은후
/// </summary>
public class SK_Con_AttackedByShoot : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 버티기에 의해 공격받은후
/// </summary>
public class SK_Con_AttackedBySteal : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 스틸 성공 후
/// </summary>
public class SK_Con_Steal : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		Skill MySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillId);

		// Ace skills need STEAL; other skill types pass.
		if (MySkill.Sk_Type == eSkType.ace)
		{
			if (Target.ActionStatus == ACTIONSTATUS.STEAL)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return true;
	}
}

/// <summary>
/// 공을 가지고 있는 카드
/// </summary>
public class SK_Con_BallOwnCard : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// Both sides are cast to object, so the comparison is by reference and only the exact Card
		// instance behind the ball owner's m_CardInfo matches; with no ball owner the result is
		// false.
		if (BattlePlayManager.Instance.BallOwnCard != null && (object)BattlePlayManager.Instance.BallOwnCard.m_CardInfo == (object)this.Target)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}

/// <summary>
/// 부활 후
/// </summary>
public class SK_Con_Revival : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 사망 후
/// </summary>
public class SK_Con_Died : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 패시브 들어간 후
/// </summary>
public class SK_Con_Passive : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 액티브 내려간 후
/// </summary>
public class SK_Con_EnableActiveSkill : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 확률적으로 스킬에 걸린후
/// </summary>
public class SK_Con_IncByTick : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 디버프 발동후
/// </summary>
public class SK_Con_HaveDebuff : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 게임 처음에 보너스 ATB 상승해주기
/// </summary>
public class SK_Con_StartBonusATB : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 피드백 1 - 조건 없음
/// </summary>
public class SK_Con_FeedBack1 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 피드백 2
/// </summary>
public class SK_Con_FeedBack2 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

/// <summary>
/// 반격 스킬
/// </summary>
public class SK_Con_CounterAttack : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}

public class SK_Con_Temp33 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// Needs a non-null target whose character element is electric; a null target returns false
		// instead of being dereferenced.
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp34 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// Same electric-element check as the previous condition.
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp35 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp36 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp37 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp38 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp39 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}

public class SK_Con_Temp40 : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// The electric-element check again; a null Target gives false.
		if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}

		return false;
	}
}
