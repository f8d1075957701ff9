/*
 * Runs the match-specific forum board. Open registers handlers for the match BBS replies, ReqBest
 * and ReqList send list requests, and the OnRecv handlers decode packed Match_BBS records from the
 * network receive buffer into m_BestContents and m_Contents. ReloadList then binds them to
 * reusable list items. Writing, deleting, recommending and deck viewing each send a request and
 * react to the numeric result in the reply; a success clears the list and calls ReqBoardItem to
 * fetch it again. A deck set through SetClearDeck can be attached to a new post, and an ace index
 * above zero holds the message in m_TempMsg until the attached-deck popup is answered.
 */
using UnityEngine;

public class MatchForumPanel : ForumPanel
{
    public MatchForumDeckInfoView m_DeckView;
    public GameObject m_AttachedDeckPopup;

    /// <summary>
    /// Post whose deck was last requested, handed to the deck view together with the server reply.
    /// </summary>
    private BBSData m_DeckViewOpenBBS;

    /// <summary>
    /// Deck and ace index attached to new posts; they are set by SetClearDeck and reset to null and
    /// 0 when the panel closes.
    /// </summary>
    private Card_Preview_Info[] m_ClearDeck;
    private int m_ClearAceIndex;
    /// <summary>
    /// Add message waiting for the attached-deck popup; it is null when nothing is pending.
    /// </summary>
    private CS_Match_BBS_Add m_TempMsg;
    /// <summary>
    /// Eleven blank card entries sent as the deck when no clear deck is set.
    /// </summary>
    private Card_Preview_Info[] m_NoDeck;  

    #region 당장의 필요가아니라 모듈화 최적화

    /// <summary>
    /// Match id set by SetCharId and sent with every list and add request.
    /// </summary>
    protected int m_MatchID;

    /// <summary>
    /// Undoes Open: the item map is emptied, list item objects are destroyed, and the six handlers
    /// registered in Open are removed.
    /// </summary>
    protected override void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
        m_ContectItems.Clear();

        MatchForumListItem[] obj = m_DragTable.GetComponentsInChildren<MatchForumListItem>(true);
        foreach (MatchForumListItem each in obj)
            DestroyImmediate(each.gameObject);

        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_LIST_BEST, this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_LIST, this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_ADD, this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_DEL, this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_RECOMMEND, this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_DECK_VIEW, this);
    }

    /// <summary>
    /// Stores the array reference and ace index as given; they are used by the next
    /// OnClickWriteBtn.
    /// </summary>
    public void SetClearDeck(Card_Preview_Info[] infos, int aceIndex)
    {
        m_ClearDeck = infos;
        m_ClearAceIndex = aceIndex;
    }
    public override void Open(bool flag, int charId = 0)
    {
        // On the first call, creates the shared "more" row and the blank deck used by later
        // openings.
        if (!m_IsInit)
        {
            m_more = new MatchBBSData(new Match_BBS(), eBBSDataType.MORE);

            m_NoDeck = new Card_Preview_Info[11];
            for(int i = 0; i < m_NoDeck.Length; i++)
            {
                m_NoDeck[i] = new Card_Preview_Info();
            }
            
        }

        Init();
       
        // Opening resets the load flags and input field, sets the title, registers reply handlers
        // and scrolls back to the top before selecting newest-first sorting.
        if (flag != false)
        {
            UnityEngine.Debug.Log(charId);
            SetCharId(charId);
            m_LoadedBestList = false;
            m_LoadedList = false;
            m_Waiting = false;

            gameObject.SetActive(flag);
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_matchforum_input_opinion");
            m_Write.validator = OnValidateForumContents;


            SetTitle();
            foreach (SimpleComeOutBehaviour comeOutObj in m_ComeOutObjList)
            {
                comeOutObj.setOpen();
            }

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_LIST_BEST, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_LIST, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_ADD, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_DEL, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_RECOMMEND, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_BBS_DECK_VIEW, this);

            // Zeroes the clip range's y offset and moves the panel to z = -1 so a reopened list
            // starts at the top.
            UIPanel curPanel = m_DragTable.transform.parent.GetComponent<UIPanel>();
            Vector4 newRange = curPanel.clipRange;
            newRange.y = 0;
            curPanel.clipRange = newRange;
            curPanel.transform.localPosition = new Vector3(0, 0, -1.0f);

            m_SortNewRadioBtn.isChecked = true;
        }
        else
        {
            // Closing drops the attached deck, so it does not carry over to the next opening.
            m_ClearDeck = null;
            m_ClearAceIndex = 0;

            // optionCanBeNone is raised only long enough to uncheck both radio buttons, then
            // restored so the group again needs a selection.
            m_SortRecommendRadioBtn.optionCanBeNone =true;
            m_SortNewRadioBtn.optionCanBeNone = true;

            m_SortRecommendRadioBtn.isChecked = false;
            m_SortNewRadioBtn.isChecked = false;

            m_SortRecommendRadioBtn.optionCanBeNone =false;
            m_SortNewRadioBtn.optionCanBeNone = false;

            foreach (SimpleComeOutBehaviour comeOutObj in m_ComeOutObjList)
            {
                comeOutObj.setClose();
            }
        }
    }
    /// <summary>
    /// The id passed in is a match id; m_CharID becomes that match's ace player, which SetTitle
    /// uses for the icon.
    /// </summary>
    protected override void SetCharId(int charId)
    {
        m_MatchID = charId;
        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(m_MatchID);
        m_CharID = match.match_player_ace;
    }

    protected override void SetTitle()
    {
        // Builds a card from m_CharID and fixed values only to render the thumbnail.
        InvenCard thumbnail = new InvenCard(0, m_CharID, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, false);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharIcon, thumbnail);

        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(m_MatchID);
        System.Type type = match.GetType();

        string stageName =   SingletonBehaviour<DBManager>.Instance.GetText(match.match_na_id);

        // The runtime match type picks the decoration. For example, an HMatch named "X" becomes
        // "X(" plus the challenge text plus ")". C2Match, CMatch and RMatch get a bracketed
        // prefix, SMatch keeps the plain name, and any other type gets the normal suffix.
        if (match is SMatch)
        {

        }
        else if (match is HMatch)
        {
            stageName = string.Format("{0}({1})", stageName, SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_challenge"));
        }
        else if (match is H2Match)
        {
            stageName = string.Format("{0}({1})", stageName, SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_hell_button"));
        }
        else if (match is C2Match)
        {
            stageName = string.Format("[{0}]{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_title"), stageName);
        }
        else if (match is CMatch)
        {
            stageName = string.Format("[{0}]{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_main_title"), stageName);
        }
        else if (match is RMatch)
        {
            stageName = string.Format("[{0}]{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_main_title"), stageName);
        }
        else
        {
            stageName = string.Format("{0}({1})", stageName, SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_normal"));
        }

        m_CharNameLabel.text = stageName;
    }

    protected override void ReqBest()
    {
        CS_Match_BBS_List_Best msg = new CS_Match_BBS_List_Best();
        msg.match_id = m_MatchID;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    protected override void ReqList()
    {
        CS_Match_BBS_List msg = new CS_Match_BBS_List();
        msg.match_id = m_MatchID;
        // Paging differs by sort. With 12 posts loaded, the recommend sort sends 12 - 5 = 7, and
        // with 3 loaded it sends 0 because of the floor. The newest sort sends the sid of the last
        // loaded post, or 0 when the list is empty.
        bool sort = m_SortRecommendRadioBtn.isChecked;
        if (sort)
        {
            msg.sort = 0;
            msg.sort_value = Mathf.Max(m_Contents.Count - 5, 0);
        }
        else
        {
            msg.sort = 1;
            msg.sort_value = (m_Contents.Count == 0) ? 0 : m_Contents[m_Contents.Count - 1].BBS_sid;
        }
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    /// <summary>
    /// Empties both post lists and the item map, resets the scroll position and destroys the item
    /// objects, so the next ReloadList creates fresh items.
    /// </summary>
    protected override void ClearList()
    {
        m_BestContents.Clear();
        m_Contents.Clear();

        m_ContectItems.Clear();

        m_DragTable.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

        MatchForumListItem[] obj = m_DragTable.GetComponentsInChildren<MatchForumListItem>(true);
        foreach (MatchForumListItem each in obj)
            DestroyImmediate(each.gameObject);
    }


    void OnRecv_SC_Match_BBS_List_Best(SC_Match_BBS_List_Best msg, int attachedInfoStartOffset)
    {
        // Records are packed back to back: record i starts at the offset plus size × i. With a
        // size of 100 and an offset of 8, the third record starts at 208.
        int byteSize = CNetConverter.GetSize<Match_BBS>();

        // The best list is replaced on every reply, not appended to.
        m_BestContents.Clear();

        for (int i = 0; i < msg.count; i++)
        {
            Match_BBS info = CNetConverter.ByteArrayToObject<Match_BBS>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (byteSize * i));
            m_BestContents.Add(new MatchBBSData(info, eBBSDataType.BEST));
        }
        m_LoadedBestList = true;
    }
    void OnRecv_SC_Match_BBS_List(SC_Match_BBS_List msg, int attachedInfoStartOffset)
    {
        int byteSize = CNetConverter.GetSize<Match_BBS>();
         
        // Normal posts are appended, so each "more" page adds to the posts already loaded.
        for (int i = 0; i < msg.count; i++)
        {
            Match_BBS info = CNetConverter.ByteArrayToObject<Match_BBS>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (byteSize * i));
            m_Contents.Add(new MatchBBSData(info, eBBSDataType.NORM));
        }
        m_LoadedList = true;
    }

    
    /// <summary>
    /// Binds rows in a fixed order: best posts, then normal posts, then the "more" row. Items are
    /// keyed by a counter that starts at 1, created on first use and reused afterwards. Parity uses
    /// the counter before its increment. With 2 best and 3 normal posts, keys 1-2 and 3-5 alternate
    /// ODD, EVEN, ODD, EVEN, ODD, and the "more" row takes key 6 as EVEN.
    /// </summary>
    protected override void ReloadList() 
    {
        ArrangeContentList();

        ApplyBestWithContents();

        int listCnt = 0;

        for (int i = 0; i < m_BestContents.Count; ++i)
        {
            m_BestContents[i].ListType = ((listCnt++) % 2 == 0) ? eBBSListType.ODD : eBBSListType.EVEN;
            if (!m_ContectItems.ContainsKey(listCnt))
            {
                m_ContectItems[listCnt] = CreateNewItem(listCnt);
            }
            GameObject item = m_ContectItems[listCnt];          
            item.GetComponent<MatchForumListItem>().BBSData = m_BestContents[i];
        }

        for (int i = 0; i < m_Contents.Count; ++i)
        {
            m_Contents[i].ListType = ((listCnt++) % 2 == 0) ? eBBSListType.ODD : eBBSListType.EVEN;
            if (!m_ContectItems.ContainsKey(listCnt))
            {
                m_ContectItems[listCnt] = CreateNewItem(listCnt);
            }
            GameObject item = m_ContectItems[listCnt];
            item.GetComponent<MatchForumListItem>().BBSData = m_Contents[i];
        }

        m_more.ListType = ((listCnt++) % 2 == 0) ? eBBSListType.ODD : eBBSListType.EVEN;
     
        // m_ContentCnt is the count saved when "more" was clicked; an unchanged count means the
        // request added no posts, so the row becomes NOMORE.
        if (m_Contents.Count == m_ContentCnt)
        {
            m_more.DataType = eBBSDataType.NOMORE;
            m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_none");
        }
        else
        {
            m_more.DataType = eBBSDataType.MORE;
            m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_see");
        }

        if (!m_ContectItems.ContainsKey(listCnt))
        {
            m_ContectItems[listCnt] = CreateNewItem(listCnt);
        }
        GameObject moreItem = m_ContectItems[listCnt];
        moreItem.GetComponent<MatchForumListItem>().BBSData = m_more;

        m_DragTable.Reposition();
    }

    protected override void OnClickBody(GameObject obj)
    {
        // Only the "more" row loads anything. Saving the current count lets ReloadList tell
        // whether the next page added posts.
        if (obj.GetComponent<MatchForumListItem>().BBSData.DataType == eBBSDataType.MORE)
        {
            m_Waiting = true;
            m_LoadedList = false;
            m_ContentCnt = m_Contents.Count;

            ReqList();
        }
    }

    public override void OnClickDelBtn(BBSData bbs)
    {
        // Uses the yes/no box and passes SendBBSDel as its callback with the chosen post.
        GetMsgBox(false).Open(() => SendBBSDel(bbs), "ui_matchforum_title", "ui_forum_popup_delete");
    }
    protected override void SendBBSDel(BBSData bbs)
    {
        CS_Match_BBS_Del msg = new CS_Match_BBS_Del();
        msg.bbs_sid = bbs.BBS_sid;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    void OnRecv_SC_Match_BBS_Del(SC_Match_BBS_Del msg)
    {
        // Result 0 refetches the board, 1 to 3 show a matching error, and any other value does
        // nothing.
        if (msg.result == 0)
        {
            ClearList();
            ReqBoardItem();
        }

        if (msg.result == 1)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_db_error");
        }

        else if (msg.result == 2)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_authority_delete");
        }
        else if (msg.result == 3)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_already_delete");
        }
    }
    public override void OnClickDeckInfoBtn(BBSData bbs)
    { 
        CS_Match_BBS_Deck_View msg = new CS_Match_BBS_Deck_View();
        msg.bbs_sid = bbs.BBS_sid ;
       
        // Remembered here because the deck view reply handler needs the post.
        m_DeckViewOpenBBS = bbs;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    void OnRecv_SC_Match_BBS_Deck_View(SC_Match_BBS_Deck_View msg)
    {
        // The deck is shown only on success with a nonzero ace index; success with index 0 shows
        // nothing.
        if (msg.result == 0 && msg.team_ace_index != 0)
        {
            m_DeckView.SetData(msg, m_DeckViewOpenBBS);
            return;
        }

        if (msg.result == 1)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title",  "ui_forum_error_db_error");
        }

        else if (msg.result == 3)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_already_delete");
        }
    }
    #endregion 

    public override void OnClickReccomendBtn(BBSData bbs)
    {
        CS_Match_BBS_Recommend msg = new CS_Match_BBS_Recommend();
        msg.bbs_sid = bbs.BBS_sid;
        // recommend_type 0 is sent for recommend and 1 for non-recommend; the reply handler picks
        // its messages with the same values.
        msg.recommend_type = 0;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    public override void OnClickNonReccomendBtn(BBSData bbs)
    {
        CS_Match_BBS_Recommend msg = new CS_Match_BBS_Recommend();
        msg.bbs_sid = bbs.BBS_sid;
        msg.recommend_type = 1;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    /// <summary>
    /// Clears the blind flag on m_Blinded and rebinds the first item with the same sid, so the post
    /// is redrawn unblinded; the blind popup closes either way.
    /// </summary>
    void OnClickUnblind()
    {
        if (m_Blinded != null)
        {        
            m_Blinded.Blinded = false;

            foreach (GameObject item in m_ContectItems.Values)
            {
                if (item.GetComponent<MatchForumListItem>().BBSData.BBS_sid == m_Blinded.BBS_sid)
                {
                    item.GetComponent<MatchForumListItem>().BBSData = m_Blinded;
                    break;
                }
            }
        }
        OnClickCloseBlinded();
    }

    void OnRecv_SC_Match_BBS_Recommend(SC_Match_BBS_Recommend msg)
    {
        if (msg.result == 0)
        {
            // The same success path serves both types, and the popup text is chosen by
            // recommend_type.
            GetMsgBox(true).Open(null, "ui_matchforum_title", msg.recommend_type == 0 ? "ui_forum_popup_recommend" : "ui_forum_popup_blind_objection");
            ClearList();
            ReqBoardItem();
        }
        if (msg.result == 1)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title",  "ui_forum_error_db_error");
        }
        else if (msg.result == 2)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", msg.recommend_type == 0 ? "ui_forum_popup_overlap" : "ui_forum_popup_blind_overlap");
        }
        else if (msg.result == 3)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_already_delete");
        }
    }

    /// <summary>
    /// Checks run in order. Text that is empty after stripping symbols resets the field. Prohibited
    /// words leave only the filtered text and a warning. Text that is nothing but asterisks resets
    /// the field. Anything else is encoded and sent.
    /// </summary>
    void OnClickWriteBtn()
    {
        string str = NGUITools.StripSymbols(m_Write.text);

        if (string.IsNullOrEmpty(str.Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_matchforum_input_opinion");
        }

        else if (SingletonBehaviour<DBManager>.Instance.IsProhibited(str, false))
        {
            m_Write.text = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(str, false);
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_popup_impossible");
        }

        else if (string.IsNullOrEmpty(str.Replace("*", string.Empty).Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_matchforum_input_opinion");
        }

        else
        {
            CS_Match_BBS_Add msg = new CS_Match_BBS_Add();
            byte[] b = Util.GetBytes(str);
            // The message field has a fixed byte length, so text too long to fit is refused rather
            // than cut.
            if (msg.message.Length < b.Length)
            {
                GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_input_opinion");
            }

            else 
            {
                CNetConverter.ByteCopy(b, msg.message, b.Length);
                msg.match_id = m_MatchID;
                msg.team_ace_index = (byte)m_ClearAceIndex;
                // With no clear deck set, the blank eleven-card deck fills the info field.
                msg.info = m_ClearDeck == null ? m_NoDeck : m_ClearDeck;

                // A nonzero ace index means a deck is attached, so the message waits for the
                // popup; otherwise it is sent at once.
                if (m_ClearAceIndex > 0)
                {
                    m_TempMsg = msg;
                    m_AttachedDeckPopup.SetActive(true);
                }
                else
                    SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
                
            }
        }
    }

    void OnRecv_SC_Match_BBS_Add(SC_Match_BBS_Add msg)
    {
        // The input is cleared on every reply, whether it succeeded or failed.
        m_Write.text = string.Empty;
        m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_matchforum_input_opinion");

        if (msg.result == 0)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_popup_complete");
            ClearList();
            ReqBoardItem();
        }
        else if (msg.result == 1)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_db_error");
        }
        else if (msg.result == 2)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_popup_repeat_error");
        }
        else if (msg.result == 3)
        {
            GetMsgBox(true).Open(null, "ui_forum_popup_sanctions_title", "ui_forum_popup_sanctions");
        }
        else if (msg.result == 4)
        {
            GetMsgBox(true).Open(null, "ui_matchforum_title", "ui_forum_error_equal");
        }
    }

    void OnClickCloseAttached()
    {
        m_AttachedDeckPopup.SetActive(false);
        m_TempMsg = null;
    }

    /// <summary>
    /// "Yes" sends the held message with its deck index; "No" sends it with the index set to 0.
    /// Both then close the popup and drop the held message.
    /// </summary>
    void OnClickYesAttached()
    {
        if (m_TempMsg != null)
        {
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(m_TempMsg);
        }

        OnClickCloseAttached();
    }

    void OnClickNoAttached()
    {
        if (m_TempMsg != null)
        {
            m_TempMsg.team_ace_index = 0;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(m_TempMsg);
        }

        OnClickCloseAttached();
    }

    /// <summary>
    /// noticeF picks the notice box or the yes/no box. MsgBoxManager is preferred,
    /// PopupPanelManager is the fallback, and null is returned when neither instance exists.
    /// </summary>
    MsgBoxYNBehaviour GetMsgBox(bool noticeF = true)
    {
        if (noticeF)
        {

            if (MsgBoxManager.Instance != null)
            {
                return MsgBoxManager.Instance.MsgBoxNotice;
            }
            else if (PopupPanelManager.Instance != null)
            {
                return PopupPanelManager.Instance.MsgBoxNotice;
            }
        }
        else
        {
            if (MsgBoxManager.Instance != null)
            {
                return MsgBoxManager.Instance.MsgBoxYN;
            }
            else if (PopupPanelManager.Instance != null)
            {
                return PopupPanelManager.Instance.MsgBoxYN;
            }
        }

        return null;
    }
}
