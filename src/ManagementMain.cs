/*
 * Runs the management screen and exposes itself through a static Instance. Opening refreshes the
 * three slot views, opens the slot panel, and starts a coroutine that updates their cool times
 * every fixed step. Clicking a slot opens ManagementSelection for that position and type. Clicking
 * a use button shows a confirmation box, which leads to a CS_UseSkill request; a failure code from
 * that request is turned into a notice by OnUseSkillFailed. Close shuts the slots, stops the
 * coroutine, and unloads the MANAGEMENT sub-scene once the slot panel has finished closing. While
 * active it is registered with AppBackButtonManager, so the device back button reaches
 * AppBackButtonClick.
 */
using System;
using UnityEngine;

/**
@brief      관리 메인 화면
*/
public class ManagementMain : MonoBehaviour
{
    #region Member Variables
    /// <summary>
    /// This panel's setOpen and setClose animate the screen. Close hooks its OnEndCloseFunc to
    /// unload the sub-scene.
    /// </summary>
    public SimpleComeOutBehaviour m_ManagerSlots;                   //!< 매니저 선택화면
    public ManagerSlotBehaviour m_SponsorSlot;                      //!< 후원사 선택화면
    public ManagerSlotBehaviour m_SubSponsorSlot;                   //!< 후원사 보조 선택화면
    public ManagerSlotBehaviour m_TrainerSlot;                      //!< 트레이너 선택화면
    public ManagerSlotBehaviour m_SubTrainerSlot;                   //!< 트레이너 보조 선택화면
    public ManagerSlotBehaviour m_ScouterSlot;                      //!< 스카우터 선택화면
    public ManagerSlotBehaviour m_SubScouterSlot;                   //!< 스카우터 보조 선택화면

    /// <summary>
    /// These three slots are the ones driven by Refresh, the cool-time loop and Close.
    /// </summary>
    public ManagerSlotBehaviour m_SponsorSlotJP;                    //!< 후원사 슬롯화면
    public ManagerSlotBehaviour m_TrainerSlotJP;                    //!< 트레이너 슬롯화면
    public ManagerSlotBehaviour m_ScouterSlotJP;                    //!< 스카우터 슬롯화면

    /// <summary>
    /// Plays the stone-acquire animation in StartStoneAni.
    /// </summary>
    public ShowEffect m_ShowEffect;                              //!< 영웅상 획득 효과
    #endregion // Member Variables

    #region Properties
    /** 인스턴스 */
    public static ManagementMain Instance
    {
        // Set in Awake and cleared in OnDestroy. There is a single static slot, so the most
        // recently awakened object replaces any earlier one.
        get;
        private set;
    }

    /** 매니저 선택 화면 */
    public ManagementSelection ManagementSelection
    {
        // May be null. OnClickSlot goes through the OpenSafe extension, which loads the selection
        // sub-scene in that case.
        get;
        set;
    }

    /// <summary>
    /// 영웅상을 생산하는 ID
    /// </summary>
    public int SpiritStoneProduceID
    {
        // 0 means nothing to show, and StartStoneAni returns without doing anything.
        get;
        set;
    }
    #endregion // Properties

    #region MonoBehaviour Functions
    /** 
    @brief      인스턴스 생성
    */
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Registration follows the enabled state. Open and Close also add and remove it by hand,
        // because Close can run while the object stays active.
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /** 
       @brief      인스턴스 생성
      */
    public void CreateInstance()
    {
        // Unlike Awake, this assigns Instance only when none is set, so it never replaces another
        // live instance.
        if (Instance == null)
            this.Awake();
    }

    /** 
    @brief      인스턴스 제거
    */
    public void OnDestroy()
    {
        Instance = null;
    }
    #endregion // MonoBehaviour Functions

    #region Member Functions
    /// <summary>
    /// Refresh runs first because it activates the GameObject. StartCoroutine in
    /// RestartCoolTimeCoroutine needs an active object to run.
    /// </summary>
    public void Open()
    {
        Refresh();

        m_ManagerSlots.setOpen();

        RestartCoolTimeCoroutine();

        // OnEnable does not fire again if the object was already active, so an Open after a Close
        // re-registers here. The IsHaveObject check prevents a double entry.
        if (!AppBackButtonManager.Instance.IsHaveObject(this)) // 뒤로가기 버튼 입력 처리를 위한 예외처리
            AppBackButtonManager.Instance.AddObject(this);
    }

    public void RestartCoolTimeCoroutine()
    {
        // Stopping first means repeated Open calls leave only one cool-time loop running.
        StopAllCoroutines();
        StartCoroutine(UpdateCoolTimeRoutine());
    }

    public void Close()
    {
        m_SponsorSlotJP.Close();
        m_TrainerSlotJP.Close();
        m_ScouterSlotJP.Close();

        // The callback is set before setClose starts, so it is in place when the panel finishes
        // closing and the sub-scene is unloaded.
        m_ManagerSlots.OnEndCloseFunc = EndCloseManagement;
        m_ManagerSlots.setClose();

        StopAllCoroutines();

        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void EndCloseManagement()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MANAGEMENT, false);
    }

    public void Refresh()
    {
        gameObject.SetActive(true);

        m_SponsorSlotJP.Refresh();
        m_TrainerSlotJP.Refresh();
        m_ScouterSlotJP.Refresh();
    }

    /// <summary>
    /// Loops until StopAllCoroutines is called, ticking the three slots once per fixed update.
    /// </summary>
    System.Collections.IEnumerator UpdateCoolTimeRoutine()
    {
        while (true)
        {
            m_SponsorSlotJP.UpdateCoolTime(false);
            m_TrainerSlotJP.UpdateCoolTime(false);
            m_ScouterSlotJP.UpdateCoolTime(false);

            yield return new WaitForFixedUpdate();
        }
    }

    /**
    @brief      관리 정보 선택 클릭
    @param pos  포지션
    @param type 매니저 타입
    */
    void OnClickSlot(eChPosition pos, eManagerType type)
    {
        // While a trigger tutorial is in progress, clicks on every position except TR are ignored.
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER) &&
            pos != eChPosition.TR )
            return;
        
        if (pos.IsManager() == true)
        {
            // OpenSafe either opens the existing selection screen or loads the
            // MANAGEMENT_SELECTION sub-scene under this object.
            ManagementSelection.OpenSafe(pos, type);

            // Moves the tutorial on when it is waiting for the TR tap.
            if(SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(eTTPlace.TAP_POS_TR))
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
    }    
    
    void OnClickUseBtn(eChPosition pos, eManagerType type)
    {
        if (pos.IsManager() == true)
        {
            // The message box is given a callback that sends the request for this pos and type.
            // pos and type are captured by the lambda.
            MsgBoxManager.Instance.MsgBoxUseManagerSkill.Open(() => { SendUseSkillMsg(pos, type); }, pos, type);
        }
    }

    void SendUseSkillMsg(eChPosition pos, eManagerType type)
    {
        // An empty slot, or a card with no main skill, ends here without sending anything.
        var slot = Singleton<ManagementManager>.Instance.GetSlot(pos, type);
        if (slot.SlotCard == null)
            return;

        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(slot.SlotCard.CharInfo.Skill_Main_ID);
        if (skill == null)
            return;

        // For a main skill whose Sk_Effect1 is 1102, the request is blocked when BP is already at
        // or above AssetInfo.MaxSpirit. For example, BP 50 with MaxSpirit 50 shows the notice and
        // sends nothing.
        if(skill.Sk_Effect1 == 1102 && SingletonBehaviour<PlayerAssetManager>.Instance.BP >= SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_item_over_title", "ui_mail_item_impossible_bp");
            return;
        }

        CS_UseSkill sendMsg = new CS_UseSkill();
        // The server identifies the card by its handle alone.
        sendMsg.card_handle = slot.SlotCard.Handle;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    /**
    @brief      스킬 발동 실패 처리
    @param fail_reason  실패 이유
    */
    public void OnUseSkillFailed(int fail_reason)
    {
        string msg = string.Empty;
        // Codes 0 to 7 map to specific text keys. Any other value, including negatives, shows the
        // unknown-skill-error key.
        switch (fail_reason)
        {
            case 0: msg = "ui_n_info_req_gold"; break;
            case 1: msg = "ui_n_info_req_st"; break;
            case 2: msg = "ui_n_info_req_sp"; break;
            case 3: msg = "ui_n_error_exist"; break;    // 매니저 정보가 없는 경우
            case 4: msg = "ui_n_error_manager"; break;  // 해당 포지션에 매니저 확인이 안될때
            case 5: msg = "ui_n_error_slot"; break;    // 매니저 슬롯 정보가 잘못되었을 경우
            case 6: msg = "ui_n_error_skill"; break;
            case 7: msg = "ui_n_error_skill_cooltime"; break;
            default: msg = "ui_n_error_skill_unknown"; break;
        }

        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_n_sc_fail_skill", msg);
    }

    public void OnRecvChangeManagerMsg()
    {
        // The selection screen is updated only if it exists and is active. Refresh runs in either
        // case, so the slot views always show the new assignment.
        if (ManagementSelection != null && ManagementSelection.gameObject.activeSelf)
        {
            ManagementSelection.OnRecvChangeManagerMsg();
        }

        Refresh();
    }

    /**
    @brief      영웅상 애니메이션 UI 시작
    @param endAction    애니메이션이 끝나고 실행될 Action
    */
    public void StartStoneAni(System.Action endAction = null)
    {
        // With no produce ID set, endAction is never invoked either.
        if (SpiritStoneProduceID != 0)
        {
            m_ShowEffect.StartStoneAni(SingletonBehaviour<DBManager>.Instance.GetItem(SpiritStoneProduceID), endAction);
        }
    }
    #endregion // Member Functions

    #region Button Delegate
        /**
        @brief      뒤로가기 버튼 클릭
        */
    public void AppBackButtonClick()
    {
        MenuMain.instance.onGotoBack();
    }

    #endregion // Button Delegate
}


/// <summary>
/// With an existing instance, it opens at once and calls the callback right away with the loaded
/// MANAGEMENT sub-scene. Otherwise it loads that sub-scene under MenuMain's root and passes the
/// callback to the loader.
/// </summary>
public static class ManagementMainExt
{
    public static void OpenSafe(this ManagementMain management, System.Action<SubScene> LoadCompleteFunc = null)
    {
        if (management != null)
        {
            management.Open();
            if (LoadCompleteFunc != null)
                LoadCompleteFunc(SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.MANAGEMENT));
        }
        else
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MANAGEMENT, MenuMain.instance.MainSceneRootTrans, LoadCompleteFunc);
    }
}
