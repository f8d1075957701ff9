/*
 * Lists the club's war items by category in a tabbed grid and handles using them. Open resets the
 * tabs, then shows the grid at once or, if that category's inventory is not loaded yet, requests
 * the item list and shows the grid when the reply arrives. Switching tabs rebuilds the grid
 * through OnStateChangeCType. Clicking a row opens a confirmation box whose callback sends
 * CS_Club_Item_Use, and a successful reply reopens the popup so the refetched counts appear.
 * MASTER items are tracked apart from NORMAL and SUIT items, which share one loaded flag.
 */
using UnityEngine;


public class ClubWarItemPopup : MonoBehaviour
{
    /// <summary>
    /// Checkbox i is the tab for m_ShowCTypeList[i]: 0 NORMAL, 1 SUIT, 2 MASTER.
    /// </summary>
    public UICheckbox[] m_ClubWarItemCTypeCheckbox;
    public GameObject m_ClubWarItemInvenUIPrefab;
    public UIGrid m_Grid;

    public GameObject m_PrefabMsgBoxClubItemUse;
    public Transform m_MsgBoxClubItemUseParent;

    /// <summary>
    /// The category being shown; SendRequest and RefreshItems also use it to pick the master or the
    /// normal inventory.
    /// </summary>
    private eClubWarItemCType m_OpenType;
    /// <summary>
    /// When true, the other tabs are dimmed and cannot be clicked.
    /// </summary>
    private bool m_OpenTypeOnly = false;
    private CardInfoPopup m_CardInfoPopup;
    private MsgBoxClubItemUse m_MsgBoxClubItemUse;

    private eClubWarItemCType[] m_ShowCTypeList = new eClubWarItemCType[]
    {
        eClubWarItemCType.NORMAL,
        eClubWarItemCType.SUIT,
        eClubWarItemCType.MASTER
    };


    /// <summary>
    /// Set while the popup is enabled and null otherwise.
    /// </summary>
    public static ClubWarItemPopup Instance { get; private set; }


    void Awake()
    {
        for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
        {
            // Allowing no checked tab lets every tab be reset to unchecked, here and in Open; Show
            // turns this off again.
            m_ClubWarItemCTypeCheckbox[i].optionCanBeNone = true;

            m_ClubWarItemCTypeCheckbox[i].onStateChange = OnStateChangeCType;
        }

        for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
        {
            m_ClubWarItemCTypeCheckbox[i].isChecked = false;
        }
    }

    void OnEnable()
    {
        Instance = this;

        // Registered only while enabled; AppBackButtonClick closes the popup.
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        Instance = null;

        AppBackButtonManager.Instance.RemoveObject(this);
        
        // Destroys the grid rows on hide, so a later Open starts from an empty grid.
        Clear();
    }

    void AppBackButtonClick()
    {
        OnClickClose();
    }

    void Clear()
    {
        // Includes inactive rows; DestroyImmediate removes them at once, before new rows are added
        // and repositioned in the same frame.
        ClubWarItemInvenUI[] items = m_Grid.GetComponentsInChildren<ClubWarItemInvenUI>(true);
        foreach (ClubWarItemInvenUI item in items)
        {
            DestroyImmediate(item.gameObject);
        }
    }

    public void Open(eClubWarItemCType openType, bool openTypeOnly = false, CardInfoPopup cardInfoPopup = null)
    {
        m_OpenType = openType;
        m_OpenTypeOnly = openTypeOnly;
        m_CardInfoPopup = cardInfoPopup;

        for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
        {
            m_ClubWarItemCTypeCheckbox[i].optionCanBeNone = true;
        }
        for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
        {
            m_ClubWarItemCTypeCheckbox[i].isChecked = false;
        }

        // A true result means a list request is in flight, and Show then runs from
        // OnRecv_SC_Club_Item_List instead.
        if (SendRequest())
            return;

        Show();
    }

    bool SendRequest()
    {
        // MASTER checks IsInitMaster, while NORMAL and SUIT share IsInitNormal. The receiver is
        // registered before sending so the reply is routed here.
        if ((m_OpenType == eClubWarItemCType.MASTER && !Singleton<ClubItemInventory>.Instance.IsInitMaster)
            || (m_OpenType != eClubWarItemCType.MASTER && !Singleton<ClubItemInventory>.Instance.IsInitNormal))
            {
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_LIST, this);

            CS_Club_Item_List send = new CS_Club_Item_List();
            send.club_sid = Singleton<ClubManager>.Instance.GetClubSID();
            send.master = m_OpenType == eClubWarItemCType.MASTER ? true : false;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send);
            return true;
        }

        return false;
    }

    void Show()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < m_ShowCTypeList.Length; i++)
        {
            if (m_ShowCTypeList[i] == m_OpenType)
            {
                // A tab that is still checked, as after RefreshItems or a tab change that had to
                // fetch first, gets its rows built here; an unchecked tab is filled by
                // OnStateChangeCType when it is checked on the next line.
                if (m_ClubWarItemCTypeCheckbox[i].isChecked)
                {
                    eClubWarItemType[] itemtypelist = Singleton<ClubItemInventory>.Instance.GetItemTypes(m_ShowCTypeList[i]);
                    for (int j = 0; j < itemtypelist.Length; j++)
                    {
                        ClubWarItemInvenUI info = CreateNewItem(j).GetComponent<ClubWarItemInvenUI>();
                        info.SetData(m_ShowCTypeList[i], itemtypelist[j], this);
                    }

                    m_Grid.Reposition();
                }
                m_ClubWarItemCTypeCheckbox[i].isChecked = true;
                UIWidget[] widgets = m_ClubWarItemCTypeCheckbox[i].GetComponentsInChildren<UIWidget>(true);
                foreach (UIWidget widget in widgets)
                {
                    // Every widget except the check mark is set, so the mark keeps its own alpha.
                    if (!m_ClubWarItemCTypeCheckbox[i].checkSprite.Equals(widget))
                        widget.alpha = 1.0f;
                }
            }
            else
            {
                UIWidget[] widgets = m_ClubWarItemCTypeCheckbox[i].GetComponentsInChildren<UIWidget>(true);
                foreach (UIWidget widget in widgets)
                {
                    if (!m_ClubWarItemCTypeCheckbox[i].checkSprite.Equals(widget))
                        widget.alpha = m_OpenTypeOnly ? 0.5f : 1.0f;
                }
            }
            // With openTypeOnly every tab's collider is off, so the user cannot switch categories.
            m_ClubWarItemCTypeCheckbox[i].collider.enabled = !m_OpenTypeOnly;

            // The MASTER tab is clickable only for the club leader and is dimmed otherwise,
            // overriding the collider and alpha set above.
            if (m_ShowCTypeList[i] == eClubWarItemCType.MASTER)
            {
                m_ClubWarItemCTypeCheckbox[i].collider.enabled = !m_OpenTypeOnly && Singleton<ClubManager>.Instance.IsClubLeader();

                UIWidget[] widgets = m_ClubWarItemCTypeCheckbox[i].GetComponentsInChildren<UIWidget>(true);
                foreach (UIWidget widget in widgets)
                {
                    if (!m_ClubWarItemCTypeCheckbox[i].checkSprite.Equals(widget))
                        widget.alpha = (m_OpenTypeOnly || !Singleton<ClubManager>.Instance.IsClubLeader()) ? 0.5f : 1.0f;
                }
            }
        }
        // From here on, a tab click can no longer leave every tab unchecked.
        for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
        {
            m_ClubWarItemCTypeCheckbox[i].optionCanBeNone = false;
        }
    }

    void OnRecv_SC_Club_Item_List(SC_Club_Item_List msg, int attachedInfoStartOffset)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_LIST, this);

        // Items follow the message as fixed-size Club_Item records starting at
        // attachedInfoStartOffset; if GetSize returns 12, item 2 is read at offset + 24.
        int nSize = CNetConverter.GetSize<Club_Item>();
        // The category is cleared first, so the reply replaces the stored items rather than adding
        // to them.
        Singleton<ClubItemInventory>.Instance.Clear(msg.master);
        for (int i = 0; i < msg.count; i++)
        {
            Club_Item memb = CNetConverter.ByteArrayToObject<Club_Item>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (i * nSize), null);
            Singleton<ClubItemInventory>.Instance.SetClubItem(memb);
        }

        // Only the category that was fetched is marked as loaded.
        if (msg.master)
        {
            Singleton<ClubItemInventory>.Instance.IsInitMaster = true;
        }
        else
        {
            Singleton<ClubItemInventory>.Instance.IsInitNormal = true;
        }

        Show();
    }

    void OnStateChangeCType(bool state)
    {
        // Acts only when a tab becomes checked; unchecking is ignored.
        if (state)
        {
            Clear();
            for (int i = 0; i < m_ClubWarItemCTypeCheckbox.Length; i++)
            {
                if (m_ClubWarItemCTypeCheckbox[i].isChecked)
                {
                    Debug.Log(m_ShowCTypeList[i]);
                    m_OpenType = m_ShowCTypeList[i];
                    // If the category still needs fetching, the grid stays empty until the reply
                    // calls Show.
                    if (SendRequest())
                        return;

                    eClubWarItemType[] itemtypelist = Singleton<ClubItemInventory>.Instance.GetItemTypes(m_ShowCTypeList[i]);
                    for (int j = 0; j < itemtypelist.Length; j++)
                    {
                        ClubWarItemInvenUI info = CreateNewItem(j).GetComponent<ClubWarItemInvenUI>();
                        info.SetData(m_ShowCTypeList[i], itemtypelist[j], this);
                    }

                    m_Grid.Reposition();
                }
            }
        }
    }

    GameObject CreateNewItem(int index)
    {
        GameObject tObj = Instantiate(m_ClubWarItemInvenUIPrefab) as GameObject;
        tObj.transform.parent = m_Grid.transform;
        tObj.transform.localPosition = Vector3.zero;
        tObj.transform.localScale = Vector3.one;
        // Rows are named by two-digit index, so 3 becomes 03.
        tObj.name = string.Format("{0:d2}", index);
        return tObj;
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    MsgBoxClubItemUse CreateMsgBoxClubItemUse()
    {
        // When opened from a card info popup, that popup's box is used; otherwise one box is
        // created on first use and then reused.
        if (m_CardInfoPopup != null)
            return m_CardInfoPopup.CreateMsgBoxClubItemUse();

        if (m_MsgBoxClubItemUse == null)
        {
            GameObject obj = Instantiate(m_PrefabMsgBoxClubItemUse) as GameObject;
            Transform objTr = obj.transform;
            objTr.parent = m_MsgBoxClubItemUseParent;
            objTr.localScale = Vector3.one;
            objTr.localPosition = Vector3.zero;
            m_MsgBoxClubItemUse = obj.GetComponent<MsgBoxClubItemUse>();
        }
        return m_MsgBoxClubItemUse;
    }
    public void OnClickClubWarItem(eClubWarItemType itemtype)
    {
        eClubWarItemCType ctype = itemtype.ToCType();
        MsgBoxClubItemUse ui = CreateMsgBoxClubItemUse();
        if(ctype == eClubWarItemCType.SUIT)
        {
            // The upgrade stone shows only its owned count. Suit levels open the suit entry with
            // the card from the card info popup, or with null when there is none.
            if(itemtype == eClubWarItemType.SUITUP)
            {
                ui.OpenSuitUpgradeStone(Singleton<ClubItemInventory>.Instance.GetClubItemCnt(itemtype));
            }
            else
            {
                ui.OpenSuit(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit((int)itemtype), m_CardInfoPopup == null ? null : m_CardInfoPopup.CardInfo);
            }
        }
        else
        {
            var tbldata = SingletonBehaviour<DBManager>.Instance.GetClubWarItem((int)itemtype);
            // Other items open a generic box with the master flag, icon, usage-type text, name,
            // content text and count; confirming it calls SendItemUse.
            ui.OpenItem(ctype == eClubWarItemCType.MASTER, ClubItemInventory.GetSpriteName(itemtype), GetTypeTextID(tbldata.ClubWar_Item_Type), tbldata.ClubWar_Item_Text, GetTypeContentID(itemtype), Singleton<ClubItemInventory>.Instance.GetClubItemCnt(itemtype), delegate()
                {
                    SendItemUse(itemtype);
                });
        }
        
    }

    /// <summary>
    /// Maps the table's item type number to a text key: 2 and 3 have their own keys, while 1 and
    /// any other number fall back to the once key.
    /// </summary>
    public static string GetTypeTextID(int type)
    {
        switch (type)
        {
            case 2:
                return "ui_clubwar_item_type_day";
            case 3:
                return "ui_clubwar_item_type_permanent";
            case 1:
            default:
                return "ui_clubwar_item_type_once";
        }
    }
    /// <summary>
    /// Returns the usage text key for non-suit items; unlisted types give null.
    /// </summary>
    public static string GetTypeContentID(eClubWarItemType type)
    {
        switch (type)
        {
            case eClubWarItemType.ATTENDANCE:
                return "ui_clubwar_item_use_attendance_content";
            case eClubWarItemType.BROADCAST:
                return "ui_clubwar_item_use_personal_broadcasting_content";
            case eClubWarItemType.CLUBBALL:
                return "ui_clubwar_item_use_clubball_content";
            case eClubWarItemType.COOLTIME:
                return "ui_clubwar_item_use_cooltime_content";
            case eClubWarItemType.INVEST:
                return "ui_clubwar_item_use_invest_point_content";
            case eClubWarItemType.MEMBER:
                return "ui_clubwar_item_use_member_select_content";
            case eClubWarItemType.PR:
                return "ui_clubwar_item_use_club_broadcasting_content";
            case eClubWarItemType.PVPGLOBE:
                return "ui_clubwar_item_use_battleball_content";

        }

        return null;
    }

    /// <summary>
    /// Drops the grid rows and the stored items for the current category, then calls SendRequest,
    /// which fetches again only if that category's loaded flag is false.
    /// </summary>
    public void RefreshItems()
    {
        Clear();
        Singleton<ClubItemInventory>.Instance.Clear(m_OpenType == eClubWarItemCType.MASTER);
        SendRequest();
    }

    /// <summary>
    /// Item type of the last CS_Club_Item_Use, read by the reply handler.
    /// </summary>
    private eClubWarItemType m_UseSendType;

    void SendItemUse(eClubWarItemType itemtype)
    {
        // Broadcast items send no use request here; the popup closes and the chat popup opens for
        // that item type.
        if (itemtype == eClubWarItemType.BROADCAST || itemtype == eClubWarItemType.PR)
        {
            if (MsgBoxManager.Instance != null)
            {
                OnClickClose();
                MsgBoxManager.Instance.ChatPopup.Open(true, itemtype);
            }
            return;
        }

        // Club balls cannot be used during the preseason; the notice is shown without contacting
        // the server.
        if (itemtype == eClubWarItemType.CLUBBALL && Singleton<ClubManager>.Instance.IsPreSeason)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_off_fail");
            return;
        }

        // Marks the item's category as not loaded, so the next Open fetches its counts again.
        if (itemtype.ToCType() == eClubWarItemCType.MASTER)
        {
            Singleton<ClubItemInventory>.Instance.IsInitMaster = false;
        }
        else
        {
            Singleton<ClubItemInventory>.Instance.IsInitNormal = false;
        }

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);
        CS_Club_Item_Use send = new CS_Club_Item_Use();
        send.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
        send.item_id = (int)itemtype;
        m_UseSendType = itemtype;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send);
    }

    void OnRecv_SC_Club_Item_Use(SC_Club_Item_Use msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);

        // Result 0 is success; reopening with the saved arguments refetches the category, since
        // SendItemUse cleared its loaded flag.
        if (msg.result == 0)
        {
            // Using MEMBER also requests fresh club PvP info before reopening.
            if (m_UseSendType == eClubWarItemType.MEMBER)
            {
                CS_Club_Pvp_Info send = new CS_Club_Pvp_Info();
                send.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send);
                Open(m_OpenType, m_OpenTypeOnly, m_CardInfoPopup);
            }
            else
                Open(m_OpenType, m_OpenTypeOnly, m_CardInfoPopup);
        }
        else
        {
            if (MsgBoxManager.Instance == null)
                return;

            // Result codes are read per item type; a code with no case here falls through to the
            // generic error message below.
            switch (m_UseSendType)
            {
                case eClubWarItemType.COOLTIME:
                    if (msg.result == 2)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_cooltime_fail_title", "ui_clubwar_item_use_cooltime_first_fail");
                        return;
                    }
                    else if (msg.result == 3)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
                        return;
                    }
                    else if (msg.result == 4)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_cooltime_fail_title", "ui_clubwar_item_use_cooltime_full_fail");
                        return;
                    }
                    break;
                case eClubWarItemType.PVPGLOBE:
                    if (msg.result == 3)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
                        return;
                    }
                    else if (msg.result == 4)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_battleball_fail_title", "ui_clubwar_item_use_battleball_full_fail");
                        return;
                    }
                    break;
                case eClubWarItemType.CLUBBALL:
                    if (msg.result == 3)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
                        return;
                    }
                    if (msg.result == 4)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_full_fail");
                        return;
                    }
                    if (msg.result == 11)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_off_fail");
                        return;
                    }
                    break;
                case eClubWarItemType.ATTENDANCE:
                case eClubWarItemType.MEMBER:
                case eClubWarItemType.INVEST:
                    if (msg.result == 2)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
                        return;
                    }
                    else if (msg.result == 3)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_not_master_fail_content");
                        return;
                    }
                    break;
            }
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_forum_error_db_error");
        }
    }
}
