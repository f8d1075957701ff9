/*
 * Holds one skill effect and its value, tagged with the current action index at creation.
 */
using UnityEngine;

public class CardSkillEffect
{
    public eSKEFFECT m_eEffect;
    public float m_fValue;
    public bool m_bShowed;
    public int m_ActionIndex;

    public CardSkillEffect(eSKEFFECT eEffect, float fValue)
    {
        m_eEffect = eEffect;
        m_fValue = fValue;
        // Uses 0 when there is no manager instance.
        m_ActionIndex = BattleSkillManager.Instance ? BattleSkillManager.Instance.ActionIndex : 0;
    }
}
