/*
 * Win-only condition that also filters which cards may use their active skill: IsSuccess needs
 * only a won stage, while IsValidActiveSkill tests the card's active skill against a set of skill
 * conditions chosen by condition_value1.
 */
using UnityEngine;

/// <summary>
/// 이김,
/// </summary>
public class ACTIVESKILL_WIN_NO : COLOSSEUMEXT_BASE{

	public override bool IsSuccess()
	{
		if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			return false;
		return true;
	}

	public override bool IsValidActiveSkill(Card CardInfo)
	{
		Skill skill = CardInfo.data.ActiveSkill;
		if(skill != null)
		{
			// Value 1 rejects skills with either shoot condition, 2 rejects either pass condition,
			// and 3 accepts only skills with one of the four; any other value, or a card with no
			// active skill, is accepted.
			if( condition_value1 == 1  )
			{
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveShoot ))
					return false;
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveMiddleShoot ))
					return false;
			}
			else if( condition_value1 == 2  )
			{
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActivePass ))
					return false;
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveLongPass ))
					return false;
			}
			else if( condition_value1 == 3  )
			{
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveShoot ))
					return true;
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveMiddleShoot ))
					return true;
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActivePass ))
					return true;
				if(BattleSkillManager.Instance.IsHaveConditionSkill(skill ,  eSKCONDITION.SK_Con_ActiveLongPass ))
					return true;

				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Always 0, unlike the base, which reports 1 on success.
	/// </summary>
	public override int GetCompleteValue()
	{
		return 0;
	}

}
