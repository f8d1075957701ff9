/// <summary>
/// Fixed skill levels for skills that have no card level of their own (ace, weather, ...).
/// Skill levels start at 1; NumValCalculator gives 0 below that.
/// </summary>
public enum eSkillMaxLevel
{
	Skill_Max_1 = 1,
}
