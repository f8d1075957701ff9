/// <summary>
/// One effect slot of a Skill: the eSKEFFECT value (as int) and how its value grows with the skill
/// and card level.
/// </summary>
public class SkEffectInfo
{
	public int Sk_Effect;
	public float Sk_Effect_Value;
	public float Sk_Level_Growth;
	public float Sk_Card_Growth;
}
