/*
 * Condition classes that gather the cards a triggered check should inspect by appending to the
 * caller's TargetList; they never clear it. The Enemy and User variants add every card in the
 * enemy's list or in the acting card's owner's list. The Line variants walk the panel children
 * named BattleCard0, BattleCard1 and so on, add the active ones, then add the line-push card if
 * its LinePush flag is set. The Opposite variant adds only active enemy cards whose DetailPos
 * equals the acting card's. The effect check of each variant always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Con_ActionEnemy : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
    {
        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(ActionCard.player);
        for (int i = 0; i < EnemyUser.m_CardList.Count; i++)
        {
            // The cast expects every entry of m_CardList to be a Card.
            Card EnemyCard = (Card)EnemyUser.m_CardList[i];
            TargetList.Add(EnemyCard);
        }
    }
}

public class SK_Con_ActionEnemyLine : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
    {
        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(ActionCard.player);
        Transform Parent = CardPanelManager.Instance.GetPlayerCardsParent(EnemyUser);
        for (int i = 0; i < Parent.GetChildCount(); i++)
        {
            // Children are found by name from the loop index, so the panel's children must be
            // named BattleCard0 up to BattleCard(count-1). Otherwise Find returns null.
            GameObject BattleCardObject = Parent.Find(string.Format("BattleCard{0}", i)).gameObject;
            if (BattleCardObject.activeSelf == true)
            {
                BattleCard CurBattleCard = BattleCardObject.GetComponent<BattleCard>();
                if (CurBattleCard != null)
                {
                    TargetList.Add(CurBattleCard.m_CardInfo);
                }
            }
        }

        // The line-push card is checked apart from the numbered children and is added only while
        // its LinePush flag is true.
        BattleCard LinePushCard = CardPanelManager.Instance.GetLinePushCard(EnemyUser);
        if (LinePushCard != null && LinePushCard.LinePush == true)
        {
            TargetList.Add(LinePushCard.m_CardInfo);
        }
    }
}

public class SK_Con_ActionOpposite : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
    {
        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(ActionCard.player);
        Transform Parent = CardPanelManager.Instance.GetPlayerCardsParent(EnemyUser);
        for (int i = 0; i < Parent.GetChildCount(); i++)
        {
            // Unlike the Line variants, this walks children by position instead of by name and
            // does not null-check the BattleCard component.
            GameObject BattleCardObject = Parent.GetChild(i).gameObject;// GetChild의 인자는 Sibling Order임.
            if (BattleCardObject.activeSelf == true)
            {
                BattleCard CurBattleCard = BattleCardObject.GetComponent<BattleCard>();
                // A match needs the same DetailPos, so at most the cards standing opposite the
                // acting card are added.
                if (CurBattleCard.m_CardInfo.DetailPos == ActionCard.DetailPos)
                {
                    TargetList.Add(CurBattleCard.m_CardInfo);
                }
            }
        }
    }
}
public class SK_Con_ActionUser : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
    {
        User ActionUser = ActionCard.player;
        for (int i = 0; i < ActionUser.m_CardList.Count; i++)
        {
            Card UserCard = (Card)ActionUser.m_CardList[i];
            TargetList.Add(UserCard);
        }
    }
}
public class SK_Con_ActionUserLine : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }

    public override void GetTriggerCheckTargetList(Card ActionCard, ref List<Card> TargetList)
    {
        User ActionUser = ActionCard.player;
        Transform Parent = CardPanelManager.Instance.GetPlayerCardsParent(ActionUser);
        for (int i = 0; i < Parent.GetChildCount(); i++)
        {
            GameObject BattleCardObject = Parent.Find(string.Format("BattleCard{0}", i)).gameObject;
            if (BattleCardObject.activeSelf == true)
            {
                BattleCard CurBattleCard = BattleCardObject.GetComponent<BattleCard>();
                if (CurBattleCard != null)
                {
                    TargetList.Add(CurBattleCard.m_CardInfo);
                }
            }
        }

        BattleCard LinePushCard = CardPanelManager.Instance.GetLinePushCard(ActionUser);
        if (LinePushCard != null && LinePushCard.LinePush == true)
        {
            TargetList.Add(LinePushCard.m_CardInfo);
        }
    }
}
