/// <summary>
/// Base of the round-tick effect an SKCardRoundTickEffect carries (Skill_RT_Effect).
/// </summary>
public class SK_RT_Eff_Base
{
}
