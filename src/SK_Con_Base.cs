
/// <summary>
/// Condition classes that test a target card's element, character type or HP share. The element and
/// type variants pass only when Target is set and its character data matches one fixed value, while
/// the All variants always pass. OverHP and UnderHP compare HP divided by MaxHP against
/// ConditionValue read as a percent. They also offer the same test against a supplied card and
/// value for passive creation.
/// </summary>
public class SK_Con_Ace_AllElement : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Ace_AllTypeElement : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Ace_Dark : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.darkness)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_Electric : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_Fire : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.fire)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_Light : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.light)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_OverHP : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // Target is not null-checked here, so one must be set. ConditionValue 50 becomes 0.5, so a
        // card at 0.6 of its maximum passes; the comparison is inclusive, so exactly 0.5 also
        // passes.
        float CheckHP = (Target.HP / Target.MaxHP);
        float ConditionVal = ConditionValue * 0.01f;

        if (CheckHP >= ConditionVal)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is the same test as IsValidSkillEffect, but it takes the card and raw percent directly
    /// instead of Target and ConditionValue.
    /// </summary>
    public override bool IsValidCreatePassiveConditionValue(Card SkillCard, int conditionvalue)
    {
        float CheckHP = (SkillCard.HP / SkillCard.MaxHP);
        float ConditionVal = conditionvalue * 0.01f;

        if (CheckHP >= ConditionVal)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypeABI : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.ABI)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypeALL : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Ace_TypeBAL : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.BAL)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypeINT : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.INT)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypePHY : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.PHY)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypeSPD : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.SPD)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_TypeSUP : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Type == eChType.SUP)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_UnderHP : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // This is the mirror of OverHP: with ConditionValue 30, a ratio of 0.3 or lower passes. A
        // ratio of exactly 0.3 passes both OverHP and UnderHP.
        float CheckHP = (Target.HP / Target.MaxHP);
        float ConditionVal = ConditionValue * 0.01f;

        if (CheckHP <= ConditionVal)
        {
            return true;
        }
        return false;
    }

    public override bool IsValidCreatePassiveConditionValue(Card SkillCard, int conditionvalue)
    {
        float CheckHP = (SkillCard.HP / SkillCard.MaxHP);
        float ConditionVal = conditionvalue * 0.01f;

        if (CheckHP <= ConditionVal)
        {
            return true;
        }
        return false;
    }
}

public class SK_Con_Ace_Wind : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.wind)
        {
            return true;
        }
        return false;
    }
}
