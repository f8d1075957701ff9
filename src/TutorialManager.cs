/*
 * Runs the game's tutorials from one singleton. There are two kinds: a linear normal tutorial
 * tracked in m_NormalCurrentStep, and per-feature trigger tutorials tracked in
 * m_TriggerCurrentStep. The normal one takes precedence until its counter reaches c_nCompleteStep.
 * A Create...System call builds the highlight mask, the title bar, a CStateMachine and a map from
 * step to state name. Each step change then switches the machine to that state and attaches
 * TT_Common components for every DBManager row of that step. Stepping past the last row saves
 * completion to the server and destroys everything built. Finished trigger types accumulate as bit
 * flags that decide which TutorialTrigger components stay attached. A lost tutorial match can be
 * rebuilt from a user card list and a rival card list, and restarted with a match start request.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DIC = System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string>;

/// <summary>
/// Other code reaches this class as SingletonBehaviour&lt;TutorialManager&gt;.Instance. Several
/// methods below also go through that Instance rather than this, so they act on the registered
/// instance.
/// </summary>
public class TutorialManager : SingletonBehaviour<TutorialManager>
{
    /// <summary>
    /// Sentinel stored in m_NormalCurrentStep once the normal tutorial is finished. It is also the
    /// value field of every completion message sent in CS_Tutorial, for both normal and trigger
    /// completion.
    /// </summary>
    public const int c_nCompleteStep = 10000;
    /// <summary>
    /// Spacing between trigger types in encoded step keys: key = type value * 100 + local step. For
    /// a trigger type whose value were 2, local step 3 becomes key 203, so each type must stay
    /// under 100 steps to avoid colliding keys.
    /// </summary>
    public const int c_nTriggerJumpKey = 100;

    public enum TutoState { Temp }
    public enum eTrigger { CLICK_GO_TO_GP_SCOUT }

    /// <summary>
    /// Cached in Awake; the trigger component methods add and remove components on this transform's
    /// GameObject, not on the CurObjects container.
    /// </summary>
    Transform m_transform = null;
    /// <summary>
    /// Container for per-step objects and the TT_Common components of the current step;
    /// ClearCurrentObject empties its children and the Proc methods replace its components.
    /// </summary>
    public GameObject m_ParentCurObject;

    /// <summary>
    /// Lazily built by CreatePossibleBG and destroyed by every clear method, so the next
    /// Create...System call instantiates a fresh one.
    /// </summary>
    private GameObject m_PossibleBGObject; // BackMask
    /// <summary>
    /// Panel under the mask whose clipRange SetPossibleBG sets and whose enabled flag
    /// SetShowBlackMaskPanel toggles.
    /// </summary>
    private UIPanel m_BlackMaskPanel;
    private GameObject m_TitleBarObject;

    /// <summary>
    /// Keys are the eTutorialStep values and values their ToString names, which ChangeState
    /// receives as state names; filled once, emptied by ClearTutorialNormal and
    /// AllClearTutorialSystem.
    /// </summary>
    public Dictionary<eTutorialStep, string> StateMap = new Dictionary<eTutorialStep, string>(){};
    /// <summary>
    /// Keys are encoded trigger steps (type * c_nTriggerJumpKey + local step); filled once for all
    /// three trigger types at the same time.
    /// </summary>
    public Dictionary<int, string> TriggerStateMap = new Dictionary<int, string>() { };
    public CStateMachine<TutorialState> TutorialStateMachine { get; set; }

    private const ushort c_nUserExtraLevel = 5;

    /// <summary>
    /// 0 means the normal tutorial has not started (IsProgressTutorial reports false),
    /// c_nCompleteStep means it is finished, and any other value is the running step.
    /// </summary>
    public int m_NormalCurrentStep = 0;
    /// <summary>
    /// 0 means no trigger tutorial is running; otherwise it holds an already encoded key, not a
    /// local step.
    /// </summary>
    public int m_TriggerCurrentStep = 0;

    /// <summary>
    /// Trigger types that get a TutorialTrigger component each; IsEndTrigger needs every one of
    /// them flagged in m_eTotalTriggerType.
    /// </summary>
    eTUTORIAL_TRIGGER[] m_arTrigger = new eTUTORIAL_TRIGGER[]{
    	eTUTORIAL_TRIGGER.STONE,
		eTUTORIAL_TRIGGER.MANAGER,
		eTUTORIAL_TRIGGER.SCOUT,
	};
    /// <summary>
    /// Bit flags of finished trigger types, merged with |= in Trigger_ChangeStep and sent to the
    /// server as an int.
    /// </summary>
    eTUTORIAL_TRIGGER m_eTotalTriggerType = eTUTORIAL_TRIGGER.NONE;
    /// <summary>
    /// Trigger tutorial being run; MAX until CreateTutorialTriggerSystem sets it. Step encoding and
    /// DB row filtering both read it.
    /// </summary>
    public eTUTORIAL_TRIGGER IngTriggerType = eTUTORIAL_TRIGGER.MAX;

    /// <summary>
    /// Refreshed from PlayerAssetManager on each Create...System call.
    /// </summary>
    public eDEFAULTCARD DefaultCard { get; set; }

    /// <summary>
    /// NORMAL whenever the normal counter is not complete, including 0 before it starts. TRIGGER
    /// only once normal is complete and a trigger step is set. MAX otherwise.
    /// </summary>
    public eTutorialType CurrentTutorialType
    {
        get
        {
			if( m_NormalCurrentStep != TutorialManager.c_nCompleteStep )
			{
				return eTutorialType.NORMAL;
			}
			if( m_TriggerCurrentStep != 0 )
			{
				return eTutorialType.TRIGGER;
			}

			return eTutorialType.MAX;
        }
    }

    public eTUTORIAL_TRIGGER TotalTriggerType
    {
        get{return m_eTotalTriggerType;}
        // Rebuilds trigger components when the value changes and also on every assignment of NONE,
        // even if NONE was already set; repeating the same other value does nothing extra.
        set
		{
			eTUTORIAL_TRIGGER type = m_eTotalTriggerType;
			m_eTotalTriggerType = value;

			if( type != value || value == eTUTORIAL_TRIGGER.NONE )
			{
				AddTriggerComponent();
			}
		}
    }

    /// <summary>
    /// Reset to false by ClearTutorialNormal.
    /// </summary>
    public static bool EndTutorialNormal = false;

    public bool SetKickOffWin { get; set; }
    public bool KickOffWin { get; set; }

    public int UserPlayerSpirits { get; set; }
    public int RivalPlayerSpirits { get; set; }

    /// <summary>
    /// Record the arguments of the last SetPossibleBG call.
    /// </summary>
    public float TestDebug_PosX;
    public float TestDebug_PosY;
    public float TestDebug_Width = 100.0f;
    public float TestDebug_Height = 100.0f;

    public static int st_nEventChapterId = 1000;
    public static int st_nEventMatchId = 10000;
    public const int c_nFirstMatchId = 10101;
    public const int c_nSecondMatchId = 10102;
    /// <summary>
    /// Chapter and match that NormalMatchReStart loads when rebuilding the lost tutorial match.
    /// </summary>
    public const int c_nChapterId = 1001;
    public const int c_nMatchId = 10101;
    public const int c_nFriendId = 90108;
    public const int c_nFriendLv = 1;
    public const string c_strFriendName = "ui_tutorial_dumy_character";
    public const int c_nFriendTeamRank = 1;
    public const int c_nExceptionStealId = 90102;
    public const int c_nExceptionPassId = 90104;
    public const int c_nExceptionShootId = 90106;

    // Use Exception
    TeamFormation m_TeamFormation;
    /// <summary>
    /// One list per eBATTLEPLAY_POSITION index, filled by NormalMatchReStart and read in order by
    /// CreateUserCards.
    /// </summary>
    List<InvenCard>[] m_UserPosInvenCardList;
    InvenCard m_AceCard;
    FormationType m_eFormationType;
    Chapter m_Chapter;
    Match m_Match;
    ArrayList m_arUserCardList;
    ArrayList m_arRivalCardList;

    // Exception Proc
    public bool DoNotExecuteTrigger;

    /// <summary>
    /// Caches the transform before base.Awake, puts itself and the CurObjects container on layer 8,
    /// and gives the container its own NGUI UIPanel so widgets under it render through a panel.
    /// </summary>
    void Awake()
    {
        m_transform = this.transform;

        base.Awake();

        gameObject.layer = 8;

        m_ParentCurObject = new GameObject("CurObjects");
        m_ParentCurObject.transform.parent = transform;
        m_ParentCurObject.layer = 8;

        UIPanel panel = m_ParentCurObject.AddComponent<UIPanel>();
    }

    /// <summary>
    /// Mask is created hidden; the state machine is made only if absent, so calling this again
    /// keeps the current state.
    /// </summary>
    public void CreateTutorialNormalSystem()
    {
        CreatePossibleBG();
        SetActivePossibleBG(false);

        CreateTitleBar();

        SetDefaultCard();

        if (TutorialStateMachine == null)
        {
            TutorialStateMachine = new CStateMachine<TutorialState>(gameObject);
        }

        CreateNormalStateMap();

        // Only while the normal tutorial is unfinished: clears the saved new-league flag for the
        // current mode and stores PlayTeamIdx 1. Normal_ChangeStep restores the main menu extras
        // on completion.
        if (m_NormalCurrentStep != TutorialManager.c_nCompleteStep)
        {
            Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(Singleton<MatchManager>.Instance.CurrentMode, 0);
            PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("PlayTeamIdx"), 1);
        }

        // Hides the main menu character and stops the notice bubble; Normal_ChangeStep turns the
        // character back on when the tutorial ends.
        if(MenuMain.instance != null)
        {
            MenuMain.instance.centerMenuCharacter.SetActive(false);
            MenuMain.instance.NoticeBubble.Stop();
        }
    }

    /// <summary>
    /// Sets IngTriggerType first because step encoding, DB lookups and the completion flag all
    /// depend on it; unlike the normal setup it leaves the menu alone.
    /// </summary>
    public void CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER eTrigger)
    {
        IngTriggerType = eTrigger;

        CreatePossibleBG();
        SetActivePossibleBG(false);

        CreateTitleBar();

        SetDefaultCard();

        if (TutorialStateMachine == null)
        {
            TutorialStateMachine = new CStateMachine<TutorialState>(gameObject);
        }

        CreateTriggerStateMap();
    }

    public void SetDefaultCard()
    {
        DefaultCard = (eDEFAULTCARD)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard;
    }

    /// <summary>
    /// False without a state machine, so after any clear method nothing counts as in progress.
    /// Normal counts only strictly between 0 and c_nCompleteStep; trigger counts for any nonzero
    /// step.
    /// </summary>
    public bool IsProgressTutorial(eTutorialType eType)
    {   
        if (TutorialStateMachine == null)
        {
            return false;
        }

        if (eType == eTutorialType.NORMAL)
        {
            if (m_NormalCurrentStep == 0)
            {
                return false;
            }
            return m_NormalCurrentStep != c_nCompleteStep;
        }
        else if (eType == eTutorialType.TRIGGER)
        {            
            return m_TriggerCurrentStep != 0;
        }
        return false;
    }
    public bool IsCompleteNormalStep()
    {
        return m_NormalCurrentStep == c_nCompleteStep;
    }


    /// <summary>
    /// Casts each int below eTutorialType.MAX to the enum, covering NORMAL and TRIGGER.
    /// </summary>
    public bool IsProgressTutorial()
    {
        for (int i = 0; i < (int)eTutorialType.MAX; ++i)
        {
            if (IsProgressTutorial((eTutorialType) i))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reparents under an NGUI anchor, shows the container and mask, then has the current state
    /// show itself when one exists.
    /// </summary>
    public void Initialize()
    {
        AttachNGUIAnchor();
        SetActiveCurrentObject(true);

		if( GetCurState() != null )
		{
        	GetCurState().ShowState(true);
		}
    }

    public void AttachNGUIAnchor()
    {
        // If no active UIAnchor exists the manager keeps its current parent and transform.
        UIAnchor[] arNGUIAnchor = NGUITools.FindActive<UIAnchor>();

        if (arNGUIAnchor.Length != 0)
        {
            transform.parent = arNGUIAnchor[0].transform;
            // Placed at local z -200 under the first anchor found, at unit scale.
            transform.transform.localPosition = Vector3.back * 200;
            transform.localScale = Vector3.one;
        }
    }

    public void DetachNGUIAnchor()
    {
        transform.parent = null;
    }

    /// <summary>
    /// Keys match step numbers directly, so Normal_ChangeStep can cast an int step to eTutorialStep
    /// and index the map; the Count check keeps Add from throwing on a second call.
    /// </summary>
    void CreateNormalStateMap()
    {
        if (StateMap.Count == 0)
        {
			for( int i = 0; i < (int)eTutorialStep.TT_MAX_STEP; ++i )
			{
            	StateMap.Add((eTutorialStep)i, ((eTutorialStep)i).ToString());
			}
        }
    }

    /// <summary>
    /// Local steps start at 1, so each type's 0 step has no key. For a type valued 3, local step 2
    /// becomes key 302; this is the same encoding as GetTriggerTutorialStateStep.
    /// </summary>
    void CreateTriggerStateMap()
    {
        if(TriggerStateMap.Count == 0)
        {
            eTUTORIAL_TRIGGER eTrigger = eTUTORIAL_TRIGGER.STONE;
            int nJump =  c_nTriggerJumpKey * (int) eTrigger;
            for (int i = 1; i < (int)eTRIGGERSTEP_STONE.TR_STONE_MAX; ++i )
            {
                TriggerStateMap.Add(nJump + i, ((eTRIGGERSTEP_STONE)i).ToString());
            }

            eTrigger = eTUTORIAL_TRIGGER.MANAGER;
            nJump = c_nTriggerJumpKey * (int)eTrigger;
            for (int i = 1; i < (int)eTRIGGERSTEP_MANAGER.TR_MANAGER_MAX; ++i)
            {
                TriggerStateMap.Add(nJump + i, ((eTRIGGERSTEP_MANAGER)i).ToString());
            }

            eTrigger = eTUTORIAL_TRIGGER.SCOUT;
            nJump = c_nTriggerJumpKey * (int)eTrigger;
            for (int i = 1; i < (int)eTRIGGERSTEP_SCOUT.TR_SCOUT_MAX; ++i)
            {
                TriggerStateMap.Add(nJump + i, ((eTRIGGERSTEP_SCOUT)i).ToString());
            }
        }
    }

    public TutorialState GetCurState()
    {
        if (TutorialStateMachine == null)
        {
            return null;
        }

        return TutorialStateMachine.CurrentState;
    }

    /// <summary>
    /// Created once; the zero-size SetPossibleBG call leaves the mask active with a full clip range
    /// and no frame, and the caller then hides it.
    /// </summary>
    private void CreatePossibleBG()
    {
        if (m_PossibleBGObject == null)
        {
            m_PossibleBGObject = Instantiate(Resources.Load("Prefab/Tutorial/Tutorial_PossibleBack")) as GameObject;
            m_PossibleBGObject.transform.parent = transform;
            m_PossibleBGObject.transform.localPosition = Vector3.back * 100;
            m_PossibleBGObject.transform.localScale = Vector3.one;

            // The prefab must contain a BlackMask child with a UIPanel, otherwise this line
            // throws.
            m_BlackMaskPanel = m_PossibleBGObject.transform.Find("BlackMask").GetComponent<UIPanel>();

            SetPossibleBG(Vector3.zero, 0, 0);
        }
    }

    /// <summary>
    /// Created once, at local y 300 and z -5, scaled to 0.8 in x and y.
    /// </summary>
    private void CreateTitleBar()
    {
        if (m_TitleBarObject == null)
        {
            m_TitleBarObject = Instantiate(Resources.Load("Prefab/Tutorial/TutorialTitleBar")) as GameObject;
            m_TitleBarObject.transform.parent = transform;
            m_TitleBarObject.transform.localPosition = Vector3.up * 300 + Vector3.back * 5;
            m_TitleBarObject.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
    }

    /// <summary>
    /// Requires CreatePossibleBG to have run. Four blocks frame a hole of fWidth by fHeight around
    /// CenterPos. Each block is offset by half its own scale plus half the hole, so its inner edge
    /// meets the hole. Example: block x scale 2000 and width 400 put Left at -1000 - 200 = -1200,
    /// so its right edge sits at -200.
    /// </summary>
    public void SetPossibleBG(Vector3 CenterPos, float fWidth, float fHeight)
    {
        TestDebug_PosX = CenterPos.x;
        TestDebug_PosY = CenterPos.y;
        TestDebug_Width = fWidth;
        TestDebug_Height = fHeight;

        m_PossibleBGObject.SetActive(true);
        m_PossibleBGObject.transform.localPosition = CenterPos;

        Transform Left = m_PossibleBGObject.transform.Find("Block_Left");
        Transform Right = m_PossibleBGObject.transform.Find("Block_Right");
        Transform Top = m_PossibleBGObject.transform.Find("Block_Top");
        Transform Bottom = m_PossibleBGObject.transform.Find("Block_Bottom");

        // Top and Bottom are offset using Left's y scale, so all four blocks are assumed to share
        // Left's scale.
        float fLeftRightWidth = Left.localScale.x;
        float fLeftRightHeight = Left.localScale.y;

        float nPosZ = -1.0f;
        
        Vector3 Pos;
        Pos.x = -fLeftRightWidth * 0.5f - fWidth * 0.5f;
        Pos.y = 0;
        Pos.z = nPosZ;
        Left.localPosition = Pos;

        Pos.x = fLeftRightWidth * 0.5f + fWidth * 0.5f;
        Pos.y = 0;
        Pos.z = nPosZ;
        Right.localPosition = Pos;

        Pos.x = 0;
        Pos.y = fLeftRightHeight * 0.5f + fHeight * 0.5f;
        Pos.z = nPosZ;
        Top.localPosition = Pos;

        Pos.x = 0;
        Pos.y = -fLeftRightHeight * 0.5f - fHeight * 0.5f;
        Pos.z = nPosZ;
        Bottom.localPosition = Pos;

        // Full 2560 by 1920 clip when both sizes are non-positive, or when both reach 1140 by 640.
        // Otherwise the clip is the hole itself: 300 by 200 gives (0, 0, 300, 200), while 0 by 300
        // still clips to (0, 0, 0, 300).
        if (fWidth <= 0 && fHeight <= 0)
        {
            m_BlackMaskPanel.clipRange = new Vector4(0, 0, 2560, 1920);
        }
        else if (fWidth >= 1140 &&
            fHeight >= 640)
        {
            m_BlackMaskPanel.clipRange = new Vector4(0, 0, 2560, 1920);
        }
        else
        {
            m_BlackMaskPanel.clipRange = new Vector4(0, 0, fWidth, fHeight);
        }

        Transform Frame = m_PossibleBGObject.transform.Find("SprFrame");
        Frame.gameObject.SetActive(IsShowFrame(fWidth, fHeight));
        // The frame is 28 larger than the hole on each axis: 300 by 200 gives 328 by 228. It is
        // shown under the same thresholds that decide the clip range.
        float fBorderRatio = 28.0f;
        Frame.localScale = (Vector3.right * (fWidth + fBorderRatio)) + (Vector3.up * (fHeight + fBorderRatio));
    }

    /// <summary>
    /// False exactly in the two cases where SetPossibleBG uses the full clip range.
    /// </summary>
    private bool IsShowFrame(float fWidth, float fHeight)
    {
        if (fWidth <= 0 && fHeight <= 0)
        {
            return false;
        }
        else if (fWidth >= 1140 &&
            fHeight >= 640)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves and shows the mask without changing block layout, clip range or frame from the
    /// previous call.
    /// </summary>
    public void SetPossibleBG(Vector3 CenterPos)
    {
        TestDebug_PosX = CenterPos.x;
        TestDebug_PosY = CenterPos.y;

        m_PossibleBGObject.SetActive(true);
        m_PossibleBGObject.transform.localPosition = CenterPos;
    }

    public void SetActivePossibleBG(bool bActive)
    {
        if (m_PossibleBGObject != null)
        {
            m_PossibleBGObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Unlike SetActivePossibleBG this does not check for a missing mask object.
    /// </summary>
    public void SetActivePossibleFrame(bool bActive)
    {
        Transform Frame = m_PossibleBGObject.transform.Find("SprFrame");
        if (Frame != null)
        {
            Frame.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Hiding does not disable the black mask panel; showing enables it only if a TT_Arrow is found
    /// on the container or its active children.
    /// </summary>
    public void SetActiveCurrentObject(bool bActive)
    {
        m_ParentCurObject.SetActive(bActive);
        SetActivePossibleBG(bActive);

        if (bActive)
        {
            TT_Arrow Arrow = m_ParentCurObject.GetComponentInChildren<TT_Arrow>();
            if (Arrow != null)
            {
                SetShowBlackMaskPanel(true);
            }
        }
    }

    /// <summary>
    /// The trigger counter is already encoded, so it is incremented directly (302 becomes 303)
    /// rather than passed through GetTriggerTutorialStateStep, which would add the type offset
    /// again.
    /// </summary>
    public void SetNextStep()
    {
		if( CurrentTutorialType == eTutorialType.NORMAL )
		{
        	SetTutorialStep(m_NormalCurrentStep + 1);
        	return;
		}
		else if( CurrentTutorialType == eTutorialType.TRIGGER )
		{
            ++m_TriggerCurrentStep;
            Trigger_ChangeStep(m_TriggerCurrentStep);
		}
    }

    /// <summary>
    /// For TRIGGER, nStep is a local step and gets encoded with IngTriggerType; for NORMAL it is
    /// stored as is.
    /// </summary>
    public void SetTutorialStep(eTutorialType eType, int nStep)
    {
        if (eType == eTutorialType.NORMAL)
        {
            m_NormalCurrentStep = nStep;
            Normal_ChangeStep(m_NormalCurrentStep);
        }
        else if(eType == eTutorialType.TRIGGER)
        {
            int nNextStep = GetTriggerTutorialStateStep(nStep);
            m_TriggerCurrentStep = nNextStep;
            Trigger_ChangeStep(m_TriggerCurrentStep);
        }
    }

    /// <summary>
    /// Routes by CurrentTutorialType, so while the normal tutorial is unfinished every call goes to
    /// the normal counter; with MAX nothing happens.
    /// </summary>
    public void SetTutorialStep(int nStep)
    {
		if( CurrentTutorialType == eTutorialType.NORMAL )
		{
            m_NormalCurrentStep = nStep;
            Normal_ChangeStep(m_NormalCurrentStep);
			return;
		}
		else if( CurrentTutorialType == eTutorialType.TRIGGER )
		{
            int nNextStep = GetTriggerTutorialStateStep(nStep);
            m_TriggerCurrentStep = nNextStep;
            Trigger_ChangeStep(m_TriggerCurrentStep);
			return;
		}
    }

    //TutorialNormal

    void Normal_ChangeStep(int nChangeStep)
    {
        // The step was already stored in m_NormalCurrentStep by the caller. Going past the TT_Step
        // of the table's last row ends the normal tutorial: with a last TT_Step of 40, step 41
        // completes it.
        Tutorial data = SingletonBehaviour<DBManager>.Instance.GetTutorialListData((int)SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount() - 1);
        if( m_NormalCurrentStep > data.TT_Step )
        {
            // Save first, since it sets the counter to c_nCompleteStep and sends it.
            // ClearTutorialNormal then destroys objects and drops the state machine, so nothing
            // after it may use the machine.
            SetSaveCompleteTutorialNormal();
            ClearTutorialNormal();

			if( MenuMain.instance != null )
			{
            MenuMain.instance.centerMenuCharacter.SetActive(true);
                // Only on the main page: refreshes notices, gift box, boss point and package info,
                // resets the main-page request timer and opens the three notice popups.
                if(MenuMain.instance.CurPage == eMAINPAGE.MAIN)
                {
                    MenuMain.instance.NoticeBubble.RefreshNoticeList(true);
                    MenuMain.instance.GiftBox.Refresh();
                    SingletonBehaviour<NetworkManager>.Instance.ReqBossPoint(true);
                    MenuMain.instance.PackageNotice.StopAndReqInfo(true);
                SingletonBehaviour<NetworkManager>.Instance.ResetTmReqMainPageMsgs();

                MenuMain.instance.OpenDailyEventPopup();
                MenuMain.instance.OpenNewuserRewardNoticePopup();
                MenuMain.instance.OpenRankRewardNoticePopup(false);
			}
                MenuMain.instance.SetMainHeroinSprite(null);
            }

            // Completion events then go to three event managers.
            SingletonBehaviour<MATEventManager>.Instance.MATSendTutorialCompleteEvent();
            Singleton<PartytrackManager>.Instance.SendEventClearTutorial();
            Singleton<FOXManager>.Instance.SendEventClearTutorial();

            return;
        }
    	// ProcNormalTutorial reads m_NormalCurrentStep, which already holds nChangeStep. The
    	// StateMap lookup throws if the map is empty or the step is not below TT_MAX_STEP.
    	ProcNormalTutorial();
	
        m_NormalCurrentStep = nChangeStep;
        TutorialStateMachine.ChangeState(StateMap[(eTutorialStep)nChangeStep]);
    }

    void Trigger_ChangeStep(int nChangeStep)
    {
        // Completion is decided by comparing the encoded counter with the value DBManager reports
        // for IngTriggerType.
        int nMaxStep = SingletonBehaviour<DBManager>.Instance.MaxTriggerStep(IngTriggerType);
        if (m_TriggerCurrentStep > nMaxStep)
        {
            // Clearing sets the trigger counter to 0 and drops the state machine. Merging the flag
            // then re-adds TutorialTrigger components for unfinished types through the setter. The
            // flag must be merged before the send, because the message carries TotalTriggerType.
            ClearCurrentTriggerTutorial();

            TotalTriggerType |= IngTriggerType;

            SendMessageTriggerComplete();

            // Once every type in m_arTrigger is flagged, AllClearTutorialSystem also resets the
            // normal counter and both maps; the flags themselves stay.
            if (IsEndTrigger())
            {
                AllClearTutorialSystem();
            }

            return;
        }
        ProcTriggerTutorial();
        
        m_TriggerCurrentStep = nChangeStep;
        // Throws if the encoded step has no key in TriggerStateMap.
        TutorialStateMachine.ChangeState(TriggerStateMap[m_TriggerCurrentStep]);
    }

    /// <summary>
    /// Removes the previous step's TT_Common components and the frame, then adds one component per
    /// DB row whose TT_Step equals the current step. Each component's class is named by the row's
    /// TT_Type, so several rows sharing a step give several components.
    /// </summary>
    public void ProcNormalTutorial()
    {
        TT_Common[] arTT_Common = m_ParentCurObject.GetComponentsInChildren<TT_Common>();
        foreach (TT_Common TT_Common in arTT_Common)
        {
            Destroy(TT_Common);
        }

        SetActivePossibleFrame(false);

        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount(); ++i )
        {
            Tutorial data = SingletonBehaviour<DBManager>.Instance.GetTutorialListData(i);
            if (data.TT_Step != m_NormalCurrentStep)
            {
                continue;
            }
            m_NormalCurrentStep = data.TT_Step;

            // add
            TT_Common CurrentTT = (TT_Common) m_ParentCurObject.AddComponent(data.TT_Type.ToString());
            CurrentTT.SetTutorialData(data);
            CurrentTT.StartComponent();
        }
    }

    /// <summary>
    /// Rows store local steps, so each row's step is encoded with IngTriggerType before it is
    /// compared with the encoded counter; rows of other trigger types are skipped first.
    /// </summary>
    public void ProcTriggerTutorial()
    {
        TT_Common[] arTT_Common = m_ParentCurObject.GetComponentsInChildren<TT_Common>();
        foreach (TT_Common TT_Common in arTT_Common)
        {
            Destroy(TT_Common);
        }

        SetActivePossibleFrame(false);

        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxTriggerTutorialListCount(); ++i)
        {
            TriggerTutorial data = SingletonBehaviour<DBManager>.Instance.GetTriggerTutorialListData(i);
            if (data.TT_TriggerType != (int) IngTriggerType)
            {
                continue;
            }

            int nStep = GetTriggerTutorialStateStep(data.TT_Step);
            if (nStep != m_TriggerCurrentStep)
            {
                continue;
            }

            // add
            TT_Common CurrentTT = (TT_Common)m_ParentCurObject.AddComponent(data.TT_Type.ToString());
            CurrentTT.SetTutorialData(data);
            CurrentTT.StartComponent();
        }
    }

    public bool IsNormalComplete()
    {
        return m_NormalCurrentStep == c_nCompleteStep;
    }

    /// <summary>
    /// Compares the raw eTutorialStep value with the normal counter.
    /// </summary>
    public bool IsNormalState(eTutorialStep eStep)
    {
        return (int)eStep == m_NormalCurrentStep;
    }

    /// <summary>
    /// nStep is local and is encoded with the current IngTriggerType: with type value 2,
    /// IsTriggerState(5) tests for 205.
    /// </summary>
    public bool IsTriggerState(int nStep)
    {
        int nTriggerStep = GetTriggerTutorialStateStep(nStep);
        return m_TriggerCurrentStep == nTriggerStep;
    }

    /// <summary>
    /// Passes the enum's numeric value as the local step, so eTRIGGERSTEP_* values can be used
    /// directly.
    /// </summary>
    public bool IsTriggerState(Enum eStep)
    {
        return IsTriggerState(Convert.ToInt32(eStep));
    }

    /// <summary>
    /// Searches only direct children of the container by exact name and returns the first match, or
    /// null.
    /// </summary>
    public GameObject GetObject(string strName)
    {
        for (int i = 0; i < m_ParentCurObject.transform.childCount; ++i)
        {
            GameObject Object = m_ParentCurObject.transform.GetChild(i).gameObject;
            if (string.Equals(strName, Object.name))
            {
                return Object;
            }
        }

        return null;
    }
    /// <summary>
    /// Marks completion locally as well as sending it; trigger is 0 in this message.
    /// </summary>
    void SetSaveCompleteTutorialNormal()
    {
        CS_Tutorial csTutorial = new CS_Tutorial();
        csTutorial.value = TutorialManager.c_nCompleteStep;
        csTutorial.trigger = 0;
        m_NormalCurrentStep = TutorialManager.c_nCompleteStep;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csTutorial);
    }

    /// <summary>
    /// Sends the whole accumulated flag set, not just the type that finished.
    /// </summary>
    void SendMessageTriggerComplete()
    {
        CS_Tutorial csTutorial = new CS_Tutorial();
        csTutorial.value = TutorialManager.c_nCompleteStep;
        csTutorial.trigger = (int) TotalTriggerType;
        Debug.Log(csTutorial.trigger);

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csTutorial);
    }
    /// <summary>
    /// Renaming matters because Destroy takes effect only at the end of the frame: until then
    /// GetObject no longer finds these children by their old names.
    /// </summary>
    public void ClearCurrentObject()
    {
        foreach (Transform trans in m_ParentCurObject.transform)
        {
            trans.gameObject.name += "(Delete)";
            Destroy(trans.gameObject);
        }
    }

    private void ClearAddComponent()
    {
        TT_Common[] arTT_Common = m_ParentCurObject.GetComponentsInChildren<TT_Common>();
        foreach (TT_Common TT_Common in arTT_Common)
        {
            Destroy(TT_Common);
        }
    }

    /// <summary>
    /// Emptying StateMap and destroying the mask and title bar lets the next
    /// CreateTutorialNormalSystem rebuild them, because destroyed objects compare equal to null.
    /// Destroying CurrentState removes the state itself as a Unity object.
    /// </summary>
    public void ClearTutorialNormal()
    {
        ClearCurrentObject();
        ClearAddComponent();

        StateMap.Clear();

        GameObject.Destroy(m_PossibleBGObject);
        GameObject.Destroy(m_TitleBarObject);
        if (TutorialStateMachine != null)
        {
            GameObject.Destroy(TutorialStateMachine.CurrentState);
        }
        TutorialStateMachine = null;

        EndTutorialNormal = false;

        Singleton<BeginnerManager>.Instance.CreateBattleInfoArrow();
    }

    /// <summary>
    /// IngTriggerType 튜토리얼 끝냄
    /// </summary>
    public void ClearCurrentTriggerTutorial()
    {
        ClearCurrentObject();
        ClearAddComponent();
        // Unlike the normal clear, also removes the TutorialTrigger components; Trigger_ChangeStep
        // re-adds the pending ones right after by merging into TotalTriggerType.
        ClearTriggerComponent();

        // Step 0 ends trigger progress; TriggerStateMap is kept for the next trigger tutorial.
        m_TriggerCurrentStep = 0;

        GameObject.Destroy(m_PossibleBGObject);
        GameObject.Destroy(m_TitleBarObject);
        if (TutorialStateMachine != null)
        {
            GameObject.Destroy(TutorialStateMachine.CurrentState);
        }
        TutorialStateMachine = null;
    }

    /// <summary>
    /// Resets both counters to 0, so afterwards IsProgressTutorial is false for both types while
    /// CurrentTutorialType reports NORMAL.
    /// </summary>
    public void AllClearTutorialSystem()
    {
        ClearCurrentObject();
        ClearAddComponent();

        m_NormalCurrentStep = 0;
        m_TriggerCurrentStep = 0;

        StateMap.Clear();
        TriggerStateMap.Clear();

        GameObject.Destroy(m_PossibleBGObject);
        GameObject.Destroy(m_TitleBarObject);
        if (TutorialStateMachine != null)
        {
            GameObject.Destroy(TutorialStateMachine.CurrentState);
        }
        TutorialStateMachine = null;
    }

    public void ExceptionEventMatchTutorial()
    {
        // EventMatchReStart is handed to the notice box as its callback, with the three
        // localization keys for title, message and button.
        MsgBoxManager.Instance.MsgBoxNotice.Open(EventMatchReStart, "ui_tutorial_lose_title",
                                                     "ui_tutorial_lose", "ui_tutorial_lose_rechallenge");
    }

    void EventMatchReStart()
    {
        // Sends the normal tutorial back to step 3 through the singleton instance.
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 3);
    }

    public void ExceptionNormalMatchTutorial()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(NormalMatchReStart, "ui_tutorial_lose_title",
                                                     "ui_tutorial_lose", "ui_tutorial_lose_rechallenge");
    }

    void NormalMatchReStart()
    {
        // Set Data
        m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation(1);
        // Formation 1 supplies the ace and all user cards; index 1 also goes into SelectedTeamIdx
        // below and into PlayTeamIdx in CreateTutorialNormalSystem.
        m_AceCard = m_TeamFormation.Ace;

        m_Chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(TutorialManager.c_nChapterId, eCONTENT.NORMAL, eSTORYMODE.NORMAL);
        m_Match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(TutorialManager.c_nMatchId);

        // Create Card
        m_UserPosInvenCardList = new List<InvenCard>[(int)eBATTLEPLAY_POSITION.MAX_POS];

        // Cards per position list: 3, 3, 3 and 1, so 10 cards before the friend. List index i maps
        // to eChPosition i + 1.
        int[] arPosCardNum = new int[] { 3, 3, 3, 1 };

        // Runs from index 0 through POS_GK inclusive, so arPosCardNum needs an entry for each of
        // these indexes.
        for (int i = 0; i <= (int)eBATTLEPLAY_POSITION.POS_GK; ++i)
        {
            m_UserPosInvenCardList[i] = new List<InvenCard>();

            for (int j = 0; j < arPosCardNum[i]; ++j)
            {
                // Each card comes from position i + 1, slot j, at level c_nUserExtraLevel (5) with
                // no element.
                m_UserPosInvenCardList[i].Add(m_TeamFormation.GetCardExceptionExtra((eChPosition)(i + 1), j, c_nUserExtraLevel, eChElement.nothing));
            }
        }
        // friend
        if (Singleton<FriendListManager>.Instance.FriendList.Count > 0)
        {
            // The first friend's card joins the list for its own position (Ch_Position - 1),
            // making that list hold four cards. CreateUserCards reads that count to pick the
            // formation.
            FriendInfo addFriend = Singleton<FriendListManager>.Instance.FriendList[0];
            int i = (int)addFriend.CardInfo.CharInfo.Ch_Position - 1;
            m_UserPosInvenCardList[i].Add(addFriend.CardInfo);
        }
        else
        {
            // npc friend

            eChPosition ePositionType = eChPosition.MF;
            // With no friends, an extra midfielder is added (c_nCompleteStep is past the line: a
            // placeholder card).
            m_UserPosInvenCardList[(int)ePositionType - 1].Add(m_TeamFormation.GetCardExceptionExtra(ePositionType, TutorialManager.c_nCompleteStep, c_nUserExtraLevel, eChElement.nothing));
        }

        // Battle Create
        CreateUserCards();
        // Both builders hand their lists to BattleInfo; CreateUserCards also sets the match data
        // from m_Chapter and m_Match.
        CreateRivalCards();

        // Starts the loaded match with friend_sid and team_id both 0.
        CS_MatchStart csMatchStart = new CS_MatchStart();
        csMatchStart.match_id = m_Match.match_id;
        csMatchStart.friend_sid = 0;
        csMatchStart.team_id = 0;
        Singleton<BattleInfo>.Instance.SelectedTeamIdx = 1;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csMatchStart);

        // Goes through the singleton instance to clear the container's objects and detach from the
        // NGUI anchor.
        SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
        SingletonBehaviour<TutorialManager>.Instance.DetachNGUIAnchor();
    }

    /// <summary>
    /// Builds one Card per inventory card in list order. The ace is found by reference equality
    /// with m_AceCard. Formation and skill positions are cast from the list index, with the
    /// goalkeeper list marked IsGK and given skill position DF.
    /// </summary>
    void CreateUserCards()
    {
        m_arUserCardList = new ArrayList();

		for( int i = 0; i < m_UserPosInvenCardList.Length; ++i )
		{
			for( int j = 0; j < m_UserPosInvenCardList[i].Count; ++j )
			{
	            Card newCard = new Card();
				newCard.data = m_UserPosInvenCardList[i][j];

				if( newCard.data == m_AceCard )
				{
					newCard.isAce = true;
				}

                if (i == (int)eBATTLEPLAY_POSITION.POS_GK)
                {
                    newCard.IsGK = true;
                }

				newCard.eFormationPos = (eBATTLEPLAY_POSITION)i;
				newCard.eSkillEffPos = (eSKILL_EFF_POS)i;

				if( i == (int)eBATTLEPLAY_POSITION.POS_GK )
				{
					newCard.eSkillEffPos = eSKILL_EFF_POS.DF;
				}

                m_arUserCardList.Add(newCard);
            }
        }

        // The first list, in order 0, 1, 2, that holds four cards picks the formation: counts 3,
        // 4, 3, 1 give f343. If none holds four, m_eFormationType keeps whatever value it held.
        if( m_UserPosInvenCardList[0].Count == 4 )
        {
            m_eFormationType = FormationType.f334;
        }
        else if (m_UserPosInvenCardList[1].Count == 4)
        {
            m_eFormationType = FormationType.f343;
        }
        else if (m_UserPosInvenCardList[2].Count == 4)
        {
            m_eFormationType = FormationType.f433;
        }
        Singleton<BattleInfo>.Instance.SetPlayerCards(m_arUserCardList, m_eFormationType);
        Singleton<BattleInfo>.Instance.SetMatchData(eCONTENT.NORMAL, eCHAPTER.NORMAL, m_Chapter, m_Match,
                                                    (eWEATHER)m_Match.match_weather, m_Match.match_background, eWEATHER.NONE);
    }

    /// <summary>
    /// The match row lists four slots each for f, m and d, then g plus three zero padding slots;
    /// zero means an empty slot and is skipped.
    /// </summary>
    void CreateRivalCards()
    {
        int[] arInt_Player = new int[]{
                                       m_Match.match_player_f1,     m_Match.match_player_f2,     m_Match.match_player_f3,     m_Match.match_player_f4,
                                       m_Match.match_player_m1,     m_Match.match_player_m2,     m_Match.match_player_m3,     m_Match.match_player_m4,
                                       m_Match.match_player_d1,     m_Match.match_player_d2,     m_Match.match_player_d3,     m_Match.match_player_d4,
                                       m_Match.match_player_g,      0,                           0,                           0
                                       };

        int[] arPlayer_Lv = new int[]{ m_Match.match_player_f1_lv,  m_Match.match_player_f2_lv,  m_Match.match_player_f3_lv,   m_Match.match_player_f4_lv,
                                       m_Match.match_player_m1_lv,  m_Match.match_player_m2_lv,  m_Match.match_player_m3_lv,   m_Match.match_player_m4_lv,
                                       m_Match.match_player_d1_lv,  m_Match.match_player_d2_lv,  m_Match.match_player_d3_lv,   m_Match.match_player_d4_lv,
                                       m_Match.match_player_g_lv,   0,                           0,                            0
                                     };

        // Counts filled slots per group of four. Example: f1 to f3 set and f4 zero, with all four
        // m slots set, gives counts 3, 4, and so on.
        int[] arPosNum = new int[4];
        for (int i = 0; i < 4; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                if (arInt_Player[(i * 4) + j] != 0)
                {
                    ++arPosNum[i];
                }
            }
        }

        // A full f group gives f334 and a full m group gives f343; anything else defaults to f433.
        FormationType eFormationType;
        if (arPosNum[0] == 4)
        {
            eFormationType = FormationType.f334;
        }
        else if (arPosNum[1] == 4)
        {
            eFormationType = FormationType.f343;
        }
        else
        {
            eFormationType = FormationType.f433;
        }

        // The counts are consumed as cards are placed. Each card decrements the current group; if
        // that goes negative, the card moves to the next group and decrements it. With counts 3,
        // 4, 3, 1, cards 1 to 3 land in group 0 and the fourth moves on to group 1.
        int[] arPosNumCopy = new int[11];
        arPosNum.CopyTo(arPosNumCopy, 0);

        m_arRivalCardList = new ArrayList();
        int k = 0;
        int eChPosition = 0;
        for (; k < arInt_Player.Length; ++k)
        {
            if(arInt_Player[k] == 0)
            {
                continue;
            }

            Card newCard = new Card();
            // Rival cards get a fresh handle, the player id and level from the match row, and zero
            // or null for every other field.
            InvenCard InvenCardData = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arInt_Player[k], (ushort)arPlayer_Lv[k],
                                               0, 0, 0, 0, 0, 0, 0, null,
                                               null, 0, 0, 0, 0, 0, false);

            newCard.data = InvenCardData;

            // Ace and goalkeeper are matched by player id, so every card carrying that id is
            // flagged.
            if (arInt_Player[k] == m_Match.match_player_ace)
            {
                newCard.isAce = true;
            }

            if (arInt_Player[k] == m_Match.match_player_g)
            {
                newCard.IsGK = true;
            }

            // check char
            arPosNumCopy[eChPosition]--;
            if (arPosNumCopy[eChPosition] < 0)
            {
                ++eChPosition;
                arPosNumCopy[eChPosition]--;
            }

            newCard.eFormationPos = (eBATTLEPLAY_POSITION)eChPosition;
            newCard.eSkillEffPos = (eSKILL_EFF_POS)eChPosition;
            // A group index that casts to eSKILL_EFF_POS.MAX falls back to DF, as the goalkeeper
            // does for user cards.
            if (newCard.eSkillEffPos == eSKILL_EFF_POS.MAX)
            {
                newCard.eSkillEffPos = eSKILL_EFF_POS.DF;
            }

            m_arRivalCardList.Add(newCard);
        }
        arPosNumCopy = null;

        Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, eFormationType);
    }

    /// <summary>
    /// Adds a TT_Save component to the container and starts it at once.
    /// </summary>
    public void ReqSendSaveStep()
    {
        TT_Save TT_Save = (TT_Save)m_ParentCurObject.AddComponent("TT_Save");
        TT_Save.StartComponent();
    }

    /// <summary>
    /// Jumps to the first row after the current step, in table order, whose type is TT_SkipStepEnd.
    /// Example: at step 12 with that type at 15, the tutorial goes to 15. With no such row the
    /// target stays 0.
    /// </summary>
    public void SetSkipStep()
    {
        ClearCurrentObject();
        int nTempStep = 0;

        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount(); ++i)
        {
            Tutorial data = SingletonBehaviour<DBManager>.Instance.GetTutorialListData(i);
            if (data.TT_Step <= m_NormalCurrentStep)
            {
                continue;
            }
            
            if (data.TT_Type == eTT_Type.TT_SkipStepEnd)
            {
                nTempStep = data.TT_Step;
                break;
            }
        }

        SetTutorialStep(nTempStep);
    }

    /// <summary>
    /// Enables or disables the black mask panel component.
    /// </summary>
    public void SetShowBlackMaskPanel(bool bShow)
    {
        m_BlackMaskPanel.enabled = bShow;
    }

    /// <summary>
    /// Checks NORMAL then TRIGGER by int value. Each type found in progress causes one SetNextStep
    /// call, which advances whichever type CurrentTutorialType reports.
    /// </summary>
    public static void ExecuteNextStep()
    {
        for (int i = 0; i < 2; ++i)
        {
            if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial((eTutorialType)i))
            {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }

    // Trigger
    public void ClearTriggerComponent()
    {
        // Looks only at components on the manager's own GameObject.
        TutorialTriggerBase[] arTrigger =  m_transform.GetComponents<TutorialTriggerBase>();
        foreach (TutorialTriggerBase Trigger in arTrigger)
        {
            Destroy(Trigger);
        }
    }

    /// <summary>
    /// Adds a component named "TutorialTrigger" plus the enum name for each listed type not yet
    /// flagged. With STONE flagged, only the MANAGER and SCOUT components are added.
    /// </summary>
    void AddTriggerComponent()
    {
        ClearTriggerComponent();

        for (int i = 0; i < m_arTrigger.Length; ++i )
        {
            eTUTORIAL_TRIGGER eTriSave = m_arTrigger[i];
            if ((m_eTotalTriggerType & eTriSave) == eTriSave)
            {
                continue;
            }

            string strScriptName = "TutorialTrigger" + eTriSave.ToString();
            m_transform.gameObject.AddComponent(strScriptName);
        }
    }

    /// <summary>
    /// Does nothing until the normal tutorial is complete or while DoNotExecuteTrigger is set.
    /// Otherwise the first trigger component whose IsExecuteTrigger is true runs, so at most one
    /// runs per call.
    /// </summary>
    public void ExecuteTrigger()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep != TutorialManager.c_nCompleteStep)
        {
            return;
        }
        if (DoNotExecuteTrigger == true)
        {
            return;
        }
        TutorialTriggerBase[] arTrigger = m_transform.GetComponents<TutorialTriggerBase>();
        foreach (TutorialTriggerBase Trigger in arTrigger)
        {
            if (Trigger.IsExecuteTrigger())
            {
                Trigger.ExecuteTrigger();
                return;
            }
        }
    }

    public int GetTriggerTutorialStateStep(int nStep)
    {
        // Encodes a local step with the running type; before CreateTutorialTriggerSystem the value
        // of MAX is used as the type.
        return ((int)IngTriggerType * c_nTriggerJumpKey) + nStep;
    }

    /// <summary>
    /// True only when every type in m_arTrigger has its bit set; bits of other types do not matter.
    /// </summary>
    public bool IsEndTrigger()
    {
        for (int i = 0; i < m_arTrigger.Length; ++i )
        {
            eTUTORIAL_TRIGGER eTriSave = m_arTrigger[i];

            if ((m_eTotalTriggerType & eTriSave) != eTriSave)
            {
                return false;
            }
        }

        return true;
    }
}
