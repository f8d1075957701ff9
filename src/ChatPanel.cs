/*
 * Runs the chat window. It opens and closes the panel with tweens and picks the channel the player
 * writes to: normal, club, or the broadcast and PR modes that come from club items. It shows
 * incoming messages in a scrolling table that holds about 100 rows. Messages passed to
 * PrintChatMessage wait in a queue, and a coroutine started by Open adds them one per frame; after
 * each add, a table reposition decides whether the view follows the newest row. Messages held by
 * the chat network manager are popped into the table on Open and pushed back from OnDestroy. Init,
 * which Open always calls first, wires the checkbox, submit and reposition callbacks; item uses
 * register a one-shot network receiver before sending and restore the chat mode when the reply
 * comes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatPanel : MonoBehaviour
{
    /// <summary>
    /// The first entry's close callback, set in Init, deactivates the panel, so Open(false) only
    /// starts the closing animations and the object goes inactive when that entry finishes.
    /// </summary>
    public List<SimpleComeOutBehaviour> m_ComeOutObjList;
    public List<UILabel> m_NoticeLabels = new List<UILabel>();
    public List<GameObject> m_NoticeBtns = new List<GameObject>();

    public GameObject m_MiniChatPrefab;
    public UICheckbox m_ChatNormalChk;
    public UICheckbox m_ChatNormalJAChk;
    public UICheckbox m_ChatClubChk;

    public UIDraggablePanel m_DragPanel;
    public UITable m_DragTable;
    public GameObject m_ListItemPrefab;

    public UIInput m_Write;
    public UILabel m_WriteInput;
    public UIInput m_ChNum;
    public UIButtonMessage m_ChangeChBtn;

    public UIButtonMessage m_SwitchBtn;
    public UISprite m_SwitchBtnBg;
    public UISprite m_SwitchPRIcon;
    public UILabel m_SwitchBtnLabel;
    private Color m_SwitchBtnClubColor = new Color(146.0f / 255f, 177.0f / 255f, 1.0f);
    private Color m_SwitchBtnNormalColor = new Color(1.0f, 148.0f / 255f, 96.0f / 255f);
    private Color m_SwitchBtnPRColor = new Color(1.0f, 94.0f / 255f, 1.0f);

    public UILabel m_EnableClub;
    public UILabel m_DisableClub;
    public UILabel m_EnableChNum;
    public UILabel m_DisableChNum;
    public UILabel m_EnableChNumJA;
    public UILabel m_DisableChNumJA;

    public UILabel m_TranLabel;
    public UISprite m_Bg;

    public ChatNoticePopup m_ChatNoticePopup;
    public ChatUserInfoPopup m_ChatUserInfoPopup;
    public ChatCardInfoPopup m_ChatCardInfoPopup;
    public ChatStoneInfoPopup m_ChatStoneInfoPopup;

    public UISlider m_TransSlider;

    public MsgBoxYNBehaviour m_PrConfirm;
    public UISprite m_PrIcon;

    /// <summary>
    /// Guards Init so the callbacks and the report alarm are set up once, on the first Open call.
    /// </summary>
    private bool m_IsInit = false;

    /// <summary>
    /// Scroll bar size seen at the end of the last reposition; a change from 1.0 to below 1.0 means
    /// the content has just grown taller than the clip area.
    /// </summary>
    private float m_befBarSize;
    /// <summary>
    /// Set for each message just before it is added; when true, the next reposition springs the
    /// view to the bottom.
    /// </summary>
    private bool m_ForwardScroll;
    /// <summary>
    /// Set while stored messages are replayed in Open, so the next reposition jumps straight to the
    /// end of the list.
    /// </summary>
    private bool m_OnPopMessage;
    private const float c_Disable_alpha = 0.6f;
    private const float c_Enable_alpha = 1.0f;
    private const float c_Max_alpha = 0.8f;
    private const float c_Min_alpha = 0.2f;

    /// <summary>
    /// SYSTEM here means neither channel is on, and SetSwitchBtnState then disables writing.
    /// </summary>
    private eChatType m_CurrentChatMode = eChatType.NORMAL;
    /// <summary>
    /// Queue filled by PrintChatMessage and drained front first by AddItemCouroutine.
    /// </summary>
    private List<ChatMessage> m_WaitMsg = new List<ChatMessage>();
    /// <summary>
    /// Displayed rows, oldest first; AddItem trims the front, and OnDestroy hands their messages
    /// back to the network manager.
    /// </summary>
    private List<ChatListItem> m_ContentItems = new List<ChatListItem>();
    /// <summary>
    /// Only ever increases, giving each row a unique name in CreateNewItem.
    /// </summary>
    private int m_ContentIndex = 0;

    /// <summary>
    /// MAX means no club item is in use; BROADCAST or PR keep the panel in the matching send mode
    /// until the item flow ends or is cancelled.
    /// </summary>
    private eClubWarItemType m_UseItemType = eClubWarItemType.MAX;

    private const string c_SaveTransparent = "SaveTransparent";
    /// <summary>
    /// Slider position from 0 to 1, not the alpha itself; OnSliderChange maps it to the background
    /// alpha.
    /// </summary>
    private float m_SavedTransparent = 1.0f;

    private ChatMessage m_ReportAlarm;
    private DateTime m_LastReportAlarm;

    /// <summary>
    /// Registered with the back-button manager only while active, so the back key reaches
    /// AppBackButtonClick only when the panel is shown.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Init()
    {
        if (!m_IsInit)
        {
            m_ComeOutObjList[0].OnEndCloseFunc = () =>
            {
                gameObject.SetActive(false);
            };

            // From here on, the normal checkbox and both channel-number labels refer to the JA
            // variants, so every later use, including the callback wiring below, acts on those
            // objects.
            m_ChatNormalChk = m_ChatNormalJAChk;
            m_EnableChNum = m_EnableChNumJA;
            m_DisableChNum = m_DisableChNumJA;

            m_ChatNormalChk.onStateChange = OnActivateNormal;
            m_ChatClubChk.onStateChange = OnActivateClub;
            m_DragTable.onReposition = OnRepositionTable;
            m_Write.validator = OnValidateChatContents;
            m_Write.onSubmit = OnSubmitChat;
            m_IsInit = true;

            // Set back by one hour and one second, so the first Update check, which needs more
            // than one hour, passes at once and the report notice is queued right after the first
            // opening.
            m_LastReportAlarm = DateTime.Now - new TimeSpan(1, 0, 1);
            ChatMessage msg = new ChatMessage();
            msg.ChatType = eChatType.SYSTEM;
            msg.ChatSystemType = eChatSystemType.ALARM;
            string content = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_report_notice_content");
            // Wraps the writer prefix and content in NGUI color markup; the message is built once
            // and reused for every hourly repeat.
            msg.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), content);
            m_ReportAlarm = msg;
        }
    }

    void Update()
    {
        // The alarm goes through the wait queue, so it appears only while the draining coroutine
        // is running.
        if ((DateTime.Now - m_LastReportAlarm).TotalHours > 1)
        {
            PrintChatMessage(m_ReportAlarm);
            m_LastReportAlarm = DateTime.Now;
        }
    }

    public void Open(bool flag, eClubWarItemType itemType = eClubWarItemType.MAX)
    {
        // Init runs on every call, including when closing, but does its work only the first time.
        Init();

        if (flag)
        {
            gameObject.SetActive(true);

            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");

            // The checkboxes mirror flags kept by the chat network manager, so the settings carry
            // over between openings.
            m_ChatNormalChk.isChecked = SingletonBehaviour<ChatNetworkManager>.Instance.NormalChatF;
            m_ChatClubChk.isChecked = SingletonBehaviour<ChatNetworkManager>.Instance.ClubChatF;

            // An item use needs normal chat; with normal chat off, a warning is shown, the item is
            // dropped and the panel opens in a plain mode.
            if(itemType != eClubWarItemType.MAX)
            {
                // 개인 채팅금지일때
                if(!SingletonBehaviour<ChatNetworkManager>.Instance.NormalChatF)
                {
                    if(GetNotice() != null)
                    {
                        GetNotice().Open(null, string.Empty, "ui_clubwar_item_use_personal_broadcasting_warning");
                    }
                    itemType = eClubWarItemType.MAX;
                }
            }
            m_UseItemType = itemType;

            // Priority: broadcast item, PR item, normal checkbox, club checkbox, else SYSTEM. For
            // example, with no item, normal off and club on, the result is CLUB.
            eChatType currentChatmode = (itemType == eClubWarItemType.BROADCAST ? eChatType.BROADCAST : (itemType == eClubWarItemType.PR ? eChatType.PR : (m_ChatNormalChk.isChecked ? eChatType.NORMAL : (m_ChatClubChk.isChecked ? eChatType.CLUB : eChatType.SYSTEM))));
            // The computed mode replaces the current one only for item modes, or when the current
            // mode no longer holds: NORMAL with normal unchecked, CLUB with club unchecked, or a
            // previous item mode. So a panel last left in CLUB stays in CLUB while club is still
            // checked, even if normal is checked too.
            if (m_CurrentChatMode != currentChatmode)
            {
                if (currentChatmode == eChatType.BROADCAST || currentChatmode == eChatType.PR)
                {
                    m_CurrentChatMode = currentChatmode;
                    // PR needs no typed text, so its confirm box opens straight away and its yes
                    // action sends the item use; BROADCAST instead waits for the player to submit
                    // a message.
                    if(currentChatmode == eChatType.PR)
                    {
                        m_PrIcon.spriteName = "club_item_chat_shout_m";
                        m_PrConfirm.Open(() =>
                        {
                            SendPRMessage();
                        }
                        , "ui_clubwar_item_use_club_broadcasting_title", "ui_clubwar_item_use_club_broadcasting_use");
                    }
                }
                else if (m_CurrentChatMode == eChatType.NORMAL && !m_ChatNormalChk.isChecked)
                {
                    m_CurrentChatMode = currentChatmode;
                }
                else if (m_CurrentChatMode == eChatType.CLUB && !m_ChatClubChk.isChecked)
                {
                    m_CurrentChatMode = currentChatmode;
                }
                else if (m_CurrentChatMode == eChatType.BROADCAST || m_CurrentChatMode == eChatType.PR)
                {
                    m_CurrentChatMode = currentChatmode;
                }
            }
            

            SetSwitchBtnState();
            SetTitle();


            foreach (SimpleComeOutBehaviour comeout in m_ComeOutObjList)
            {
                comeout.setOpen();
            }

            // Reset then Play(true) replays the fade-in from the start on each opening; closing
            // plays the same tweens backwards.
            m_DragPanel.GetComponent<TweenAlpha>().Reset();
            m_DragPanel.GetComponent<TweenAlpha>().Play(true);
            m_DragPanel.transform.parent.gameObject.GetComponent<TweenAlpha>().Reset();
            m_DragPanel.transform.parent.gameObject.GetComponent<TweenAlpha>().Play(true);


            // Stored messages are added directly, skipping the wait queue, and each one sets
            // m_OnPopMessage so the reposition that follows jumps to the end.
            m_ForwardScroll = false;
            List<ChatMessage> repop = SingletonBehaviour<ChatNetworkManager>.Instance.PopMessage();
            foreach (ChatMessage cm in repop)
            {
                m_OnPopMessage = true;
                AddItem(cm);
                m_DragTable.Reposition();
            }

            // A draining coroutine starts on each opening; deactivating the object at the end of
            // closing stops the one that is running.
            StartCoroutine(AddItemCouroutine());

            // Read with a per-player key, defaulting to 1, the top of the slider range.
            m_SavedTransparent = PlayerPrefs.GetFloat(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveTransparent), 1.0f);
            m_TransSlider.sliderValue = m_SavedTransparent;
        }
        else
        {
            // Sub-popups are closed first so none stays over the closing panel.
            CloseAllSubPopup();

            m_DragPanel.GetComponent<TweenAlpha>().Play(false);
            m_DragPanel.transform.parent.gameObject.GetComponent<TweenAlpha>().Play(false);

            foreach (SimpleComeOutBehaviour comeout in m_ComeOutObjList)
            {
                comeout.setClose();
            }
        }
    }

    void OnDestroy()
    {
        // Only rows in the table are handed back; messages still waiting in m_WaitMsg are not.
        List<ChatMessage> repush = new List<ChatMessage>();
        foreach (ChatListItem cli in m_ContentItems)
        {
            repush.Add(cli.ChatMessage);
        }

        SingletonBehaviour<ChatNetworkManager>.Instance.PushMessage(repush);
    }

    void SetTitle()
    {
        m_EnableChNum.text = SingletonBehaviour<ChatNetworkManager>.Instance.Channel.ToString();
        m_DisableChNum.text = SingletonBehaviour<ChatNetworkManager>.Instance.Channel.ToString();
        m_EnableClub.text = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_club_title");
        m_DisableClub.text = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_club_title");

        List<string> notices = SingletonBehaviour<ChatNetworkManager>.Instance.Notice;
        int nextIdx = 0;
        string notice = null;
        // The first label always shows a fixed text; later labels take server notices in order,
        // cut at the first line break, and labels past the last notice get empty text. For
        // example, with three labels and notices ["A\nB"], the labels read the fixed text, "A" and
        // "".
        for (int i = 0; i < m_NoticeLabels.Count; i++)
        {
            if (i == 0)
            {
                notice = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_notice_1st");
            }
            else if (notices.Count <= nextIdx)
            {
                notice = string.Empty;
            }
            else
            {
                notice = notices[nextIdx++];
                if (notice.IndexOf('\n') >= 0)
                {
                    notice = notice.Substring(0, notice.IndexOf('\n'));
                }
            }

            m_NoticeLabels[i].text = notice;
            // A notice button is shown only when its label has text other than whitespace.
            m_NoticeBtns[i].SetActive(!string.IsNullOrEmpty(notice.Trim()));
        }
    }

    char OnValidateChatContents(string currentText, char c)
    {
        // Counts extra bytes at half weight against maxChars. With maxChars 12, a 10-character
        // text of 16 bytes gives 16 >= 12 and (16 - 10) / 2 + 10 = 13 >= 12, so '\0' is returned
        // in place of the typed character; a 10-character text of 10 bytes fails the first test
        // and passes.
        byte[] bytes = Util.GetBytes(currentText);
        if (bytes.Length >= m_Write.maxChars &&
            (bytes.Length - currentText.Length) / 2 + currentText.Length >= m_Write.maxChars)
        {
            return '\0';
        }

        return c;
    }

    void OnClickChangeChBtn()
    {
        m_ChNum.selected = true;
    }

    public void PrintChatMessage(ChatMessage cm)
    {
        // Only queues the message; it is shown later by AddItemCouroutine.
        m_WaitMsg.Add(cm);
    }

    IEnumerator AddItemCouroutine()
    {
        while (true)
        {
            // Polls every 0.1 seconds while the queue is empty, and otherwise adds one message per
            // frame.
            if (m_WaitMsg.Count == 0)
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }


            ChatMessage cm = m_WaitMsg[0];
            // Decided before the row is added: follow the newest row if the view is already near
            // the end (scroll value above 0.95), or if the message is the player's own non-system
            // message.
            m_ForwardScroll = (m_DragPanel.verticalScrollBar.scrollValue > 0.95 || (cm.IsMine && cm.ChatType != eChatType.SYSTEM));

            AddItem(cm);

            m_WaitMsg.Remove(cm);
            // Reposition lays out the table, whose onReposition callback, set in Init, is
            // OnRepositionTable, where the scroll decision is applied.
            m_DragTable.Reposition();
            yield return null;
        }
    }

    void AddItem(ChatMessage cm)
    {
        if (cm.ChatType == eChatType.SYSTEM)
        {
            // An alarm refreshes the channel labels and is still added as a row.
            if (cm.ChatSystemType == eChatSystemType.ALARM)
            {
                m_EnableChNum.text = SingletonBehaviour<ChatNetworkManager>.Instance.Channel.ToString();
                m_DisableChNum.text = SingletonBehaviour<ChatNetworkManager>.Instance.Channel.ToString();
            }
            else if (cm.ChatSystemType == eChatSystemType.CLEAR)
            {
                // CLEAR removes every row and returns without adding a row for itself.
                foreach (ChatListItem item in m_ContentItems)
                {
                    DestroyImmediate(item.gameObject);
                }

                m_ContentItems.Clear();
                return;
            }
            else if (cm.ChatSystemType == eChatSystemType.CLUB_CHANNEL_OUT)
            {
                m_ChatClubChk.isChecked = false;
                // Walks backwards so RemoveAt doesn't shift items not yet visited; only club rows
                // are removed, and the message itself is then added.
                for (int i = m_ContentItems.Count - 1; i >= 0; i--)
                {
                    ChatListItem item = m_ContentItems[i];
                    if (item.ChatMessage.ChatType == eChatType.CLUB)
                    {
                        m_ContentItems.RemoveAt(i);
                        DestroyImmediate(item.gameObject);
                    }
                }
            }
            else if (cm.ChatSystemType == eChatSystemType.CLUB_CHANNEL_IN)
            {
                m_ChatClubChk.isChecked = true;
            }
        }

        GameObject lNewObj = CreateNewItem();
        ChatListItem listItem = lNewObj.GetComponent<ChatListItem>();
        listItem.SetData(cm);

        // Checked before adding, so the list settles at 101 rows: at 101 the oldest is destroyed,
        // leaving 100, and the new row makes 101 again.
        if (m_ContentItems.Count > 100)
        {
            ChatListItem removeTarget = m_ContentItems[0];
            m_ContentItems.RemoveAt(0);
            DestroyImmediate(removeTarget.gameObject);
        }

        m_ContentItems.Add(listItem);
    }

    void OnRepositionTable()
    {
        // Refits the table's collider to the new layout.
        NGUITools.AddWidgetCollider(m_DragTable.gameObject);

        if (m_OnPopMessage)
        {
            // SetDragAmount with y 1 moves to the bottom end, and only when the content is taller
            // than the clip area.
            if (m_DragPanel.shouldMoveVertically)
                m_DragPanel.SetDragAmount(0, 1, false);
            m_OnPopMessage = false;
        }
        Bounds b = m_DragPanel.bounds;
        Vector4 c = m_DragPanel.panel.clipRange;

        // Springs to the newest row when m_ForwardScroll is set, or when the content has just
        // grown past the clip height (bar size went from 1.0 to below 1.0).
        if (m_ForwardScroll || (m_befBarSize == 1.0f && m_DragPanel.verticalScrollBar.barSize < 1.0f))
        {
            Vector3 targetPos = m_DragPanel.gameObject.transform.localPosition;
            // Zero-width or zero-height bounds mean there is no laid-out content; returning here
            // also leaves m_befBarSize unchanged.
            if (b.min.x == b.max.x || b.min.y == b.max.y)
                return;

            // Moves the panel so the bottom of the content meets the bottom of the clip area. For
            // example, a clip centre at y 0 with height 400 gives off 200; with bounds min y -500,
            // elementBottom is -300, so the panel moves up by 300.
            float off = c.w * 0.5f;
            float elementBottom = b.min.y + off;
            targetPos.y += c.y - elementBottom;

            SpringPanel.Begin(m_DragPanel.gameObject, targetPos, 10.0f);
        }
        else
        {
            Vector3 targetPos = m_DragPanel.gameObject.transform.localPosition;

            // Content shorter than the clip keeps the scroll bar at value 1.
            if ((b.max.y - b.min.y) < c.w)
            {
                m_DragPanel.verticalScrollBar.scrollValue = 1f;
            }
        }

        m_befBarSize = m_DragPanel.verticalScrollBar.barSize;
    }

    GameObject CreateNewItem()
    {
        GameObject newObj = Instantiate(m_ListItemPrefab) as GameObject;

        newObj.transform.parent = m_DragTable.transform;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localScale = Vector3.one;
        // Zero-padded to eight digits so that name order follows creation order; for example, 5
        // becomes 00000005 and sorts before 00000012.
        newObj.name = string.Format("{0:d8}", m_ContentIndex++);
        
        return newObj;
    }

    void OnClickSwitchBtn()
    {
        // Switching by hand abandons any pending item mode.
        m_UseItemType = eClubWarItemType.MAX;

        // From NORMAL, it moves to CLUB only if club is checked; from any other mode, item modes
        // included, it moves to NORMAL only if normal is checked; otherwise the mode stays as it
        // is.
        if (m_CurrentChatMode == eChatType.NORMAL)
        {
            if (m_ChatClubChk.isChecked)
            {
                m_CurrentChatMode = eChatType.CLUB;
            }
        }
        else
        {
            if (m_ChatNormalChk.isChecked)
            {
                m_CurrentChatMode = eChatType.NORMAL;
            }
        }

        SetSwitchBtnState();
    }

    void SetSwitchBtnState()
    {
        // The icon is hidden first, and only the broadcast and PR branches turn it back on.
        m_SwitchPRIcon.gameObject.SetActive(false);

        // With no channel on, the button shows the normal channel text, but both the button and
        // the input are disabled.
        if (m_CurrentChatMode == eChatType.SYSTEM)
        {
            m_SwitchBtnBg.color = m_SwitchBtnNormalColor;
            m_SwitchBtnLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_normal_channel_button"), SingletonBehaviour<ChatNetworkManager>.Instance.Channel);
            m_SwitchBtn.enabled = false;
            m_Write.enabled = false;
        }
        else
        {
            m_SwitchBtn.enabled = true;
            m_Write.enabled = true;

            if (m_CurrentChatMode == eChatType.NORMAL)
            {
                m_SwitchBtnBg.color = m_SwitchBtnNormalColor;
                m_SwitchBtnLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_normal_channel_button"), SingletonBehaviour<ChatNetworkManager>.Instance.Channel);
            }
            else if (m_CurrentChatMode == eChatType.CLUB)
            {
                m_SwitchBtnBg.color = m_SwitchBtnClubColor;
                m_SwitchBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_club_channel_button");
            }
            else if (m_CurrentChatMode == eChatType.BROADCAST)
            {
                m_SwitchBtnBg.color = m_SwitchBtnPRColor;
                m_SwitchPRIcon.gameObject.SetActive(true);
                m_SwitchPRIcon.spriteName = "club_item_chat_shout";
                m_SwitchBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_all_channel_button");
            }
            else if (m_CurrentChatMode == eChatType.PR)
            {
                m_SwitchBtnBg.color = m_SwitchBtnPRColor;
                m_SwitchPRIcon.gameObject.SetActive(true);
                m_SwitchPRIcon.spriteName = "club_item_chat_shout_m";
                m_SwitchBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_all_channel_button");
            }
        }

        // Disabled controls are dimmed to 0.6 alpha, and enabled ones are set back to 1.
        SetAlphaGroup(m_SwitchBtn.gameObject, m_SwitchBtn.enabled ? c_Enable_alpha : c_Disable_alpha);
        SetAlphaGroup(m_Write.gameObject, m_Write.enabled ? c_Enable_alpha : c_Disable_alpha);
    }

    void SetAlphaGroup(GameObject obj, float alp)
    {
        // Covers every UIWidget under obj, obj's own included.
        List<UIWidget> widgets = new List<UIWidget>(obj.GetComponentsInChildren<UIWidget>());
        foreach (UIWidget wig in widgets)
        {
            wig.alpha = alp;
        }
    }

    void OnActivateNormal(bool state)
    {
        SingletonBehaviour<ChatNetworkManager>.Instance.NormalChatF = state;

        // With no item, the mode is recomputed with normal first; with an item active, only
        // turning normal off ends it, matching the check in Open.
        if (m_UseItemType == eClubWarItemType.MAX)
        {
            m_CurrentChatMode = (m_ChatNormalChk.isChecked ? eChatType.NORMAL : (m_ChatClubChk.isChecked ? eChatType.CLUB : eChatType.SYSTEM));
        }
        else if(!state)
        {
            m_UseItemType = eClubWarItemType.MAX;
            m_CurrentChatMode = (m_ChatNormalChk.isChecked ? eChatType.NORMAL : (m_ChatClubChk.isChecked ? eChatType.CLUB : eChatType.SYSTEM));
        }

        SetSwitchBtnState();

        // Channel changes are offered only while normal chat is on.
        m_ChangeChBtn.enabled = state;
        SetAlphaGroup(m_ChangeChBtn.gameObject, m_ChangeChBtn.enabled ? c_Enable_alpha : c_Disable_alpha);

        // Tells the server about the toggle: type 0 here for normal chat, 1 in OnActivateClub for
        // club chat.
        CS_Talk_Switch req = new CS_Talk_Switch();
        req.type = (byte)0;
        req.on = state ? (byte)1 : (byte)0;
        SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(req);
    }

    void OnActivateClub(bool state)
    {
        // Club chat can't be turned on without a club: the box is unchecked again, and nothing is
        // stored or sent.
        if (state && !Singleton<ClubManager>.Instance.IsMyClubExist)
        {
            if(GetNotice() != null)
            {
                GetNotice().Open(null, "ui_club_main", "ui_club_chat_enter_fail");
            }
            m_ChatClubChk.isChecked = false;
            return;
        }

        SingletonBehaviour<ChatNetworkManager>.Instance.ClubChatF = state;

        // This recompute puts club first, so turning club on switches to CLUB even when normal is
        // also on; an item mode is kept.
        if (m_UseItemType == eClubWarItemType.MAX)
        {
            m_CurrentChatMode = (m_ChatClubChk.isChecked ? eChatType.CLUB : (m_ChatNormalChk.isChecked ? eChatType.NORMAL : eChatType.SYSTEM));
        }
        SetSwitchBtnState();

        CS_Talk_Switch req = new CS_Talk_Switch();
        req.type = (byte)1;
        req.on = state ? (byte)1 : (byte)0;
        SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(req);
    }

    void OnSubmitChNum(string channelNum)
    {
        m_ChNum.text = string.Empty;
        m_ChNum.defaultText = string.Empty;

        // Empty input, or the channel already joined, sends nothing; the input is cleared either
        // way.
        if (string.IsNullOrEmpty(channelNum) || SingletonBehaviour<ChatNetworkManager>.Instance.Channel.ToString().Equals(channelNum))
        {
            return;
        }

        CS_Channel_Join req = new CS_Channel_Join();
        req.channel = long.Parse(channelNum);
        SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(req);
    }

    void OnSubmitChat(string chatMsg)
    {
        // Symbols are stripped before every check, so a message made only of NGUI markup counts as
        // empty.
        chatMsg = NGUITools.StripSymbols(chatMsg);
        if (string.IsNullOrEmpty(chatMsg.Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
            return;
        }

        // 금칙어는 팝업에 보여줌
        if (SingletonBehaviour<DBManager>.Instance.IsProhibited(chatMsg, false, true))
        {
            // A message with prohibited words is not sent; the input keeps the text returned by
            // RemoveProhibited so the player can edit it.
            chatMsg = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(chatMsg, false, true);
            m_Write.text = chatMsg;
            if (GetNotice() != null)
            {
                GetNotice().Open(null, string.Empty, "ui_forum_popup_impossible");
            }
            return;
        }

        // Text made only of asterisks and whitespace, such as "** *", is dropped.
        if (string.IsNullOrEmpty(chatMsg.Replace("*", string.Empty).Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
            return;
        }

        // In broadcast mode, the text goes out through the megaphone item after confirmation
        // instead of as a talk message; the lambda keeps the checked text.
        if(m_CurrentChatMode == eChatType.BROADCAST)
        {
            m_PrIcon.spriteName = "club_item_chat_shout";
            m_PrConfirm.Open(() =>
                {
                    SendBroadcastMessage(chatMsg);
                }
                , "ui_clubwar_item_use_personal_broadcasting_title", "ui_clubwar_item_use_personal_broadcasting_use");
            return;
        }

        C2C_Talk req = new C2C_Talk();
        byte[] nickname = Util.GetBytes(SingletonBehaviour<PlayerAssetManager>.Instance.NickName);
        CNetConverter.ByteCopy(nickname, req.nickname, nickname.Length);
        // 0 for NORMAL, 1 for any other mode.
        req.type = (byte)(m_CurrentChatMode == eChatType.NORMAL ? 0 : 1);
        byte[] msg = Util.GetBytes(chatMsg);
        CNetConverter.ByteCopy(msg, req.chat, msg.Length);
        SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(req);
        m_Write.text = string.Empty;
        m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
    }

    void SendBroadcastMessage(string chatMsg)
    {
        // Registered before sending so the reply reaches OnRecv_SC_Club_Item_Use_Megaphone, which
        // deregisters it, making the handler fire once per send.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE_MEGAPHONE, this);
        
        CS_Club_Item_Use_Megaphone req = new CS_Club_Item_Use_Megaphone();
        req.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
        req.item_id = 4;
        CNetConverter.ByteCopy(chatMsg, req.chat);
        Singleton<ClubItemInventory>.Instance.IsInitNormal = false;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
    }

    void OnRecv_SC_Club_Item_Use_Megaphone(SC_Club_Item_Use_Megaphone msg)
    {
        // Result 0 shows no popup; 2 and 3 have their own texts, and any other nonzero value gets
        // a generic one. Whatever the result, the input is cleared and the mode goes back to club,
        // normal or SYSTEM, in that order.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE_MEGAPHONE, this);
        
        if (GetNotice() != null)
        {
            if(msg.result == 2)
            {
                GetNotice().Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
            }
            else if (msg.result == 3)
            {
                GetNotice().Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_not_master_fail_content");
            }
            else if (msg.result != 0)
            {
                GetNotice().Open(null, "ui_clubwar_item_use_fail_title", "ui_forum_error_db_error");
            }
        }

        m_Write.text = string.Empty;
        m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
        m_CurrentChatMode = (m_ChatClubChk.isChecked ? eChatType.CLUB : (m_ChatNormalChk.isChecked ? eChatType.NORMAL : eChatType.SYSTEM));
        SetSwitchBtnState();
    }

    void SendPRMessage()
    {
        // Same one-shot receiver pattern as the megaphone; the PR item carries no text.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);

        CS_Club_Item_Use req = new CS_Club_Item_Use();
        req.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
        req.item_id = 103;
        Singleton<ClubItemInventory>.Instance.IsInitMaster = false;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
    }

    void OnRecv_SC_Club_Item_Use(SC_Club_Item_Use msg)
    {
        // Only result 3 has its own text, any other nonzero value shows the generic error, and the
        // mode is restored as after a megaphone reply.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);

        if (GetNotice() != null)
        {
            if(msg.result == 3)
            {
                GetNotice().Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
            }
            else if (msg.result != 0)
            {
                GetNotice().Open(null, "ui_clubwar_item_use_fail_title", "ui_forum_error_db_error");
            }
        }

        m_Write.text = string.Empty;
        m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
        m_CurrentChatMode = (m_ChatClubChk.isChecked ? eChatType.CLUB : (m_ChatNormalChk.isChecked ? eChatType.NORMAL : eChatType.SYSTEM));
        SetSwitchBtnState();
    }

    /// <summary>
    /// Cancelling the confirm box leaves the item mode the same way a reply does, without sending
    /// anything.
    /// </summary>
    public void OnClickClosePrMsg()
    {
        m_PrConfirm.gameObject.SetActive(false);

        m_Write.text = string.Empty;
        m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_input");
        m_CurrentChatMode = (m_ChatClubChk.isChecked ? eChatType.CLUB : (m_ChatNormalChk.isChecked ? eChatType.NORMAL : eChatType.SYSTEM));
        SetSwitchBtnState();
    }

    void OnSliderChange(float val)
    {
        // Maps the slider's 0 to 1 onto a background alpha of 0.2 to 0.8, shown as a percent:
        // slider 0 gives 20, slider 1 gives 80.
        float alphaVal = Mathf.Lerp(c_Min_alpha, c_Max_alpha, val);
        // The setter writes to PlayerPrefs on every change.
        Transparent = val;
        SetAlphaGroup(m_Bg.gameObject, alphaVal);
        m_TranLabel.text = Mathf.FloorToInt(alphaVal * 100).ToString();
    }

    public void OpenLink(ChatMessage msg)
    {
        CloseAllSubPopup();

        // Only GET system messages open a popup: the stone popup when the message has no card,
        // otherwise the card popup; other system messages open nothing, and non-system messages
        // open user info.
        if (msg.ChatType == eChatType.SYSTEM)
        {
            if (msg.ChatSystemType == eChatSystemType.GET)
            {
                if(msg.Card == null)
                {
                    m_ChatStoneInfoPopup.Open(true, msg);
                }
                else
                {
                    m_ChatCardInfoPopup.Open(true, msg);
                }
            }
        }
        else
        {
            m_ChatUserInfoPopup.Open(true, msg);
        }
    }


    void OnClickNoticeTitle()
    {
        CloseAllSubPopup();
        m_ChatNoticePopup.Open(true);
    }
	
	void CloseAllSubPopup()
	{
		m_ChatNoticePopup.Open(false);
        m_ChatUserInfoPopup.Open(false);
        m_ChatStoneInfoPopup.Open(false);
        m_ChatCardInfoPopup.Open(false);
    }

    /// <summary>
    /// The back key closes the panel with the same animation as Open(false).
    /// </summary>
    public void AppBackButtonClick()
    {
        Open(false);
    }

    public float Transparent
    {
        get
        {
            return m_SavedTransparent;
        }

        set
        {
            m_SavedTransparent = value;
            // The key comes from the same GetPlayerPrefsKey call that Open uses to read the value
            // back.
            PlayerPrefs.SetFloat(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveTransparent), m_SavedTransparent);
        }
    }

    MsgBoxYNBehaviour GetNotice()
    {
        // Prefers MsgBoxManager's notice box, falls back to PopupPanelManager's, and returns null
        // when neither exists; callers then skip the popup.
        if (MsgBoxManager.Instance != null)
        {
            return MsgBoxManager.Instance.MsgBoxNotice;
        }
        else if (PopupPanelManager.Instance != null)
        {
            return PopupPanelManager.Instance.MsgBoxNotice;
        }

        return null;
    }
}
