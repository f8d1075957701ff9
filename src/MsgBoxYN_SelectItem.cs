/*
 * Shows a confirmation box for one selectable reward and, on confirm, hands that selection back to
 * the caller. Open stores the selection and callback, fills the item display, and looks up the
 * character or item name in DBManager according to the category. It then formats that name into
 * the description text. OnSelect is passed as the confirm action: it closes the linked
 * MsgBoxSelectItem if that box is active, then invokes the stored callback with the stored
 * selection.
 */
using UnityEngine;

public class MsgBoxYN_SelectItem : MsgBoxYNBehaviour
{
    public MsgBoxSelectItem m_MsgBoxSelectItem = null;

    public GameObject m_TopIconObj = null;
    public VipStoreSelectItem m_Item = null;

    private Select m_SelectItem;
    private System.Action<Select> m_OnSelectFunc;

    public void Open(Select selectItem, System.Action<Select> onSelectFunc)
    {
        m_SelectItem = selectItem;
        m_OnSelectFunc = onSelectFunc;

        // A null selection is still stored, but the box is not opened and the icon and item
        // display are left as they were.
        if(selectItem == null)
        {
            return;
        }

        string strResourceName = string.Empty;

        m_TopIconObj.SetActive(true);
        m_Item.SetData(selectItem);

        // A category other than character or item leaves the name empty, so the formatted
        // description gets an empty string in its placeholder.
        if (selectItem.Sl_category_type == eSlCategoryType.character)
        {
            Character characterInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(selectItem.Sl_goods_id);
            if (characterInfo != null)
            {
                strResourceName = SingletonBehaviour<DBManager>.Instance.GetText(characterInfo.Ch_Name_ID_Symbol);
            }
        }
        else if (selectItem.Sl_category_type == eSlCategoryType.item)
        {
            Item itemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(selectItem.Sl_goods_id);
            if (itemInfo != null)
            {
                strResourceName = SingletonBehaviour<DBManager>.Instance.GetText(itemInfo.It_na_id_Symbol);
            }
        }

        OpenByFullStrDesc(OnSelect, null, string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_first_purchase_choice"), strResourceName), "ui_select");
    }

    private void OnSelect()
    {
        if (m_MsgBoxSelectItem != null &&
            m_MsgBoxSelectItem.gameObject.activeSelf)
        {
            m_MsgBoxSelectItem.OnClickCloseBtn();
        }

        if (m_OnSelectFunc != null)
        {
            m_OnSelectFunc(m_SelectItem);
        }
    }
}
