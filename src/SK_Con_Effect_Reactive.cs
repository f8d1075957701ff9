/*
 * Condition markers for reactive skills, named for battle events such as acting, attacking, being
 * attacked, blocking and dying. Each class overrides only IsValidSkillEffect and returns true, so
 * the effect check never blocks these skills.
 */
using UnityEngine;


public class SK_Con_AtAction : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtAttack : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtAttackAttackedToYou : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}


public class SK_Con_AtAttackToMe : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtAttackToYou : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtAttacked : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}


public class SK_Con_AtAttackedToMe : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtAttackedToYou : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtBlock : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

}

public class SK_Con_AtShootAttackedToYou : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtStealAttackedToYou : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_AtYouDie : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}
