/// <summary>
/// One condition slot of a Skill: the eSKCONDITION value (as int) and its value.
/// </summary>
public class SkConditionInfo
{
	public int Sk_condition;
	public int Sk_condition_value;
}
