/// <summary>
/// A skill at a level (the skills a spirit stone gives).
/// </summary>
public class SkillLevel
{
	public Skill SkillData;
	public int Level;
}
