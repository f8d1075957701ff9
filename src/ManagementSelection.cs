/*
 * A sliding panel where the player picks which card fills one manager position and type. Open
 * resets the preview, filters the card list to that position, and preselects the card already
 * assigned there. Clicks on list entries go through OnSelectCardAsBase and PrintBase, which show
 * the chosen card's stats and skills. The select button checks for a duplicate character, may ask
 * for confirmation, and then SendChangeManagerMsg sends the whole manager-card array with one
 * entry replaced. When the reply arrives, OnRecvChangeManagerMsg rereads the assignment and
 * closes; the close tween then unlocks MainBackground and unloads the sub-scene. m_Position and
 * m_Type, set in Open, are shared by every later step.
 */
using UnityEngine;

/**
@brief      관리 - 매니저 선택 화면
*/

public class ManagementSelection : SimpleComeOutBehaviour
{
    #region Member Variables
    public CardManagePopupUI m_CardManagePopupUI;
    public CardListUI m_CardListUI;
    public CardListUIContentCopy m_BaseContent;
    public GameObject m_BaseNoticeBarObj;
    public ManagerStatCtrls m_BaseStatCtrls;
    public SkillInfoBehaviour m_ActiveSkillInfo;
    public SkillInfoBehaviour m_PassiveSkillInfo;
    public UILabel m_ActiveSkillCoolTimeLabel;
    public UIButton m_SelectionBtn;
    #endregion // Member Variables

    #region Member Variables
    /// <summary>
    /// The card currently assigned to m_Position and m_Type according to CheckManager, or null if
    /// the slot is empty. It differs from m_BaseContent.CardInfo, which is the card being
    /// previewed.
    /// </summary>
    private InvenCard m_CurSelMnCard;
    private eChPosition m_Position;
    private eManagerType m_Type;
    #endregion // Member Variables

    #region Properties
    public MainBackground MainBackground { get; set; }
    #endregion // Properties

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #region MonoBehaviour Functions
    /**
    @brief      시작시 불림
    */
    protected override void Start()
    {
        base.Start();
                        
        // Every click on a list entry is routed into the preview logic.
        m_CardListUI.OnClickContentFunc = OnSelectListContentAsBase;
    }

    public override void setOpen()
    {
        // The background stays locked while the panel is open. Only the close tween's finish
        // handler unlocks it.
        MainBackground.isLock = true;

        ((TweenPosition)GetComponent<TweenPosition>()).onFinished = 
            delegate(UITweener tween)
            {
                // onFinished is replaced on every open and close, so only the handler for the
                // latest direction runs.
                this.Deregister();
            };

        base.setOpen();
    }

    public override void setClose()
    {
        ((TweenPosition)GetComponent<TweenPosition>()).onFinished =
            delegate (UITweener tween)
            {
                this.Deregister();
                MainBackground.isLock = false;
                // The background is unlocked before the sub-scene is unloaded, because unloading
                // may destroy this object.
                SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MANAGEMENT_SELECTION, false);
            };

        base.setClose();

        // The tutorial step advances as soon as closing starts, not when the tween ends.
        if ( SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(eTTPlace.ON_CLOSE_MANAGER_SELECTION) )
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
    }
    #endregion // MonoBehaviour Functions

    #region Member Functions
    /**
    @brief      Open
    @param pos 오픈시 선택할 카드필터 포지션
    */
    public void Open(eChPosition pos, eManagerType type)
    {
        MenuMain.instance.SetPopupMenuUnShow();

        gameObject.SetActive(true);

        // The preview is cleared before the list reloads, so no previous card stays shown.
        Clear(true);

        // Start quest에서는 7번 관리 화면이 진입하면 seq[18]가 호출되어야 합니다.  
        // 그런데, Start에서 QuestInfo.initWithSeqCode를 호출하는데, 이것이 호출된 서브씬 quest가 열린다음에
        // Start가 호출되므로 quest 창이 오픈되어 있어도, 현재 진행중인 quest와 다르다고 판단한다. 
        // 이와 같은 이유로 아래처럼 강제적으로 Start 함수를 호출하여 쿼스트 시퀀스가 호출되도록 처리합니다. 
        if (  !m_CardListUI.IsStarted )
            m_CardListUI.Start();
        else
        {
            // On later opens the list is already started, so it is only reloaded from the
            // inventory.
            m_CardListUI.LoadFromInven(true);
        }       

        m_Position = pos;
        m_Type = type;
        // The All filter is unchecked and every filter button is disabled, so the list stays
        // limited to this position and the player cannot change the filter.
        m_CardListUI.GetFilterBtn(CardListUI.eFilterCategory.All).startsChecked = false;
        m_CardListUI.SetAllEnableFilterBtn(false);
        m_CardListUI.FilterChPosition(pos);

        // The existing manager is previewed first, so the button offers to unselect it.
        m_CurSelMnCard = m_CardListUI.CheckManager(pos, type);
        if ( m_CurSelMnCard != null )
        {
            OnSelectCardAsBase(m_CurSelMnCard);
        }

        setOpen();
    }

    /**
    @brief      Clear
    */
    void Clear(bool isInit = false)
    {
        // Returns the preview to its empty state: notice bar shown, stats hidden, skills blank,
        // and the select button off.
        m_BaseContent.Clear(true);
        m_BaseNoticeBarObj.SetActive(true);
        m_BaseStatCtrls.gameObject.SetActive(false);
        
        m_ActiveSkillInfo.SetSkill(null, 0, 0);
        m_PassiveSkillInfo.SetSkill(null, 0, 0);
        m_ActiveSkillCoolTimeLabel.text = string.Empty;

        m_SelectionBtn.SetEnableWithLabel(false, isInit);
    }
    #endregion // Member Functions
        
    #region Function
    void OnSelectListContentAsBase(CardListUIContent listContent)
    {    
        OnSelectCardAsBase(listContent.CardInfo);
    }

    /// <summary>
    /// A card is ignored if it is already previewed, if it is marked used but not deployed, or if
    /// it is deployed but is not this slot's manager. What remains is either this slot's own
    /// manager, which labels the button to unselect, or a free card, which labels it to select.
    /// </summary>
    void OnSelectCardAsBase(InvenCard card)
    {
        if ( card == m_BaseContent.CardInfo )
            return;

        if ( card.CardListRenderData.IsUsed && card.CardListRenderData.IsDeployed == false )
            return;

        if ( card.CardListRenderData.IsDeployed && m_CurSelMnCard != card )
            return;

        if (card.CardListRenderData.IsDeployed == true)
        {
            m_BaseContent.Clear(true);
            m_SelectionBtn.GetComponentInChildren<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_n_sc_unselect");
            m_SelectionBtn.SetEnableWithLabel(true);
        }
        else
        {
            // The previous preview is cleared unless it is the slot's current manager card.
            if (m_BaseContent.CardInfo != m_CurSelMnCard)
                m_BaseContent.Clear(true);
            m_SelectionBtn.GetComponentInChildren<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_n_sc_select");
            m_SelectionBtn.SetEnableWithLabel(true);
        }

        m_BaseContent.Copy(card);

        // This flag is read by the IsUsed and IsDeployed checks above.
        card.CardListRenderData.IsUsed = true;

        PrintBase(card);
 
        CSoundManager.Instance.PlayCharIdleSound(card.ID);
    }

    void PrintBase(InvenCard cardInfo)
    {
        m_BaseNoticeBarObj.SetActive(false);
        m_BaseStatCtrls.gameObject.SetActive(true);
        m_BaseStatCtrls.Print(cardInfo);


        {
            Skill skill = cardInfo.ActiveSkill;
            m_ActiveSkillInfo.SetSkill(skill, cardInfo.Lv, 1, cardInfo.MainSkLv);
            // The cool time comes from the skill and the passive level. A positive value is shown
            // with a leading "@"; zero or less leaves the label empty.
            int coolTime = NumValCalculator.CalcSkillCoolTime(skill, cardInfo.ManagerPassiveSkLv);
            m_ActiveSkillCoolTimeLabel.text 
                = coolTime > 0 ? string.Format("@{0}", UIUtil.ConvertToCoolTimeStr(coolTime)) : string.Empty;
        }

        {
            // The passive shown is Skill_Talant_ID1, at the card's ManagerPassiveSkLv.
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(cardInfo.CharInfo.Skill_Talant_ID1);
            m_PassiveSkillInfo.SetSkill(skill, cardInfo.Lv, cardInfo.ManagerPassiveSkLv, null);
        }
    }

    void OnClickBaseContent(GameObject baseContentObj)
    {
        CardListUIContentCopy baseContent = baseContentObj.GetComponent<CardListUIContentCopy>();

        // Clicking an empty preview does nothing.
        if (baseContent.CardInfo == null)
            return;

        m_CardManagePopupUI.Open(baseContent.CardInfo
                                , SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_unselect")
                                , UnselectBase);
    }

    void UnselectBase()
    {
        // There are three cases. If the current manager is being previewed, unselecting it asks
        // for confirmation. If another card is being previewed, the preview goes back to the
        // manager. If the slot has no manager, the preview is simply cleared.
        if ( m_CurSelMnCard != null ) // 선택되어 있는 매니저 카드가 있는 경우
        {
            if ( m_BaseContent.CardInfo == m_CurSelMnCard ) // 선택되어 있는 카드를 해제
                OpenMsgBox(true);
            else
                OnSelectCardAsBase(m_CurSelMnCard);
        }   
        else
            Clear(false);
    }

    void OnClickSelectBtn()
    {
        // 같은 캐릭터가 이미 배치되어 있는 경우 알림
        var cardArray = Singleton<ManagementManager>.Instance.GetFullCards(m_Position, m_Type);
        // Any card in the array sharing the preview's Ch_Number stops the request with a notice.
        foreach (InvenCard card in cardArray)
        {
            if (card.CharInfo.Ch_Number == m_BaseContent.CardInfo.CharInfo.Ch_Number)
            {
                MsgBoxManager.Instance.MsgBoxNotice
                    .Open(null, "ui_management_equip_error_title", "ui_management_equip_error");
                return;
            }
        }

        // bUnselect is true only when the preview is the current manager. Replacing or removing an
        // existing manager asks for confirmation, while filling an empty slot sends straight away.
        if ( m_CurSelMnCard != null ) // 선택되어 있는 카드가 있는 경우
            OpenMsgBox(m_BaseContent.CardInfo == m_CurSelMnCard);
        else
            SendChangeManagerMsg(false);
    }    

    void OpenMsgBox(bool bUnselect)
    {
        MsgBoxManager.Instance.MsgBoxChangeManager.Open(() => { SendChangeManagerMsg(bUnselect); }, m_Position, bUnselect);
    }

    void OnClickPrevSceneBtn()
    {
        setClose();
    }

    void SendChangeManagerMsg(bool bUnselect)
    {
        // 선택한 매니저 교체시
        if (bUnselect == false)
        {
            // The validity check applies only when inserting a card, not when unselecting one.
            if (!Singleton<ManagementManager>.Instance.IsValidInsertManager(m_BaseContent.CardInfo, m_CurSelMnCard))
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_management_equip_error_title", "ui_management_equip_error");
                return;
            }
        }

        // The button is disabled until the reply arrives, so the request cannot be sent twice.
        m_SelectionBtn.SetEnableWithLabel(false);

        CS_UpdateManager sendMsg = new CS_UpdateManager();
        // The array is filled with every current assignment, and only one entry is changed below.
        Singleton<ManagementManager>.Instance.ToServerData(out sendMsg.manager_card);

        // The index is the position's offset from SP, and SUB entries sit in the second half of
        // the array. For example, with 6 entries and m_Position two steps after SP, MAIN writes
        // index 2 and SUB writes 2 + 6/2 = 5.
        int targetIdx = (int)m_Position - (int)eChPosition.SP + ((m_Type == eManagerType.SUB) ? sendMsg.manager_card.Length / 2 : 0);

        // Writing 0 clears the slot; otherwise the previewed card's handle is written.
        sendMsg.manager_card[targetIdx] = bUnselect ? 0 : m_BaseContent.CardInfo.Handle;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    public void OnRecvChangeManagerMsg()
    {
        // The assignment is reread before closing, so m_CurSelMnCard matches the server's answer.
        m_CurSelMnCard = m_CardListUI.CheckManager(m_Position, m_Type);

        setClose();
    }

    #endregion // Function

    #region Button Delegate
    /**
      @brief      뒤로가기 버튼 클릭
    */
    public void AppBackButtonClick()
    {
        OnClickPrevSceneBtn();
    }
    #endregion // Button Delegate 
}


public static class ManagementSelectionExt
{
    /// <summary>
    /// If there is no selection but ManagementMain exists, the open request is stored in a static
    /// OpenFunc for the loaded scene to run, and then the sub-scene is loaded. If both are null,
    /// nothing happens.
    /// </summary>
    public static void OpenSafe(this ManagementSelection selection, eChPosition pos, eManagerType type)
    {
        if (selection != null)
            selection.Open(pos, type);
        else if (ManagementMain.Instance != null)
        {
            SubScene_ManagementSelection.OpenFunc = (s) => { s.Open(pos, type); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MANAGEMENT_SELECTION, ManagementMain.Instance.transform);
        }
    }
}
