/*
 * Confirms a VIP store purchase, optionally with a chosen reward, and sends the buy request on
 * confirm. Open takes the title from the store category or, when a selection is given, from the
 * selected character or item. It builds the cost description and opens the box with OnBuy. OnBuy
 * closes the linked MsgBoxSelectItem if it is active, then sends the category key together with
 * the selection key.
 */
using UnityEngine;

public class MsgBoxYN_VipStoreBuy : MsgBoxYNBehaviour
{
    public MsgBoxSelectItem m_MsgBoxSelectItem = null;

    public GameObject m_TopIconObj = null;
    public VipStoreSelectItem m_Item = null;

    protected Vipstore m_StoreInfo;
    protected Select m_SelectItem;

    public void Open(Vipstore storeInfo, Select selectItem = null)
    {
        // A null store returns before any state is stored, so the previous m_StoreInfo and
        // m_SelectItem stay in place.
        if (storeInfo == null)
        {
            return;
        }

        m_StoreInfo = storeInfo;
        m_SelectItem = selectItem;

        // The title stays null when a selected character or item is not found, or when the
        // category is neither of the two types.
        string strTitle = null;

        if (null == selectItem)
        {
            m_TopIconObj.SetActive(false);
            strTitle = storeInfo.Vip_category_name;
        }
        else
        {
            m_TopIconObj.SetActive(true);
            m_Item.SetData(selectItem);

            if (selectItem.Sl_category_type == eSlCategoryType.character)
            {
                Character characterInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(selectItem.Sl_goods_id);
                if (characterInfo != null)
                {
                    strTitle = characterInfo.Ch_Name_ID;
                }
            }
            else if (selectItem.Sl_category_type == eSlCategoryType.item)
            {
                Item itemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(selectItem.Sl_goods_id);
                if (itemInfo != null)
                {
                    strTitle = itemInfo.It_na_id;
                }
            }
        }

        string strDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_vipsotre_buy_info"), storeInfo.Vip_cost);

        if (storeInfo.Vip_type == eVipType.buffitem)
        {
            // Buff items get an extra line wrapped in the FE6000 colour markup, appended after the
            // cost text.
            strDesc += string.Format("\n[FE6000]{0}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_vipsotre_buy_info_mail"));
        }
        
        OpenByFullStrDesc(OnBuy, strTitle, strDesc);
    }

    private void OnBuy()
    {
        if (m_MsgBoxSelectItem.gameObject.activeSelf)
        {
            m_MsgBoxSelectItem.OnClickCloseBtn();
        }

        CS_BuyVipStore sendMsg = new CS_BuyVipStore();
        sendMsg.vip_category_id = m_StoreInfo.Key;
        // Without a selection, 0 is sent as selection_id.
        sendMsg.selection_id = m_SelectItem == null ? 0 : m_SelectItem.Key;

        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }
}
