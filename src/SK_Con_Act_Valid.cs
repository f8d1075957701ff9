

/// <summary>
/// Condition whose effect check always passes and whose active check requires an active skill with
/// a reachable target. For an owner-target skill, the owner needs more than one live card and a
/// valid pass target. For an enemy-target skill, the enemy needs at least one live card. Any other
/// target section passes.
/// </summary>
public class SK_Con_Act_Valid : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        if (BattleSkillCard.m_CardInfo.data.ActiveSkill == null)
            return false;

        Skill SkillData = BattleSkillCard.m_CardInfo.data.ActiveSkill;

        if (SkillData.Sk_Target_Section == (int)eSKTARGET.SK_Tar_OwnerTarget)
        {
            if (CardPanelManager.Instance.LiveBattleCardCount(BattleSkillCard.m_Owner) <= 1)
                return false;

            BattleCard TargetBattleCard = CardPanelManager.Instance.GetValidActivePassSkillTargetCard(BattleSkillCard.m_Owner, BattleSkillCard);
            if (TargetBattleCard == null)
                return false;
        }
        else if (SkillData.Sk_Target_Section == (int)eSKTARGET.SK_Tar_EnemyTarget)
        {
            User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattleSkillCard.m_Owner);
            if (CardPanelManager.Instance.LiveBattleCardCount(EnemyUser) <= 0)
                return false;
        }

        return true;
    }

}
