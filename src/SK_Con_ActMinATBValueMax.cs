using UnityEngine;

/// <summary>
/// Active skill condition checked when the skill's effects are applied (not when the skill is
/// chosen, so the skill stays usable and its effect icons are shown in the card scene). It caps the
/// minimum ATB a card starts its gauge at: a target whose strongest MinATB value (Card.MinRateATB,
/// a fraction of the full gauge) has already reached ConditionValue percent gets no more.
/// </summary>
public class SK_Con_ActMinATBValueMax : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // ConditionValue is a percentage: 50 becomes 0.5. A null Target fails instead of throwing.
        if (Target != null && Target.MinRateATB < ConditionValue * 0.01f)
        {
            return true;
        }
        return false;
    }
}
