/*
 * Drives a shop category menu that slides in and out with tweens. Its buttons either open one of
 * three list pages (cash, gold, match) in a shared scrolling grid, or hand off to message boxes,
 * the VIP request or the skin store. Each page opener returns the main menu to its main page,
 * closes this menu, builds the page and records it in m_ShopPage so OnClickBackBtn closes the
 * right one. All pages reuse one grid and panel, so each first clears the grid and restores the
 * panel's saved position and clip range. The gold page may run a sale countdown coroutine, and the
 * match page fills only when the server's list reply arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopSubMenu : MonoBehaviour
{
    /// <summary>
    /// Grid cell width for cash and gold items; match items use the narrower C_MATCH_WIDTH.
    /// </summary>
    private const float C_CASH_WIDTH = 235f;
    private const float C_MATCH_WIDTH = 200f;

    /// <summary>
    /// Tweens played together by Open; the first one's onFinished carries the close-time cleanup,
    /// so index 0 must exist.
    /// </summary>
    public List<UITweener> m_ContentTwList;
    public GameObject m_CategoryListObj;
    public UISpriteAnimationInstant m_CashEffectAni;

    // 목록
    public GameObject m_BuyCashPageObj;
    /// <summary>
    /// Shared list container used by every page; Init makes its close callback deactivate
    /// m_BuyCashPageObj.
    /// </summary>
    public SimpleComeOutBehaviour m_CashList;
    public SimpleComeOutBehaviour m_TitleBar;
    public SimpleComeOutBehaviour m_MatchShopTitleBar;
    public UIPanel m_BuyCashPageListPanel;
    public UIGrid m_BuyCashPageGrid;
    public GameObject m_CashListItemPrefab;
    public GameObject m_GoldListItemPrefab;
    public GameObject m_MatchShopListItemPrefab;
    public UILabel m_LabelTitle;
    public UILabel m_LabelMatchShopTitle;
    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    // 골드
    public GameObject m_RemainTimeObj;
    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;

    /// <summary>
    /// Guards Init so the panel state and callbacks are captured and wired once, on the first Open.
    /// </summary>
    private bool m_IsInit = false;

    private bool m_IsShow = false;
    public bool IsShow
    {
        get { return m_IsShow; }
    }

    /// <summary>
    /// Panel position and clip range saved before any scrolling, so every page can reset the list
    /// to its start.
    /// </summary>
    private Vector3 m_BuyCashPageListPanelOriginPos;
    private Vector4 m_BuyCashPageListPanelOriginClipRange;

    /// <summary>
    /// Page last opened; OnClickBackBtn uses it to pick the closer. Only Init sets it to NOTHING,
    /// so it keeps its value after a page closes.
    /// </summary>
    private eSHOPPAGE m_ShopPage;
    /// <summary>
    /// Client-clock end of the running gold sale, or null when none is running; whether it has a
    /// value is passed to each GoldListItem.
    /// </summary>
    private System.DateTime? m_GoldSaleEventEndTime;
    /// <summary>
    /// Full length of the sale in seconds, given with the end time to the remaining-time bar.
    /// </summary>
    private uint m_GoldSaleEventTotalSec;

    /// <summary>
    /// Lazily captures the panel's starting state and wires callbacks; Open calls it first, and
    /// each page opener reaches it through Open(false).
    /// </summary>
    private void Init()
    {
        if (m_IsInit == false)
        {
            m_BuyCashPageListPanelOriginPos = m_BuyCashPageListPanel.transform.localPosition;
            m_BuyCashPageListPanelOriginClipRange = m_BuyCashPageListPanel.clipRange;


            // When the list finishes its close animation, the whole page object is hidden.
            m_CashList.OnEndCloseFunc = () =>
            {
                m_BuyCashPageObj.SetActive(false);
            };

            // Invoke calls StartCashEffectAni by name after 1 second, so each finish schedules the
            // next replay.
            m_CashEffectAni.OnFinished = () =>
            {
                Invoke("StartCashEffectAni", 1f);
            };
            m_IsInit = true;
            m_ShopPage = eSHOPPAGE.NOTHING;
        }
    }

    // item ani가 일정 간격으로 지속적으로 play 되지 않고 한번만 play 됨으로 강제 지속 플레이용
    void StartCashEffectAni()
    {        
        m_CashEffectAni.Reset();
    }

    /// <summary>
    /// Shows (true) or hides (false) the menu; a call matching the current state does nothing.
    /// Showing activates the category list and registers with the back-button manager at once;
    /// hiding undoes both only when the first tween finishes, so the content stays visible during
    /// the close animation.
    /// </summary>
    public void Open(bool flag)
    {
        Init();

        if (m_IsShow == flag)
        {
            return;
        }

        m_IsShow = flag;

        if (flag)
        {
            // Drops a pending close callback so a hide that is interrupted by a show cannot
            // deactivate the list afterwards.
            m_ContentTwList[0].onFinished = null;
            m_CategoryListObj.SetActive(true);
            StartCashEffectAni();
            AppBackButtonManager.Instance.AddObject(this);
        }
        else
        {            
            m_ContentTwList[0].onFinished = (tween) =>
                {
                    m_CategoryListObj.SetActive(false);
                    AppBackButtonManager.Instance.RemoveObject(this);
                };
        }

        foreach (UITweener tween in m_ContentTwList)
        {
            // Showing is slower with a bounce (0.25 s), hiding a quick ease-out (0.1 s);
            // Play(flag) runs forward to show and in reverse to hide.
            tween.duration = flag ? 0.25f : 0.1f;
            tween.method = flag ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
            tween.Play(flag);
            tween.Reset();
        }
    }

    public void Toggle()
    {
        Open(!m_IsShow);
    }

    #region cash
    void OnClickCashBtn()
    {
        if(m_IsShow)
        {
            OpenBuyCashPage();
        }
    }

    public void OpenBuyCashPage()
    {
        // ConfirmOpenBuyCashPage is passed as the callback that CheckInitialized is given.
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(ConfirmOpenBuyCashPage);
    }

    /// <summary>
    /// Same order as the gold and match openers: main menu to its main page, hide this menu, build
    /// the page, then record it.
    /// </summary>
    private void ConfirmOpenBuyCashPage()
    {
        MenuMain.instance.onGoToMain();
        Open(false);
        OpenBuyCashPage(true);
        m_ShopPage = eSHOPPAGE.CASH;
    }
    #endregion

    #region gold
    void OnClickGoldBtn()
    {
        // Unlike cash and match, gold routes through MenuMain, after checking that it exists.
        if (m_IsShow && MenuMain.instance != null)
        {
            MenuMain.instance.OpenBuyGoldPage();
        }
    }
    #endregion

    #region match
    void OnClickMatchBtn()
    {
        if(m_IsShow)
        {
            OpenBuyMatchPage();
        }
    }

    public void OpenBuyGoldPage()
    {
        MenuMain.instance.onGoToMain();
        Open(false);
        OpenBuyGoldPage(true);
        m_ShopPage = eSHOPPAGE.GOLD;
    }

    public void OpenBuyMatchPage()
    {
        MenuMain.instance.onGoToMain();
        Open(false);
        OpenBuyMatchPage(true);
        m_ShopPage = eSHOPPAGE.MATCH;
    }
    #endregion

    #region chapter
    void OnClickSTBtn()
    {
        if(m_IsShow)
        {
            // Chapter purchases open the shop yes/no box with a category and a count of 1.
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST, 1);
        }
    }
    void OnClickLPBtn()
    {
        if (m_IsShow)
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP, 1);
        }
    }
    void OnClickInvenBtn()
    {
        if (m_IsShow)
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.INVENTORY, 1);
        }
    }
    #endregion

    #region VIP
    void OnClickVipBtn()
    {
        if (m_IsShow)
        {
            // Hides this menu, then sends the VIP buyable request to the server.
            Open(false);
            SingletonBehaviour<NetworkManager>.Instance.ReqVipStoreBuyable();
        }
    }

    #endregion

    #region SkinStore
    void OnClickSkinBtn()
    {
        if(m_IsShow)
        {
            Open(false);
            // OpenSafe opens the skin store if it is loaded, otherwise loads its sub-scene.
            SkinStoreMainExt.OpenSafe(MenuMain.instance.SkinStore);
        }
    }
    #endregion

    void OnClickFriendBtn()
    {
        if (m_IsShow)
        {
        }
    }

    /// <summary>
    /// Closes whichever page m_ShopPage names; with NOTHING it does nothing, and m_ShopPage is left
    /// unchanged.
    /// </summary>
    public void OnClickBackBtn()
    {
        if(m_ShopPage == eSHOPPAGE.CASH)
        {
            OpenBuyCashPage(false);
        }
        else if (m_ShopPage == eSHOPPAGE.GOLD)
        {
            OpenBuyGoldPage(false);
        }
        else if (m_ShopPage == eSHOPPAGE.MATCH)
        {
            OpenBuyMatchPage(false);
        }
    }

    public void RefreshLebi(bool bForced = false)
    {
        // Refreshes when forced, or when this object and the balance object are both active
        // themselves.
        if(bForced || (gameObject.activeSelf && m_LebiBalanceObj.activeSelf == true))
        {
            UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        }
    }

    /// <summary>
    /// Opening rebuilds one list item per normal cash item, lays them out, shows the list and
    /// title, prompts guests and starts the in-app store; closing animates the list and title out,
    /// hides the notice bar and ends the store.
    /// </summary>
    void OpenBuyCashPage(bool open)
    {
        // The main menu's current page is hidden while a shop page is open and shown again on
        // close.
        MenuMain.instance.ShowCurPage(open ? false : true);

        if(open)
        {
            m_BuyCashPageObj.SetActive(true);
            // The remaining-time bar belongs to the gold sale, so it is hidden here.
            m_RemainTimeObj.SetActive(false);

            // Items from a previous page must go first because every page shares this grid.
            ClearGrid();

            m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
            m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

            List<crystal> cashPriceList = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();

            foreach (crystal price in cashPriceList)
            {
                GameObject obj = Instantiate(m_CashListItemPrefab) as GameObject;
                obj.transform.parent = m_BuyCashPageGrid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = string.Format("CashListItem{0}", price.crystal_id);
                // The index passed is the crystal id minus one, so id 1 maps to index 0.
                obj.GetComponent<CashListItem>().SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(price.crystal_id), price.crystal_id - 1);
            }

            m_BuyCashPageGrid.cellWidth = C_CASH_WIDTH;
            m_BuyCashPageGrid.Reposition();

            Vector3 tempPos = m_BuyCashPageGrid.transform.localPosition;
            // After Reposition the grid is pinned to a fixed x of -455.
            tempPos.x = -455f;
            m_BuyCashPageGrid.transform.localPosition = tempPos;
            
            m_CashList.setOpen();
            m_TitleBar.setOpen();
            m_BottomNoticeBar.Refresh(true);
            
            SetTitleLabel("ui_cashshop_chrono_title");
            RefreshLebi(true);

            // Guests get a two-button box; one action is empty and the other calls HubGuestBind.
            if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
            {
                MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
                    SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
                    SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
                    SingletonBehaviour<DBManager>.Instance.GetText("login_guest_continue_play"),
                    SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
                    () => { },
                    () => { SingletonBehaviour<NetworkManager>.Instance.HubGuestBind(); },
                    null);
            }

            // The store is started after the list is shown; the close branch pairs it with
            // iapStoreEnd.
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.InAppPlugin.iapStoreStart();
        }
        else
        {
            m_CashList.setClose();
            m_TitleBar.setClose();
            m_BottomNoticeBar.gameObject.SetActive(false);

            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.InAppPlugin.iapStoreEnd();
        }
    }

    /// <summary>
    /// Builds the gold page like the cash page, plus a sale countdown when a gold sale is running
    /// on server time.
    /// </summary>
    void OpenBuyGoldPage(bool flag)
    {
        MenuMain.instance.ShowCurPage(flag ? false : true);

        if (flag)
        {
            m_BuyCashPageObj.SetActive(true);
            m_RemainTimeObj.SetActive(false);

            ClearGrid();

            m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
            m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

            // Cleared so a sale found on an earlier opening is not reused when none is running
            // now.
            m_GoldSaleEventEndTime = null;
            EventDate eventDate = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo(eSCHEDULE.GOLDSALE);
            if (eventDate != null)
            {
                // For example, a two-day event gives 172800 seconds.
                m_GoldSaleEventTotalSec = (uint)(eventDate.EndTime - eventDate.StartTime).TotalSeconds;
                System.DateTime nowClientTime = System.DateTime.Now;
                // Server time is client time plus the stored offset; a client clock 30 s behind
                // the server gives an offset of +30 s.
                System.DateTime nowServerTime = nowClientTime.AddSeconds(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);
                if (SpecialScheduleItem.IsValidDate(eventDate.StartTime, eventDate.EndTime, nowServerTime) == true)
                {
                    // Subtracting the same offset stores the end on the client clock, which is
                    // what the countdown reads.
                    m_GoldSaleEventEndTime = eventDate.EndTime.AddSeconds(-SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);

                    m_RemainTimeObj.SetActive(true);
                    // Draws once right away; the coroutine is started by name so StopCoroutine
                    // with the same string can stop it.
                    UpdateGoldSaleEventEndTime();
                    StartCoroutine("UpdateGoldSaleEventEndTimeRoutine");
                }   
            }

            // The list count is re-read from DBManager on each pass, and items are fetched by
            // index.
            for(int i=0; i<SingletonBehaviour<DBManager>.Instance.GetPurchaseGoldList().Count; i++)
            {
                Gold priceGold = SingletonBehaviour<DBManager>.Instance.GetPurchaseGold(i);

                GameObject obj = Instantiate(m_GoldListItemPrefab) as GameObject;
                obj.transform.parent = m_BuyCashPageGrid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = string.Format("CashListItem{0}", i);

                GoldListItem goldListItem = obj.GetComponent<GoldListItem>();
                goldListItem.SetData(priceGold, m_GoldSaleEventEndTime.HasValue);
            }

            m_BuyCashPageGrid.cellWidth = C_CASH_WIDTH;
            m_BuyCashPageGrid.Reposition();

            Vector3 tempPos = m_BuyCashPageGrid.transform.localPosition;
            tempPos.x = -455f;
            m_BuyCashPageGrid.transform.localPosition = tempPos;

            m_CashList.setOpen();
            m_TitleBar.setOpen();

            SetTitleLabel("ui_cashshop_gold_buy");

            // The gold page hides the balance display that the cash page shows.
            m_LebiBalanceObj.SetActive(false);
        }
        else
        {
            // Stops the countdown that was started by name when the page opened.
            StopCoroutine("UpdateGoldSaleEventEndTimeRoutine");

            m_CashList.setClose();
            m_TitleBar.setClose();
        }
    }

    /// <summary>
    /// Refreshes the bar and label and returns true once the bar reaches 1, which the coroutine
    /// treats as the sale having ended.
    /// </summary>
    private bool UpdateGoldSaleEventEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_GoldSaleEventEndTime.Value, m_GoldSaleEventTotalSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_GoldSaleEventEndTime.Value, "ui_cashshop_gold_sale_period_d", "ui_cashshop_gold_sale_period_h", "ui_cashshop_gold_sale_period_m");

        if(m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Polls every physics step; when the sale ends it closes the page through OnClickBackBtn, if
    /// the list is still open, and exits.
    /// </summary>
    private IEnumerator UpdateGoldSaleEventEndTimeRoutine()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            if(UpdateGoldSaleEventEndTime() == true)
            {
                if(m_CashList.IsOpen == true)
                {
                    OnClickBackBtn();
                }

                yield break;
            }
        }
    }

    void SetTitleLabel(string strTitle)
    {
        m_LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
    }

    /// <summary>
    /// Opening prepares the empty list, registers for the SC_SHOP_MATCH_LIST reply and sends the
    /// request; the grid fills and m_CashList opens later in OnRecv_SC_ShopMatch_List, while the
    /// match title bar opens now.
    /// </summary>
    void OpenBuyMatchPage(bool flag)
    {
        MenuMain.instance.ShowCurPage(flag ? false : true);

        if (flag)
        {
            m_BuyCashPageObj.SetActive(true);
            m_RemainTimeObj.SetActive(false);

            ClearGrid();

            m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
            m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_SHOP_MATCH_LIST, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_ShopMatch_List(), false);

            m_MatchShopTitleBar.setOpen();

            m_LabelMatchShopTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_quest_main_title");
        }
        else
        {
            m_CashList.setClose();
            m_MatchShopTitleBar.setClose();

            // Deregistering on close keeps a late reply from refilling the grid.
            SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SHOP_MATCH_LIST, this);
        }
    }

    /// <summary>
    /// The reply's records follow in RecvBuf from attachedInfoStartOffset, each of fixed
    /// BasicMatchMakret size, so record i sits at offset + i * size (a size of 24 and i = 2 give
    /// offset + 48).
    /// </summary>
    private void OnRecv_SC_ShopMatch_List(SC_ShopMatch_List msg, int attachedInfoStartOffset)
    {
        ClearGrid();

        m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
        m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

        int structSize = CNetConverter.GetSize<BasicMatchMakret>();

        for (int i = 0; i < msg.count; i++)
        {
            BasicMatchMakret priceMatch = CNetConverter.ByteArrayToObject<BasicMatchMakret>(
                SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * structSize);

            GameObject obj = Instantiate(m_MatchShopListItemPrefab) as GameObject;
            obj.transform.parent = m_BuyCashPageGrid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            obj.name = string.Format("CashListItem{0}", i);

            obj.GetComponent<MatchShopListItem>().SetData(priceMatch);
        }

        // Match items use a narrower cell and a different fixed x (-469) than cash and gold.
        m_BuyCashPageGrid.cellWidth = C_MATCH_WIDTH;
        m_BuyCashPageGrid.Reposition();

        Vector3 tempPos = m_BuyCashPageGrid.transform.localPosition;
        tempPos.x = -469f;
        m_BuyCashPageGrid.transform.localPosition = tempPos;

        m_CashList.setOpen();
    }

    /// <summary>
    /// Collects children first and destroys them afterwards, because destroying while indexing by
    /// childCount would shift the indices; DestroyImmediate empties the grid before new items are
    /// added and Reposition runs.
    /// </summary>
    void ClearGrid()
    {
        List<Transform> kChildTransformList = new List<Transform>();
        for (int i = 0; i < m_BuyCashPageGrid.transform.childCount; i++)
        {
            kChildTransformList.Add(m_BuyCashPageGrid.transform.GetChild(i));
        }

        foreach (Transform t in kChildTransformList)
        {
            DestroyImmediate(t.gameObject);
        }
    }

    void OnClickMatchShopInfoBtn()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_quest_info_title", "ui_cashshop_quest_info", null, null, false);
    }

    /// <summary>
    /// Back-button handler; it hides only the menu and leaves any open page alone.
    /// </summary>
    public void AppBackButtonClick()
    {
        Open(false);
    }
}
