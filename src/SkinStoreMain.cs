/*
 * Builds the skin store's selection list and routes a chosen entry either to the package box or to
 * a character's skin list. The list is built once and cached: packages on sale first, in
 * dictionary order, then one entry per known character with at least one non-future skin, with
 * discounted characters sorted to the front. SkinStoreMainExt wraps opening and closing: opening
 * loads the sub-scene when no store instance exists, and closing unloads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkinStoreMain : MonoBehaviour
{
    public MsgBoxSelectItem m_MsgBoxSelectItem;
    public MsgBoxSkinList m_MsgBoxSkinList;
    public MsgBoxSkinPackage m_MsgBoxSkinPackage;
    public ShowEffect m_ShowEffect;

    /// <summary>
    /// Cache of list entries; once filled, later Open calls reuse it without reading the DB again.
    /// </summary>
    List<Select> m_DataList = new List<Select>();

    public void Open()
    {
        if (m_DataList.Count == 0)
        {
            Dictionary<int, SkinPackage>.ValueCollection packages = SingletonBehaviour<DBManager>.Instance.SkinPackages.Values;
            foreach (SkinPackage p in packages)
            {
                if (p != null && p.IsSelling() == true)
                {
                    Select s = new Select();
                    s.Sl_category_type = eSlCategoryType.skin_package;
                    s.Sl_goods_id = p.Key;
                    s.Sl_sub_category_Enum = eChElement.nothing;
                    m_DataList.Add(s);
                }
            }

            List<Select> skinDataList = new List<Select>();
            Dictionary<int, List<CharacterSkin>> chSkinList = SingletonBehaviour<DBManager>.Instance.CharacterSkinListByBaseID;
            foreach (int key in chSkinList.Keys)
            {
                Character info = SingletonBehaviour<DBManager>.Instance.GetCharacter(key);

                if (info != null)
                {
                    List<CharacterSkin> list = chSkinList[key];
                    // A character whose skins are all future skins is skipped; an empty skin list
                    // also counts as future-only.
                    bool isFutureSkinOnly = true;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].IsFutureSkin() == false)
                        {
                            isFutureSkinOnly = false;
                            break;
                        }
                    }
                    if (isFutureSkinOnly == true)
                        continue;

                    Select s = new Select();
                    s.Sl_category_type = eSlCategoryType.character;
                    s.Sl_goods_id = key;
                    s.Sl_sub_category_Enum = info.Ch_Element;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if(list[i].IsDiscounting())
                        {
                            s.IsDiscounting = true;
                            break;
                        }
                    }
                    skinDataList.Add(s);
                }
            }
            skinDataList.Sort(CompareSkin);
            m_DataList.AddRange(skinDataList);
        }

        m_MsgBoxSelectItem.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_market_title"), m_DataList, OnSelectItem);
    }

    /// <summary>
    /// Puts discounted entries first by reversing the bool comparison, then orders by ascending
    /// goods id; discounted 30 comes before undiscounted 10, which comes before undiscounted 20.
    /// </summary>
    int CompareSkin(Select a, Select b)
    {
        int result = b.IsDiscounting.CompareTo(a.IsDiscounting);
        if(result == 0)
        {
            result = a.Sl_goods_id.CompareTo(b.Sl_goods_id);
        }
        return result;
    }

    void OnSelectItem(Vipstore storeInfo, Select selectItem)
    {
        if (selectItem.Sl_category_type == eSlCategoryType.skin_package)
        {
            // Packages receive the selection box; character skin lists receive null.
            m_MsgBoxSkinPackage.Open(selectItem.Sl_goods_id, m_MsgBoxSelectItem);
        }
        else
        {
            m_MsgBoxSkinList.Open(selectItem.Sl_goods_id, null);
        }
    }

    void OnClickCloseBtn()
    {
        SkinStoreMainExt.CloseSafe(this);
    }
}

public static class SkinStoreMainExt
{
    public static void OpenSafe(this SkinStoreMain skinStore)
    {
        if (skinStore != null)
        {
            skinStore.Open();
        }
        else
        {
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.SKIN_STORE, MenuMain.instance.AnchorTrans);
        }
    }

    public static void CloseSafe(this SkinStoreMain skinStore)
    {
        // A null store does nothing on close; otherwise the sub-scene is unloaded.
        if (skinStore != null)
        {
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.SKIN_STORE);
        }
    }
}
