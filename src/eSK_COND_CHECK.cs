/// <summary>
/// How a skill's conditions combine (Skill.Sk_condition_check), as BattleSkillManager reads the
/// same field: 0 passes when any one condition holds, 1 only when all of them hold.
/// </summary>
public enum eSK_COND_CHECK
{
	OR = 0,
	AND = 1,
}
