/// <summary>
/// Skill.Sk_skill_addon: NONE never stacks on an effect already on the card; SUPER_POSITION
/// stacks onto it.
/// </summary>
public enum eSkillAddon
{
	NONE = 0,
	SUPER_POSITION = 1,
}
