/*
 * Fills the item slots in order from a list of item IDs and gives every slot the same popup
 * callback.
 */
using System;
using UnityEngine;

public class ItemCollectionSet : MonoBehaviour
{
    public ItemColInfo[] m_ItemColInfos;

    public void SetData(int[] itemColSet, Action<Item> popupOpen)
    {
        // Slot i gets ID i. The ID list must be no longer than the slot array, and any slots past
        // its length are left unchanged.
        for (int i = 0; i < itemColSet.Length; ++i)
        {
            m_ItemColInfos[i].ItemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(itemColSet[i]);
            m_ItemColInfos[i].PopupOpenAction = popupOpen;
        }
    }
}
