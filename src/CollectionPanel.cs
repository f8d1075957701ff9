/*
 * Drives the collection screen: seven radio buttons choose an element page, where six build a
 * scrolling list of CollectionListItem rows from DBManager data and the spirit-stone page plays a
 * fixed stone panel in. Awake sizes the three stone grids and hides rows beyond the
 * item-collection count; Init, run from Open, wires the radio and close callbacks and fills the
 * stone grids and a lookup from item ID to its stone family. Switching pages plays the current
 * panel out and opens the new page when that play finishes. m_CurPage decides which panel is
 * played out on switching, closing and disabling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CollectionPanel : MonoBehaviour
{
    public List<SimpleComeOutBehaviour> m_ComeOutObjList;
    public TweenAlpha m_BgTw;
    public UIDraggablePanel m_ScrollPanel;
    public TweenAlpha m_ScorllPanelTw;
    public UITable m_Grid;
    public GameObject m_CollectionListItemPrefab;
    public CollectionPopupBehaviour m_CollectionPopup;
    public UICheckbox m_FireRadioBtn;
    public UICheckbox m_WindRadioBtn;
    public UICheckbox m_ElectricRadioBtn;
    public UICheckbox m_LightRadioBtn;
    public UICheckbox m_DarknessRadioBtn;
    public UICheckbox m_SpecialRadioBtn;
    public UICheckbox m_SpiritStoneRadioBtn;

    public UIPanel m_SpritStonePanel;
    public TweenAlpha m_SpritStonePanelTw;
    public UIPanel m_SpritStoneScrollPanel;
    public TweenAlpha m_SpritStoneScrollPanelTw;
    public UIGrid m_ItemGridCommon;
    public UIGrid m_ItemGridRare;
    public UIGrid m_ItemGridUnique;
    public StoneCollectionPopupBehaviour m_StoneCollectionPopup;

    private bool m_IsInit = false;
    private eColElement m_CurPage = eColElement.fire;
    /// <summary>
    /// Maps an item ID from the item collections to every item sharing its element and icon word,
    /// sorted by value; read when a stone is clicked.
    /// </summary>
    private Dictionary<int, List<SpiritStone>> m_StoneCollection = new Dictionary<int, List<SpiritStone>>();

    private void Awake()
    {
        var itemColList = DBManager.Instance.ItemCollections;
        var commonTran = m_ItemGridCommon.transform.GetAlphaOrderChilds();
        var rareTran = m_ItemGridRare.transform.GetAlphaOrderChilds();
        var uniqueTran = m_ItemGridUnique.transform.GetAlphaOrderChilds();

        // Row i of each grade grid pairs with item collection i; rows past the collection count
        // are hidden, and LoadItemCollection fills the rest.
        for (int i = 0; i < commonTran.Count; i++)
        {
            commonTran[i].GetComponentInChildren<UIGrid>().cellWidth = 103f;
            if (itemColList.Count <= i)
            {
                GameObject go = commonTran[i].gameObject;
                go.SetActive(false);
            }
        }

        for (int i = 0; i < rareTran.Count; i++)
        {
            rareTran[i].GetComponentInChildren<UIGrid>().cellWidth = 103f;
            if (itemColList.Count <= i)
            {
                GameObject go = rareTran[i].gameObject;
                go.SetActive(false);
            }
        }

        for (int i = 0; i < uniqueTran.Count; i++)
        {
            uniqueTran[i].GetComponentInChildren<UIGrid>().cellWidth = 103f;
            if (itemColList.Count <= i)
            {
                GameObject go = uniqueTran[i].gameObject;
                go.SetActive(false);
            }
        }

        m_ItemGridCommon.cellHeight = 120f;
        m_ItemGridRare.cellHeight = 120f;
        m_ItemGridUnique.cellHeight = 120f;
    }

    /// <summary>
    /// Registration here and removal in OnDisable keep the panel in the back-button manager only
    /// while it is active.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        // On the stone page the stone panels are also reset to hidden; the panel is always
        // removed from the back-button manager.
        if (m_CurPage == eColElement.spiritstone)
        {
            AppBackButtonManager.Instance.RemoveObject(this);
            m_SpritStonePanel.alpha = 0f;
            m_SpritStonePanelTw.enabled = false;

            m_SpritStoneScrollPanel.alpha = 0f;
            m_SpritStoneScrollPanelTw.enabled = false;
        }
        else
        {
            AppBackButtonManager.Instance.RemoveObject(this);
        }
    }

    private void Init()
    {
        if (m_IsInit == false)
        {
            // Both content panels start at alpha 0 before any page is opened.
            m_ScrollPanel.GetComponent<UIPanel>().alpha = 0f;

            m_SpritStonePanel.alpha = 0f;

            // Each handler ignores the false state, so only the newly checked button triggers
            // OnStateChange.
            m_FireRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.fire);
                }
            };
            m_WindRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.wind);
                }
            };
            m_ElectricRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.electric);
                }
            };
            m_LightRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.light);
                }
            };
            m_DarknessRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.darkness);
                }
            };
            m_SpecialRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.special);
                }
            };
            m_SpiritStoneRadioBtn.onStateChange = (state) =>
            {
                if (state == true)
                {
                    OnStateChange(eColElement.spiritstone);
                }
            };
            // After the first come-out object finishes closing, the panels are reset to alpha 0
            // and the collection sub-scene is unloaded.
            m_ComeOutObjList[0].OnEndCloseFunc = () =>
            {
                m_ScorllPanelTw.alpha = 0f;

                m_SpritStonePanelTw.alpha = 0f;
                m_SpritStoneScrollPanel.alpha = 0f;
                m_SpritStoneScrollPanelTw.enabled = false;

                SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.COLLECTION, false);
            };

            LoadItemCollection();
            m_IsInit = true;
        }
    }

    private void LoadItemCollection()
    {
        var itemColList = DBManager.Instance.ItemCollections;
        var itemClickCb = new Action<Item>(item =>
        {
            // Looks up the clicked item's stone family by It_ID; the dictionary holds only IDs
            // added by AddStoneCollection.
            m_StoneCollectionPopup.Open(item, m_StoneCollection[item.It_ID]);
        });
        var totalItemList = DBManager.Instance.GetItems();

        List<Transform> commonTran = m_ItemGridCommon.transform.GetAlphaOrderChilds();
        List<Transform> rareTran = m_ItemGridRare.transform.GetAlphaOrderChilds();
        List<Transform> uniqueTran = m_ItemGridUnique.transform.GetAlphaOrderChilds();
        
        for (int i = 0; i < itemColList.Count; i++)
        {
            var info = itemColList[i];
            commonTran[i].GetComponent<ItemCollectionSet>().SetData(info.ItemColCommons, itemClickCb);
            rareTran[i].GetComponent<ItemCollectionSet>().SetData(info.ItemColRares, itemClickCb);
            uniqueTran[i].GetComponent<ItemCollectionSet>().SetData(info.ItemColUniques, itemClickCb);

            AddStoneCollection(info.ItemColCommons, totalItemList);
            AddStoneCollection(info.ItemColRares, totalItemList);
            AddStoneCollection(info.ItemColUniques, totalItemList);
        }
    }
    private void AddStoneCollection(int[] cols, Item[] totalItems)
    {
        foreach (var colID in cols)
        {
            var itemInfo = DBManager.Instance.GetItem(colID);
            // Zero IDs and IDs with no item record are skipped; Dictionary.Add throws if the same
            // item ID appears in two collection slots.
            if (itemInfo != null && colID != 0)
            {
                m_StoneCollection.Add(itemInfo.It_ID, GetStoneList(itemInfo, totalItems));
            }
        }
    }
    private List<SpiritStone> GetStoneList(Item baseItem, Item[] totalItems)
    {
        var retList = new List<SpiritStone>();
        foreach (var totalItem in totalItems)
        {
            //앨리먼트 아이콘이 같으면, 총 리스트에 넣는다.
            if (baseItem.It_Element == totalItem.It_Element && baseItem.It_Icon_word == totalItem.It_Icon_word)
            {
                // Every item in the total list with matching element and icon word becomes one
                // SpiritStone entry, the base item included when it is listed.
                var ss = new SpiritStone(0, totalItem.It_ID, 1, false);
                retList.Add(ss);
            }
        }
        // Ascending by It_Value; the comparer never returns 0, so items with equal values end in
        // no fixed order.
        retList.Sort((a, b) =>
        {
            if (a.ItemInfo.It_Value < b.ItemInfo.It_Value)
            {
                return -1;
            }
            return 1;
        });
        return retList;
    }

    /// <summary>
    /// flag true shows the panel and selects a page; false runs the close animations and plays the
    /// current page's panel out. The background tween follows flag either way.
    /// </summary>
    public void Open(bool flag, bool spiritOpen = false)
    {
        Init();

        if (flag)
        {
            gameObject.SetActive(true);
            foreach (var obj in m_ComeOutObjList)
            {
                obj.setOpen();
            }
            if (spiritOpen)
            {
                // When the wanted button is already checked and started, the page is opened
                // directly; otherwise checking it goes through its onStateChange handler and
                // OnStateChange.
                if (m_SpiritStoneRadioBtn.isChecked && m_SpiritStoneRadioBtn.isStarted)
                {
                    OpenPage(eColElement.spiritstone);
                }
                else
                {
                    m_SpiritStoneRadioBtn.isChecked = true;
                }
            }
            else
            {
                if (m_FireRadioBtn.isChecked && m_FireRadioBtn.isStarted)
                {
                    OpenPage(eColElement.fire);
                }
                else
                {
                    m_FireRadioBtn.isChecked = true;
                }
            }
        }
        else
        {
            foreach (var obj in m_ComeOutObjList)
            {
                obj.setClose();
            }

            // The panel played out matches m_CurPage, and on the stone page the stone scroll panel
            // is played out too. Clearing onFinished keeps a pending page switch from firing
            // during the close.
            TweenAlpha targetTween = m_ScorllPanelTw;
            if (m_CurPage == eColElement.spiritstone)
            {
                targetTween = m_SpritStonePanelTw;

                var scrollTween = m_SpritStoneScrollPanelTw;
                scrollTween.onFinished = null;
                scrollTween.delay = 0f;
                scrollTween.Play(false);
                scrollTween.Reset();
            }
            targetTween.onFinished = null;
            targetTween.delay = 0f;
            targetTween.Play(false);
            targetTween.Reset();
        }

        m_BgTw.Play(flag);
        m_BgTw.Reset();
    }

    /// <summary>
    /// Plays the current page's panel in reverse and opens the new page from that tween's finish.
    /// When old and new pages use the same panel and it is already at alpha 0, the page opens at
    /// once. Example: fire to wind with the list shown plays the list panel out, then
    /// OpenPage(wind) rebuilds it.
    /// </summary>
    private void OnStateChange(eColElement element)
    {
        TweenAlpha targetTween = m_ScorllPanelTw;
        if (m_CurPage == eColElement.spiritstone)
        {
            targetTween = m_SpritStonePanelTw;

            var scrollTween = m_SpritStoneScrollPanelTw;
            scrollTween.onFinished = null;
            scrollTween.delay = 0f;
            scrollTween.Play(false);
            scrollTween.Reset();
        }

        TweenAlpha tween = m_ScorllPanelTw;
        if (element == eColElement.spiritstone)
        {
            tween = m_SpritStonePanelTw;
        }
        if (targetTween == tween && targetTween.alpha == 0f)
        {
            OpenPage(element);
        }
        else
        {
            targetTween.onFinished = (t)=>{
                OpenPage(element);
            };
            targetTween.delay = 0f;
            targetTween.Play(false);
            targetTween.Reset();
        }
    }

    /// <summary>
    /// A null element reopens m_CurPage; otherwise the element becomes the current page.
    /// </summary>
    public void OpenPage(eColElement? element = null)
    {
        if (element == null)
        {
            element = m_CurPage;
        }
        else
        {
            m_CurPage = element.Value;
        }

        if (m_CurPage == eColElement.spiritstone)
        {
            // Both stone panels play forward after a 0.1 s delay, with any pending finish callback
            // cleared.
            m_SpritStonePanelTw.onFinished = null;
            m_SpritStonePanelTw.delay = 0.1f;
            m_SpritStonePanelTw.Play(true);
            m_SpritStonePanelTw.Reset();

            m_SpritStoneScrollPanelTw.onFinished = null;
            m_SpritStoneScrollPanelTw.delay = 0.1f;
            m_SpritStoneScrollPanelTw.Play(true);
            m_SpritStoneScrollPanelTw.Reset();
        }
        else
        {
            m_ScorllPanelTw.onFinished = null;

            // Existing rows, inactive ones included, are destroyed immediately so the grid holds
            // only the new rows when Reposition runs.
            CollectionListItem[] itemArr = m_Grid.GetComponentsInChildren<CollectionListItem>(true);
            foreach (CollectionListItem item in itemArr)
            {
                DestroyImmediate(item.gameObject);
            }

            // Each page starts scrolled back to its origin.
            m_ScrollPanel.ResetPositionOrigin();

            var collectionList = DBManager.Instance.GetCollectionList((eColElement)element);
            var i = 0;

            foreach (var collection in collectionList)
            {
			    GameObject obj = Instantiate(m_CollectionListItemPrefab) as GameObject;
			    obj.transform.parent = m_Grid.transform;
			    obj.transform.localPosition = Vector3.zero;
			    obj.transform.localScale = Vector3.one;

			    // Each row gets its collection and the player's saved state for that key; SetData
			    // builds an empty record if that state is null.
			    obj.GetComponent<CollectionListItem>().SetData(collection, CollectionManager.Instance.GetInfo(collection.Key));
			    // Zero-padded index, so the fourth row is named 03.
			    obj.name = string.Format("{0:d2}", i++);  //컬렉션 완료 보상 수령 후 리랜더시 순서를 유지 하려면 Name으로 Sort를 해줘야 함. 
            }

            m_Grid.Reposition();

            // The list panel plays forward after 0.1 s, once the grid is laid out.
            m_ScorllPanelTw.delay = 0.1f;
            m_ScorllPanelTw.Play(true);
            m_ScorllPanelTw.Reset();
        }
    }

    public void OpenCollectionPopup(Collection info, bool isEvolutioned = false)
    {
        m_CollectionPopup.Open(info, isEvolutioned);
    }

    public void AppBackButtonClick()
    { 
       // Back-button presses go to the main menu's back handling rather than closing this panel
       // directly.
       MenuMain.instance.onGotoBack();
    }
}
