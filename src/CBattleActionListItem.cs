/*
 * Fills one entry of a battle action list from a card and its position. SetItem shows either the
 * user parent or the rival parent, depending on the card's owner, and then labels the active one.
 * The entry at index 0 gets the circle and attack marker and no number; every other entry shows
 * its index plus one. SetLabelIndex only stores an index, so UpdateLabelIndex must follow it to
 * redraw.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class CBattleActionListItem : MonoBehaviour
{
    public UITexture TexCard;

    public Transform ParentUser;
    public Transform ParentRival;

    private GameObject CircleObject;
    private GameObject SprAttackObject;

    public Card m_CardInfo;
    public int m_nIndex;
    public bool m_bLinePush;

    public void SetItem(Card CardInfo, int nIndex, bool bLinePush = false)
    {
        m_CardInfo = CardInfo;
        m_nIndex = nIndex;
        m_bLinePush = bLinePush;

        // SprAttack is looked up only in SetItem, so UpdateLabelIndex needs SetItem to have run
        // first.
        SprAttackObject = transform.Find("SprAttack").gameObject;

        bool bUserPlayerCard = m_CardInfo.IsUserPlayerCard();

        ParentUser.gameObject.SetActive(bUserPlayerCard);
        ParentRival.gameObject.SetActive(!bUserPlayerCard);

        SetOwnerInfo(ParentUser, nIndex);
        SetOwnerInfo(ParentRival, nIndex);
    }

    void SetOwnerInfo(Transform Parent,  int nIndex)
    {
        // Only the active parent is labelled, so of the two calls in SetItem, exactly one does the
        // work.
        if (Parent.gameObject.activeSelf == false)
        {
            return;
        }

        m_nIndex = nIndex;

        CircleObject = Parent.Find("BackCircle").gameObject;
        UILabel LabelIndex = Parent.Find("LabelIndex").GetComponent<UILabel>();
        if (nIndex == 0)
        {
            CircleObject.SetActive(true);
            SprAttackObject.SetActive(true);
            LabelIndex.text = string.Empty;
        }
        else
        {
            CircleObject.SetActive(false);
            SprAttackObject.SetActive(false);
            // Example: index 2 shows "3".
            LabelIndex.text = (m_nIndex + 1).ToString();
        }
    }

    public void SetLabelIndex(int nIndex)
    {
        m_nIndex = nIndex;
    }

    public void UpdateLabelIndex()
    {
        SetOwnerInfo(ParentUser, m_nIndex);
        SetOwnerInfo(ParentRival, m_nIndex);
    }
}
