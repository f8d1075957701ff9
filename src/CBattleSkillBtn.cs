/*
 * Holds a skill button that starts in its disabled look. UpdateSkillBtn returns early for the
 * rival player and changes nothing for any player, and IsValidSkill always returns false.
 */
using UnityEngine;

public class CBattleSkillBtn : MonoBehaviour
{
    public Transform m_ParentEnable;
    public Transform m_ParentDisable;

    void Awake()
    {
        m_ParentEnable.gameObject.SetActive(false);
        m_ParentDisable.gameObject.SetActive(true);
    }

    public void UpdateSkillBtn(User ActionOwner)
    {
        if (ActionOwner == Singleton<BattleInfo>.Instance.RivalPlayer)
            return;
    }

    bool IsValidSkill(User player, Card CardInfo)
    {
        return false;
    }
}
