/// <summary>
/// One added option of a spirit stone: the option's skill id (0 = empty slot) and its value, which
/// is the level of that skill.
/// </summary>
public class StoneOption
{
	public int ID;
	public int Value;

	public StoneOption(int id, int value)
	{
		ID = id;
		Value = value;
	}
}
