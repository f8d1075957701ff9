/// <summary>
/// Plain data holder for a skill's id, count, level, creation time and ATB value; every property
/// defaults to zero.
/// </summary>
public class ActiveCountExeSkill
{
	public ActiveCountExeSkill()
	{
	}

    public int SkillId
    {
        get;
        set;
    }

    public int SkillCount
    {
        get;
        set;
    }

    public int SkillLevel
    {
        get;
        set;
    }

    public int CreateTime
    {
        get;
        set;
    }

    public int LiveATB
    {
        get;
        set;
    }
}
