/*
 * Fills one row of the club war item popup: it shows the panel for the item's category, the item's
 * name and owned count, and a subtype marker. A click on the row is forwarded to the popup that
 * created it.
 */
using UnityEngine;

public class ClubWarItemInvenUI : MonoBehaviour
{
    public Transform m_CType;

    private ClubWarItemPopup m_Target;
    private eClubWarItemType m_Itemtype;

    public void SetData(eClubWarItemCType ctype, eClubWarItemType itemtype, ClubWarItemPopup target)
    {
        m_Itemtype = itemtype;
        m_Target = target;

        // Only the child named after the category enum stays visible.
        for (int i = 0; i < m_CType.childCount; ++i)
            m_CType.GetChild(i).gameObject.SetActive(false);
        Transform Atk = m_CType.Find(ctype.ToString());
        Atk.gameObject.SetActive(true);

        var ClubWarSuitItem = SingletonBehaviour<DBManager>.Instance.GetClubWarItem((int)itemtype);
        Atk.Find("Name").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(ClubWarSuitItem.ClubWar_Item_Text);
        Atk.Find("Count").GetComponent<UILabel>().text = string.Format("*{0}", Singleton<ClubItemInventory>.Instance.GetClubItemCnt(itemtype));

        Transform SubType = Atk.Find("Subtype");
        for (int i = 0; i < SubType.childCount; ++i)
            SubType.GetChild(i).gameObject.SetActive(false);
        // All suit levels share one SUITLV marker whose icon is swapped per level; SUITUP and
        // every non-suit item use a child named after the item type.
        if(ctype == eClubWarItemCType.SUIT)
        {
            if (itemtype != eClubWarItemType.SUITUP)
            {
                Atk = SubType.Find("SUITLV");
                Atk.Find("Scale").Find("Icon").GetComponent<UISprite>().spriteName = GetSuitSpriteName(itemtype);
            }
            else
                Atk = SubType.Find(itemtype.ToString());
        }
        else
            Atk = SubType.Find(itemtype.ToString());
        Atk.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps suit levels 1-5 to their icon sprites; any other type gives null.
    /// </summary>
    string GetSuitSpriteName(eClubWarItemType type)
    {
        switch (type)
        {
            case eClubWarItemType.SUITLV1:
                return "club_suit_item_01";
            case eClubWarItemType.SUITLV2:
                return "club_suit_item_02";
            case eClubWarItemType.SUITLV3:
                return "club_suit_item_03";
            case eClubWarItemType.SUITLV4:
                return "club_suit_item_04";
            case eClubWarItemType.SUITLV5:
                return "club_suit_item_05";
        }
        return null;
    }


    /// <summary>
    /// Passes the stored item type to the owning popup.
    /// </summary>
    void OnClickClubWarItem()
    {
        m_Target.OnClickClubWarItem(m_Itemtype);
    }
    

}
