/*
 * Runs a recall popup as a small state machine. Open builds a map from state to panel and enters
 * START; SetState shows the matching panel, toggles the back button and sticker, sets the title
 * and calls that state's renderer. START lists recall entries and lets the user pick one, and the
 * select button checks the date and the owned cards before going to NOTICE on a problem or to
 * PREVIEW otherwise. From PREVIEW the user picks a reward character in SELECT, confirms through a
 * buy box that sends a request, and a successful reply shows RESULT. The target cards, the reward
 * id and the preview flag are shared across these steps, and each START render resets them.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MsgBoxRecall : MonoBehaviour
{
	/// <summary>
	/// RESULT has no entry in m_StateObjDic; it reuses the PREVIEW panel and swaps that panel's
	/// inner parts.
	/// </summary>
	public enum eRecallState
	{
		START,
		NOTICE,
		PREVIEW,
		SELECT,
		RESULT,
	}

    public UILabel m_TitleLabel;
    public UILabel m_TitleNoticeLabel;

    public TweenPosition m_TwSticker;

    public GameObject m_BackBtnObj;
    public GameObject m_MsgBoxRecallNoticeObj;

    public GameObject m_RecallStartObj;
    public UILabel m_RecallStartCharNameLabel;
    public UISlider m_RecallStartRemainTimeProgressBar;
    public UILabel m_RecallStartRemainTimeLabel;
    public UIPanel m_RecallStartCharImgsPanel;
    public UIGrid m_RecallStartCharImgsGrid;
    public UISprite[] m_RecallStartCharImgs;
    public UIGrid m_RecallStartRecallableListCharImgsGrid;
    public UISprite[] m_RecallStartRecallableListCharImgs;
    public Transform m_RecallStartSelectCheckTr;
    public GameObject m_RecallStartRecallableNotice;
    public GameObject m_RecallStartRecalledNotice;
    public UILabel m_RecallStartSelectBtnLabel;
    public UIButton m_RecallStartPrevBtn;
    public UIButton m_RecallStartNextBtn;

    public GameObject m_NoticeObj;
    public UILabel m_NoticeLabel;

    public MsgBoxSelectItem m_MsgBoxSelectItem;

    public GameObject m_RecallPreviewObj;
    public UILabel m_RecallPreviewNoticeLabel;
    public UILabel m_RecallPreviewBeforeNameLabel;
    public UIGrid m_RecallPreviewBeforeCharSlotGrid;
    public RecallCharSlot[] m_RecallPreviewBeforeCharSlots;
    public UILabel m_RecallPreviewAfterNameLabel;
    public UIGrid m_RecallPreviewAfterCharSlotGrid;
    public RecallCharSlot[] m_RecallPreviewAfterCharSlots;
    public UIButton m_RecallPreviewChangeBtn;

    public GameObject m_MsgBoxBuyObj;
    public UISprite m_MsgBoxBuyCharImg;

    public MsgBoxRecallDetailInfo m_MsgBoxDetailInfo;

    public UILabel m_RecallResultNoticeLabel;
    public GameObject m_RecallPreviewPartObj;
    public GameObject m_RecallResultPartObj;

    /// <summary>
    /// Holds each state except RESULT with the object SetState activates for it. It is filled once,
    /// on the first Open.
    /// </summary>
    private Dictionary<eRecallState, GameObject> m_StateObjDic = new Dictionary<eRecallState, GameObject>();

    /// <summary>
    /// Refilled by every START render. Indices into this list drive the thumbnails, the check mark
    /// and the prev/next buttons.
    /// </summary>
    private List<RecallInfo> m_RecallInfoList;

    private RecallInfo m_SelectedRecallInfo;
    private int m_CurSelectedRecallInfoIdx;

    /// <summary>
    /// Owned cards whose base id matches the selected recall, sorted by SortByEvolStep.
    /// OnClickSelectBtn fills it, and the preview counts and the detail box read it.
    /// </summary>
    private List<InvenCard> m_RecallTargetCardList = new List<InvenCard>();

    /// <summary>
    /// Built once by RenderSelectState and kept until START clears it, so reopening SELECT reuses
    /// the same sorted list.
    /// </summary>
    private List<Select> m_SelectRewardList = new List<Select>();

    /// <summary>
    /// False until the first PREVIEW render fills the before slots. Later PREVIEW renders only
    /// update the reward side.
    /// </summary>
    private bool m_bInitPreviewInfo;

    /// <summary>
    /// Base id of the reward picked in SELECT. While it is 0 the preview's change button stays
    /// disabled and the detail box gets 0.
    /// </summary>
    private int m_SelectedRewardBaseID;

    public eRecallState CurState { get; private set; }
    /// <summary>
    /// The state OnClickBackBtn returns to.
    /// </summary>
    public eRecallState PrevState { get; private set; }

    public void Open()
	{
        // Filled only when empty, because Dictionary.Add throws on a duplicate key when the popup
        // is opened again.
        if (m_StateObjDic.Count == 0)
        {
            m_StateObjDic.Add(eRecallState.START, m_RecallStartObj);
            m_StateObjDic.Add(eRecallState.NOTICE, m_NoticeObj);
            m_StateObjDic.Add(eRecallState.PREVIEW, m_RecallPreviewObj);
            m_StateObjDic.Add(eRecallState.SELECT, m_MsgBoxSelectItem.gameObject);
        }

        // Both states start at START, so SetState below records START as the previous state too.
        CurState = eRecallState.START;
        PrevState = eRecallState.START;
        gameObject.SetActive(true);
        m_TwSticker.Play(true);
        m_TwSticker.Reset();

        SetState(eRecallState.START);
    }

    private void SetState(eRecallState state)
    {
        // The old state is kept for the back button. PREVIEW overrides this below.
        PrevState = CurState;
        CurState = state;

        // RESULT activates the PREVIEW panel. For example, with state RESULT only
        // m_RecallPreviewObj ends up active.
        eRecallState tmpState = (state == eRecallState.RESULT) ? eRecallState.PREVIEW : state;
        foreach (KeyValuePair<eRecallState, GameObject> pair in m_StateObjDic)
        {
            pair.Value.SetActive(pair.Key == tmpState);
        }

        // The back button shows only in SELECT and PREVIEW. The sticker shows in every other
        // state: START, NOTICE and RESULT.
        m_BackBtnObj.SetActive(state == eRecallState.SELECT || state == eRecallState.PREVIEW);
        m_TwSticker.gameObject.SetActive(!m_BackBtnObj.activeSelf);

        string title_id = string.Empty;
        switch (state)
        {
            case eRecallState.START:
                title_id = "ui_ch_recall_target";
                RenderStartState();
                break;
            case eRecallState.NOTICE:
                title_id = "ui_ch_recall_title";
                break;
            case eRecallState.PREVIEW:
                // Back from PREVIEW always leads to START, even when PREVIEW was reached from
                // SELECT.
                PrevState = eRecallState.START;
                title_id = "ui_ch_recall_process_title";
                RenderPreviewState();
                break;
            case eRecallState.SELECT:
                title_id = "ui_ch_recall_process_notice";
                RenderSelectState();
                break;
            case eRecallState.RESULT:
                title_id = "ui_ch_recall_result_title";
                RenderResultState();
                break;
        }

        // The renderer runs before the title is set, and each state's title comes from the text
        // table.
        m_TitleLabel.text = DBManager.Instance.GetText(title_id);
    }

    private void RenderStartState()
    {
        // Per-recall state is cleared so a new selection starts with an uninitialized preview, no
        // reward and no candidate list.
        m_RecallTargetCardList.Clear();

        m_bInitPreviewInfo = false;
        m_SelectedRewardBaseID = 0;
        m_SelectRewardList.Clear();

        m_RecallInfoList = RecallManager.Instance.GetRecallInfoList();

        // With no recall entries the subscene is unloaded and nothing else is drawn.
        if (m_RecallInfoList.Count == 0)
        {
            OnClickCloseBtn();
            return;
        }

        m_TitleNoticeLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_recall_info2"), m_RecallInfoList.Count);

        // The first entry not yet recalled becomes the initial selection.
        int idx = RenderRecallableList();

        OnSelectRecallableChar(idx);
    }

    /// <summary>
    /// Shows one thumbnail per recall entry, up to the number of sprite slots, and hides the unused
    /// slots. Entries beyond the slot count get no thumbnail. It returns the index of the first
    /// entry not yet recalled, or 0 when every entry is recalled. For example, [recalled, open,
    /// open] gives 1 and [recalled, recalled] gives 0.
    /// </summary>
    private int RenderRecallableList()
    {
        int idx = -1;

        for (int i = 0; i < m_RecallStartRecallableListCharImgs.Length; i++)
        {
            UISprite img = m_RecallStartRecallableListCharImgs[i];

            if (m_RecallInfoList.Count > i)
            {
                // The sprite's parent is the slot object that is shown or hidden.
                img.transform.parent.gameObject.SetActive(true);
                ResourceManager.Instance.SetCharThumbnailImgSpr(img, DBManager.Instance.GetCharacter(m_RecallInfoList[i].RecallCardBaseID), 0, false);
                // Recalled entries are drawn at half alpha.
                img.alpha = m_RecallInfoList[i].IsRecalled ? 0.5f : 1f;

                if (idx == -1 && !m_RecallInfoList[i].IsRecalled)
                {
                    idx = i;
                }
            }
            else
            {
                img.transform.parent.gameObject.SetActive(false);
            }
        }

        m_RecallStartRecallableListCharImgsGrid.SetPosCenter();

        return (idx == -1) ? 0 : idx;
    }

    private void OnSelectRecallableChar(int idx)
    {
        // Out-of-range indices are ignored, and this is what stops prev/next at the ends of the
        // list.
        if (idx >= m_RecallInfoList.Count || idx < 0)
        {
            return;
        }

        m_CurSelectedRecallInfoIdx = idx;

        m_SelectedRecallInfo = m_RecallInfoList[idx];
        // The check mark is reparented under the chosen thumbnail's slot and centered there.
        m_RecallStartSelectCheckTr.parent = m_RecallStartRecallableListCharImgs[idx].transform.parent;
        m_RecallStartSelectCheckTr.localPosition = Vector3.zero;

        Character ch_Info = DBManager.Instance.GetCharacter(m_SelectedRecallInfo.RecallCardBaseID);
        m_RecallStartCharNameLabel.text = DBManager.Instance.GetText(ch_Info.Ch_Name_ID_Symbol);
        m_RecallStartSelectBtnLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_recall_object_bt"), m_RecallStartCharNameLabel.text);

        // Redraws the countdown at once for the new entry instead of waiting for FixedUpdate.
        UpdateEndTime();

        Character recallCh = null;
        // Shows one slot per evolution stage index for which GetEvolChar returns a character, and
        // hides slots that get null.
        for (int i = 0; i < m_RecallStartCharImgs.Length; i++)
        {
            UISprite img = m_RecallStartCharImgs[i];
            recallCh = ch_Info.GetEvolChar(i);
            if (recallCh != null)
            {
                img.transform.parent.gameObject.SetActive(true);
                ResourceManager.Instance.SetCharThumbnailImgSpr(img, recallCh, 0, true);
            }
            else
            {
                img.transform.parent.gameObject.SetActive(false);
            }
        }
        m_RecallStartCharImgsGrid.SetPosCenter();

        bool isRecalled = m_SelectedRecallInfo.IsRecalled;
        m_RecallStartCharImgsPanel.alpha = isRecalled ? 0.5f : 1f;
        m_RecallStartRecallableNotice.SetActive(!isRecalled);
        m_RecallStartRecalledNotice.SetActive(isRecalled);

        // Prev is enabled unless the first entry is selected, next unless the last is. With a
        // single entry both are disabled.
        m_RecallStartPrevBtn.SetEnableWithOtherWidgets(m_CurSelectedRecallInfoIdx > 0);
        m_RecallStartNextBtn.SetEnableWithOtherWidgets(m_CurSelectedRecallInfoIdx < m_RecallInfoList.Count - 1);
    }

    private void OnClickRecallableChar(GameObject obj)
    {
        // The clicked object's name is parsed as the list index, so thumbnail slots must be named
        // "0", "1" and so on. A non-numeric name makes int.Parse throw.
        OnSelectRecallableChar(int.Parse(obj.name));
    }

    private void OnClickPrevBtn()
    {
        OnSelectRecallableChar(m_CurSelectedRecallInfoIdx - 1);
    }

    private void OnClickNextBtn()
    {
        OnSelectRecallableChar(m_CurSelectedRecallInfoIdx + 1);
    }

    private void UpdateEndTime()
    {
        // With no selection, or with a TermSec of 0, the bar and label are left as they were.
        // Otherwise TermSec is passed as the full length of the term.
        if (m_SelectedRecallInfo == null)
        {
            return;
        }

        uint termSec = m_SelectedRecallInfo.TermSec;
        if (termSec == 0)
        {
            return;
        }

        UIUtil.SetRemainTime(m_RecallStartRemainTimeProgressBar, m_SelectedRecallInfo.EndDate, termSec);
        m_RecallStartRemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_SelectedRecallInfo.EndDate, "ui_ch_recall_time_day", "ui_ch_recall_time_hour", "ui_ch_recall_time_min");
    }

    private void FixedUpdate()
    {
        // The countdown is only refreshed while the START panel is active.
        if (m_RecallStartObj.activeSelf)
        {
            UpdateEndTime();
        }
    }

    /// <summary>
    /// Orders cards by current evolution step, highest first, then by UpgradedValueCnt, highest
    /// first. b is compared to a to get the descending order. For example, cards at steps 3 and 2
    /// put the step-3 card first.
    /// </summary>
    private int SortByEvolStep(InvenCard a, InvenCard b)
    {
        int compVal = b.CharInfo.GetCurEvolStep().CompareTo(a.CharInfo.GetCurEvolStep());
        if (compVal == 0)
        {
            return b.UpgradedValueCnt.CompareTo(a.UpgradedValueCnt);
        }

        return compVal;
    }

    /// <summary>
    /// Gates PREVIEW. The entry must be within its date, the player must own at least one card with
    /// its base id, and none of those cards may be in a formation, hold a spirit stone or be marked
    /// favorite. Any failure switches to NOTICE with a message.
    /// </summary>
    private void OnClickSelectBtn()
    {
        if (m_SelectedRecallInfo == null)
        {
            return;
        }

        if (!m_SelectedRecallInfo.IsValidDate())
        {
            Notice("ui_ch_recall_notice_pass");
            return;
        }

        // This replaces the list object built in the field initializer or by an earlier select.
        m_RecallTargetCardList = Inventory.Instance.GetCardsByBaseID(m_SelectedRecallInfo.RecallCardBaseID);
        m_RecallTargetCardList.Sort(SortByEvolStep);

        if (m_RecallTargetCardList.Count == 0)
        {
            Notice("ui_ch_recall_error_none");
            return;
        }
        else
        {
            bool hasSuccession = false;
            bool hasFormation = false;
            bool hasFavorite = false;

            for (int i = 0; i < m_RecallTargetCardList.Count; i++)
            {
                if (m_RecallTargetCardList[i].HasSpiritStone)
                {
                    hasSuccession = true;
                }

                // The card is fetched again from the inventory by Handle before the formation
                // check.
                if (TeamFormationManager.Instance.HasCardAtAnyFormation(Inventory.Instance.GetCard(m_RecallTargetCardList[i].Handle)))
                {
                    hasFormation = true;
                }

                if (m_RecallTargetCardList[i].Favorite == 1)
                {
                    hasFavorite = true;
                }
            }

            // One message lists each blocking reason on its own line, in the order formation,
            // spirit stone, favorite.
            if (hasSuccession || hasFormation || hasFavorite)
            {
                StringBuilder sb = new StringBuilder(DBManager.Instance.GetText("ui_ch_recall_error_info"));
                if (hasFormation)
                {
                    sb.Append('\n');
                    sb.Append(DBManager.Instance.GetText("ui_ch_recall_error_list1"));
                }

                if (hasSuccession)
                {
                    sb.Append('\n');
                    sb.Append(DBManager.Instance.GetText("ui_ch_recall_error_list2"));
                }

                if (hasFavorite)
                {
                    sb.Append('\n');
                    sb.Append(DBManager.Instance.GetText("ui_ch_recall_error_list3"));
                }
                NoticeFullStr(sb.ToString());
                
                return;
            }
            else
            {
                SetState(eRecallState.PREVIEW);
            }
        }
    }

    private void Notice(string txt_id)
    {
        NoticeFullStr(DBManager.Instance.GetText(txt_id));
    }

    /// <summary>
    /// NOTICE is entered first, so PrevState becomes the state the notice was raised from, and
    /// closing the notice returns there. The title notice label is then emptied, overriding
    /// whatever the previous state set.
    /// </summary>
    private void NoticeFullStr(string str)
    {
        SetState(eRecallState.NOTICE);
        m_TitleNoticeLabel.text = string.Empty;
        m_NoticeLabel.text = str;
    }

    private void RenderSelectState()
    {
        m_TitleNoticeLabel.text = DBManager.Instance.GetText("ui_ch_recall_process_notice2");

        // The candidate list is built only when it is empty.
        if (m_SelectRewardList.Count == 0)
        {
            Character targetCh = DBManager.Instance.GetCharacter(m_SelectedRecallInfo.RecallCardBaseID);

            foreach (Character ch in DBManager.Instance.Characters.Values)
            {
                // A candidate must be recall-rewardable, of PLAYER sort type, not evolved and not
                // special. It must also share the target's Ch_Value and Ch_Type, have a Ch_Appear
                // no greater than the target's, and not be the target itself.
                if (ch.IsRecallRewardable && ch.Ch_Sorttype_Enum == eChSortType.PLAYER
                    && !ch.IsEvolutioned && !ch.IsSpecial
                    && ch.Ch_Value == targetCh.Ch_Value && ch.Ch_Appear <= targetCh.Ch_Appear
                    && ch.Ch_Type == targetCh.Ch_Type
                    && ch.Key != targetCh.Key)
                {
                    Select item = new Select();
                    item.Sl_category_type = eSlCategoryType.character;
                    item.Sl_goods_id = ch.Key;
                    item.Sl_sub_category_Enum = ch.Ch_Element;
                    m_SelectRewardList.Add(item);
                }
            }

            // Candidates are ordered by goods id, ascending.
            m_SelectRewardList.Sort(SortByID);
        }

        m_MsgBoxSelectItem.Open(DBManager.Instance.GetText("ui_ch_recall_process_info4"), m_SelectRewardList, OnSelectItem, false);
        // The select box is taken off AppBackButtonManager right after opening, leaving this
        // popup's AppBackButtonClick to handle the back key while SELECT is shown.
        AppBackButtonManager.Instance.RemoveObject(m_MsgBoxSelectItem);
    }

    private int SortByID(Select a, Select b)
    {
        return a.Sl_goods_id.CompareTo(b.Sl_goods_id);
    }

    private void OnSelectItem(Vipstore storeInfo, Select selectItem)
    {
        // The goods id is narrowed to int. PREVIEW then fills the reward side with this id.
        m_SelectedRewardBaseID = (int)selectItem.Sl_goods_id;

        SetState(eRecallState.PREVIEW);
    }

    private void RenderPreviewState()
    {
        m_RecallPreviewPartObj.SetActive(true);
        m_RecallResultPartObj.SetActive(false);

        m_TitleNoticeLabel.text = DBManager.Instance.GetText("ui_ch_recall_process_notice");

        // On the first render each evolution stage gets a before slot holding the target character
        // and its owned count. It also gets an after slot with the same count and no character.
        // The change button stays disabled until a reward is chosen.
        if (!m_bInitPreviewInfo)
        {
            DBManager dbInst = DBManager.Instance;
            Character ch_Info = DBManager.Instance.GetCharacter(m_SelectedRecallInfo.RecallCardBaseID);
            string chName = dbInst.GetText(ch_Info.Ch_Name_ID_Symbol);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(dbInst.GetText("ui_ch_recall_process_info1"), chName);
            sb.Append('\n');
            sb.AppendFormat(dbInst.GetText("ui_ch_recall_process_info2"), chName);
            sb.Append('\n');
            sb.Append(dbInst.GetText("ui_ch_recall_process_info3"));
            m_RecallPreviewNoticeLabel.text = sb.ToString();
            m_RecallPreviewBeforeNameLabel.text = chName;
            m_RecallPreviewAfterNameLabel.text = dbInst.GetText("ui_ch_recall_process_info4");

            Character recallCh = null;
            int cnt = 0;
            for (int i = 0; i < m_RecallPreviewBeforeCharSlots.Length; i++)
            {
                recallCh = ch_Info.GetEvolChar(i);
                if (recallCh != null)
                {
                    m_RecallPreviewBeforeCharSlots[i].gameObject.SetActive(true);
                    m_RecallPreviewAfterCharSlots[i].gameObject.SetActive(true);

                    // Counts owned target cards at this stage's id. For example, two owned cards
                    // with that id make both slots show 2.
                    cnt = GetRecallTargetCardCntByID(recallCh.Key);

                    m_RecallPreviewBeforeCharSlots[i].SetData(recallCh, cnt);
                    m_RecallPreviewAfterCharSlots[i].SetData(null, cnt);
                }
                else
                {
                    m_RecallPreviewBeforeCharSlots[i].gameObject.SetActive(false);
                    m_RecallPreviewAfterCharSlots[i].gameObject.SetActive(false);
                }
            }

            m_RecallPreviewBeforeCharSlotGrid.SetPosCenter();
            m_RecallPreviewAfterCharSlotGrid.SetPosCenter();
            m_RecallPreviewChangeBtn.SetEnableWithOtherWidgets(false);
            m_bInitPreviewInfo = true;
        }
        else
        {
            // On later renders with a reward chosen, each active after slot gets the reward's
            // character at the same stage index, or at the nearest lower index GetEvolChar
            // returns.
            if (m_SelectedRewardBaseID != 0)
            {
                Character select_ch_Info = DBManager.Instance.GetCharacter(m_SelectedRewardBaseID);

                m_RecallPreviewAfterNameLabel.text = DBManager.Instance.GetText(select_ch_Info.Ch_Name_ID_Symbol);

                Character recallCh = null;
                int idx = 0;
                for (int i = 0; i < m_RecallPreviewAfterCharSlots.Length; i++)
                {
                    if (m_RecallPreviewAfterCharSlots[i].gameObject.activeSelf)
                    {
                        idx = i;
                        // Steps the index down until a character is found. For example, an active
                        // slot 2 where the reward only has stages 0 and 1 tries 2, gets null, then
                        // takes 1.
                        do
                        {
                            recallCh = select_ch_Info.GetEvolChar(idx--);
                        } while (recallCh == null);

                        m_RecallPreviewAfterCharSlots[i].SetCharInfo(recallCh);
                    }
                }

                m_RecallPreviewChangeBtn.SetEnableWithOtherWidgets(true);
            }
        }
    }

    private void RenderResultState()
    {
        // RESULT reuses the PREVIEW panel, swapping its preview part for its result part.
        m_RecallPreviewPartObj.SetActive(false);
        m_RecallResultPartObj.SetActive(true);

        m_TitleNoticeLabel.text = DBManager.Instance.GetText("ui_ch_recall_result_info1");

        Character before_ch_Info = DBManager.Instance.GetCharacter(m_SelectedRecallInfo.RecallCardBaseID);
        Character select_ch_Info = DBManager.Instance.GetCharacter(m_SelectedRewardBaseID);
        // The result message is formatted with the recalled character's name first and the
        // reward's name second.
        m_RecallResultNoticeLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_recall_result_info3"),
            DBManager.Instance.GetText(before_ch_Info.Ch_Name_ID_Symbol),
            DBManager.Instance.GetText(select_ch_Info.Ch_Name_ID_Symbol));
    }
    
    /// <summary>
    /// Counts cards in m_RecallTargetCardList whose ID equals id. An empty list gives 0.
    /// </summary>
    private int GetRecallTargetCardCntByID(int id)
    {
        int cnt = 0;
        for (int i = 0; i < m_RecallTargetCardList.Count; i++)
        {
            if (id == m_RecallTargetCardList[i].ID)
            {
                ++cnt;
            }
        }

        return cnt;
    }

    private void OnClickDetailInfoBtn()
    {
        // Passes the current target cards and the reward id, which is 0 if no reward has been
        // picked.
        m_MsgBoxDetailInfo.Open(m_RecallTargetCardList, m_SelectedRewardBaseID);
    }

    private void OnClickSelectRewardBtn()
    {
        SetState(eRecallState.SELECT);
    }

    private void OnClickNoticeCloseBtn()
    {
        // Closing the notice steps back to the state that raised it.
        OnClickBackBtn();
    }

    /// <summary>
    /// Only opens the confirmation box with the recalled character's thumbnail. No request is sent
    /// yet.
    /// </summary>
    private void OnClickChangeBtn()
    {
        m_MsgBoxBuyObj.SetActive(true);

        Character ch_Info = DBManager.Instance.GetCharacter(m_SelectedRecallInfo.RecallCardBaseID);
        ResourceManager.Instance.SetCharThumbnailImgSpr(m_MsgBoxBuyCharImg, ch_Info, 0, true);
    }

    /// <summary>
    /// Sends the recall id and the chosen reward id. The reply comes back through
    /// OnRecvRecallUpdate.
    /// </summary>
    private void OnClickMsgBoxBuyYesBtn()
    {
        var sendMsg = new CS_New_RecallUpdate();
        sendMsg.recall_id = m_SelectedRecallInfo.RecallID;
        sendMsg.target_base_id = m_SelectedRewardBaseID;

        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    private void OnClickMsgBoxBuyCloseBtn()
    {
        m_MsgBoxBuyObj.SetActive(false);
    }

    /// <summary>
    /// Closes the buy box in both outcomes. Error code 0 marks the recall done locally, refreshes
    /// the top bar's recall button and shows RESULT. Any other code shows a generic notice and
    /// leaves the popup in PREVIEW.
    /// </summary>
    public void OnRecvRecallUpdate(SC_New_RecallUpdate msg)
    {
        OnClickMsgBoxBuyCloseBtn();

        if (msg.error_code == 0)
        {
            RecallManager.Instance.SetRecalled(msg.recall_id, true);
            MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().RefreshRecallBtn();
            SetState(eRecallState.RESULT);
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_skin_notice", "ui_cashshop_vipsotre_unusual");
        }
    }
    
    private void OnClickMsgBoxRecallNoticeCloseBtn()
    {
        m_MsgBoxRecallNoticeObj.gameObject.SetActive(false);
    }

    private void OnClickResultConfirmBtn()
    {
        OnClickCloseBtn();
    }

    private void OnClickCloseBtn()
    {
        // Every close path unloads the whole recall subscene.
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.RECALL);
    }

    private void OnClickBackBtn()
    {
        SetState(PrevState);
    }

    private void OnClickSticker()
    {
        m_MsgBoxRecallNoticeObj.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        // The popup is registered for the device back key only while it is enabled.
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// While the back button is shown (SELECT or PREVIEW), the back key closes an open buy box, or
    /// otherwise steps back, and then sets Waiting to false. In the other states it closes the
    /// popup.
    /// </summary>
    void AppBackButtonClick()
    {
        if (m_BackBtnObj.gameObject.activeSelf)
        {
            if (m_MsgBoxBuyObj.activeSelf == true)
            {
                OnClickMsgBoxBuyCloseBtn();
            }
            else
            {
                OnClickBackBtn();
            }

            AppBackButtonManager.Instance.Waiting = false;
        }
        else
        {
            OnClickCloseBtn();
        }
    }
}

public static class MsgBoxRecallExt
{
    /// <summary>
    /// Opens an existing instance. When there is none, it loads the recall subscene under the main
    /// scene root instead.
    /// </summary>
    public static void OpenSafe(this MsgBoxRecall msgBox)
    {
        if (msgBox != null)
        {
            msgBox.Open();
        }
        else
        {
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.RECALL, MenuMain.instance.MainSceneRootTrans);
        }
    }
}
