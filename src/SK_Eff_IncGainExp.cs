/*
 * Defines an effect class whose only member is an empty constructor.
 */
using UnityEngine;

public class SK_Eff_IncGainExp : SK_Eff_Base
{
    public SK_Eff_IncGainExp()
    {
    }
}
