/*
 * Conditions for active skills. They decide, from who holds the ball and the card's position,
 * whether a skill may be used now, and whether the battle then carries on by itself.
 * IsValidActiveCondition checks that state. When IsAutoPlayAfterActiveSkill is true,
 * ExecuteAutoPlayByActiveSkill runs the base version first and then triggers the matching card
 * action: attack, long pass, middle shoot, pass, shoot or steal. The keeper-guard condition only
 * validates and turns auto play off. The two count conditions only supply an effect check that
 * always passes.
 */
using UnityEngine;


public class SK_Con_ActiveAttack : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        // An attack needs at least one entry in the panel's target list and the ball held on the
        // card's own side.
        if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
            return false;

        if (BattlePlayManager.Instance.BallOwnCard.m_Owner == BattleSkillCard.m_Owner)
        {
            return true;
        }
        return false;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        // Each override calls the base version before firing its card action.
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        BattleSkillCard.AutoPlayAttackBtnClick(); 
    }
}

public class SK_Con_ActiveCountExecute : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_ActiveCountMaintain : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_ActiveKeeperGuard : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        // A guard is refused when issued as a command. Otherwise it needs all of these: the
        // opponent holding the ball, the owner in the DF position, no guard already raised, the
        // card not being the current action card, the card being a goalkeeper, and the card alive.
        // The checks run in order, and the first one that fails returns false.
        if (IsCommand) return false;

        if (BattlePlayManager.Instance.BallOwnCard.m_Owner == BattleSkillCard.m_Owner)
            return false;

        if (BattleSkillCard.m_Owner.m_CurrentPosition != eBATTLEPLAY_POSITION.POS_DF)
            return false;

        if (BattleSkillCard.GoalKeeperGuard == true)
            return false;

        if (CardPanelManager.Instance.m_BattleActionCard.m_CardInfo == BattleSkillCard.m_CardInfo)
            return false;

        if (BattleSkillCard.IsGK() == false)
            return false;

        if (BattleSkillCard.m_CardInfo.IsDie() == true)
            return false;

        return true;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return false;
    }
}

public class SK_Con_ActiveLongPass : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        // A long pass is refused while the ball owner is in the GK position, and otherwise needs
        // the ball on the card's own side.
        if (BattlePlayManager.Instance.BallOwnCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
            return false;

        if (BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
            return false;

        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        BattleSkillCard.AutoPlayLongPassBtnClick();
    }
}

public class SK_Con_ActiveMiddleShoot : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        // A middle shoot needs the ball on the card's side with the owner in POS_MF; ActiveShoot
        // below makes the same test with POS_GK.
        if ((BattlePlayManager.Instance.BallOwnCard.m_Owner == BattleSkillCard.m_Owner) && (BattleSkillCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF))
            return true;

        return false;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        BattleSkillCard.AutoPlayMiddleShootBtnClick();
    }
}

public class SK_Con_ActivePass : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        if (BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
            return false;

        // For a line-push card, one live card on the owner's side is enough; otherwise at least
        // two are needed. After that, a valid pass target must still exist.
        if (BattleSkillCard.LinePush == true)
        {
            if (CardPanelManager.Instance.LiveBattleCardCount(BattleSkillCard.m_Owner) <= 0)
                return false;
        }
        else
        {
            if (CardPanelManager.Instance.LiveBattleCardCount(BattleSkillCard.m_Owner) <= 1)
                return false;
        }

        BattleCard TargetBattleCard = CardPanelManager.Instance.GetValidActivePassSkillTargetCard(BattleSkillCard.m_Owner, BattleSkillCard);
        if (TargetBattleCard == null)
            return false;

        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        // Both branches hand over SkillTargetCard, because the else branch passes null exactly
        // when it is null.
        if (CardPanelManager.Instance.SkillTargetCard != null)
        {
            BattleSkillCard.AutoPlayPassBtnClick(CardPanelManager.Instance.SkillTargetCard);
        }
        else
        {
            BattleSkillCard.AutoPlayPassBtnClick(null);
        }
    }
}

public class SK_Con_ActiveShoot : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        if ((BattlePlayManager.Instance.BallOwnCard.m_Owner == BattleSkillCard.m_Owner) && (BattleSkillCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK ))
            return true;

        return false;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        BattleSkillCard.PlayShootBtnClickBySkill();
    }
}

public class SK_Con_ActiveSteal : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override bool IsValidActiveCondition(BattleCard BattleSkillCard, bool IsCommand)
    {
        // A steal mirrors an attack: it needs a non-empty target list and the ball held by the
        // other side.
        if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
            return false;

        if (BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
        {
            return true;
        }
        return false;
    }

    public override bool IsAutoPlayAfterActiveSkill()
    {
        return true;
    }

    public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
        base.ExecuteAutoPlayByActiveSkill(BattleSkillCard);
        BattleSkillCard.AutoPlayStealBtnClick();
    }  
}
