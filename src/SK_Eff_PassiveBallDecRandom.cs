/// <summary>
/// Ability skill effect (BattleSkillManager.IsAbilitySkill); no battle rule of the client reads
/// it, so in a battle it does nothing and all behaviour comes from SK_Eff_Base.
/// </summary>
public class SK_Eff_PassiveBallDecRandom : SK_Eff_Base
{
	public SK_Eff_PassiveBallDecRandom()
	{
	}
}
