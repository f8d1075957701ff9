/*
 * Shows one card in a detail popup: a full-size card that flips to an illustration and voice back,
 * plus either tabbed player pages (stats, skills, spirit stones, story) or a single manager page.
 * Open stores the card and its options, resets the cached evolution-material data and voice state,
 * activates the object and renders the chosen view; each tab renders again whenever its radio
 * button becomes checked. Stats are read from m_CardForCalcGameStat, a Card rebuilt from the shown
 * card, onto which permanent self passives from specializations and spirit stones are applied.
 * Favorite toggling and stone unequipping send a request and finish in an OnRecv_ receiver
 * registered just before sending. OnEnable and OnDisable publish the static Instance and register
 * with the back-button manager, and the back button closes the innermost open sub-popup first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CardInfoPopup : MonoBehaviour
{
    public FullSizeCard m_FullSizeCard;

    public TweenAlpha m_FullScreenCardBackTw;
    public UILabel m_FullScreenCardBackILLUSTLabel;
    public UILabel m_FullScreenCardBackCVLabel;
    public UICheckbox m_FullScreenCardBackNormalRadioBtn;
    public UICheckbox m_FullScreenCardBackEvolutionRadioBtn;
    public UIButton m_PlayVoiceBtn;

    public GameObject m_ClubWarSuitBtnObj;
    public GameObject m_ClubWarSuitEmptyObj;
    public GameObject m_ClubWarSuitEmptyBtnObj;
    public ClubWarSuitBehaviour m_ClubWarSuit;
    public GameObject m_PrefabClubWarItemPopup;
    public GameObject m_PrefabMsgBoxClubItemUse;
    private MsgBoxClubItemUse m_MsgBoxClubItemUse;
    /// <summary>
    /// Created on demand by CreateMsgBoxClubItemUse; it stays null until then.
    /// </summary>
    public MsgBoxClubItemUse MsgBoxClubItemUse { get { return m_MsgBoxClubItemUse; } }
    private StoneCollectionPopupBehaviour m_StoneInfoPopup;
    /// <summary>
    /// Loads the StoneInfoPopup prefab from Resources on first access, parents it under this popup
    /// at local z -50 and caches the component. Later reads return the cached instance without
    /// loading again.
    /// </summary>
    public StoneCollectionPopupBehaviour StoneInfoPopup
    {
        get
        {
            if (m_StoneInfoPopup == null)
            {
                GameObject obj = Instantiate(Resources.Load("Prefab/StoneInfoPopup")) as GameObject;
                obj.transform.parent = this.gameObject.transform;
                obj.transform.localPosition = new Vector3(0.0f, 0.0f, -50.0f);
                obj.transform.localScale = Vector3.one;
                obj.name = "StoneInfoPopup";
                m_StoneInfoPopup = obj.GetComponent<StoneCollectionPopupBehaviour>();
            }
            return m_StoneInfoPopup;
        }
    }

    // Basic Stat
    public UIButton m_CloseBtn;
    public UILabel m_CurLvLabel;
    public UILabel m_MaxLvLabel;
    public UILabel m_ReqExpLabel;
    public UISlider m_ExpProgressBar;
    public LimitBreakInfoBehaviour m_LimitBreak;

    // Tabs
    public GameObject m_RadioBtnsRootObj;
    public UICheckbox m_StatsRadioBtn;
    public UICheckbox m_SkillRadioBtn;
    public UICheckbox m_SpiritStoneRadioBtn;
    public UICheckbox m_StoryRadioBtn;

    public GameObject m_StatsContentObj;
    public GameObject m_SkillContentObj;
    public GameObject m_SpiritStoneContentObj;
    public GameObject m_StoryContentObj;
    public GameObject m_ManagerContentObj;

    // Player Stats
    public UISprite m_CharacterTypeIcon;
    public UILabel m_CharacterTypeTitleLabel;
    public UILabel m_CharacterTypeDescLabel;
    public TweenAlpha m_TwAlphaLabelJobSkillDesc;
    /// <summary>
    /// Scratch Card rebuilt from the shown card (data assigned, then Init as a Player) in Open and
    /// in RenderStats. Every computed game-stat label and job-skill description reads from it, and
    /// ApplySkill adds passive effects onto it.
    /// </summary>
    private Card m_CardForCalcGameStat = new Card();
    public UISprite m_WeatherIcon;
    public UILabel m_WeatherImmuneLabel;

    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;

    public UILabel m_AttackLabel;
    public UILabel m_StealLabel;
    public UILabel m_PassLabel;
    public UILabel m_ActionSpeedLabel;

    public UILabel m_CriticalChanceLabel;
    public UILabel m_CriticalDamageLabel;
    public UILabel m_DefenceLabel;
    public UILabel m_HitPointLabel;

    public UILabel m_ReflexesLabel;
    public UILabel m_RecoveryLabel;
    public UILabel m_CounterResistLabel;
    public UILabel m_CriticalResistLabel;

    public UILabel m_DecDamageLabel;
    public UILabel m_PenetrationLabel;

    public GameObject m_StatInfoPopupObj;
    public GameObject m_PositionPointsObj;
    /// <summary>
    /// Maps FW, MF and DF to their three board markers, found by child names "FW0" to "FW2" and so
    /// on, and GK to the single "GK0". Filled in Awake and indexed as [positionH][positionW] in
    /// RenderStats.
    /// </summary>
    private Dictionary<eChPosition, GameObject[]> m_PositionPointDic = new Dictionary<eChPosition, GameObject[]>();

    public Transform m_EvolutionObjTrans;
    public List<CardListUIContentCopy> m_MatContents;
    public GameObject m_EvolutionGoldObj;
    public UILabel m_EvolutionGoldLabel;

    public UIButton m_EvolutionBtn;

    public GameObject m_EvolutionableObj;
    public UILabel m_EvolutionableBtnLabel;
    public GameObject m_EvolutionCompletedObj;
    public UILabel m_EvolutionCompletedLabel;

    public Transform m_EvolutionPlayerTrans;
    public Transform m_EvolutionManagerTrans;
    public EvolutionPopupBehaviour m_EvolutionPopup;

    public UILabel m_AceEffNameLabel;
    public UILabel m_AceEffDescLabel;
    public UILabel m_AceEffNotExistLabel;

    public List<GameObject> m_NoticeSpecializePoints;
    public UIButton m_OpenSpecializePopupBtn;
    public List<SpecializeSlotBehaviour> m_SpecializeSlots;
    public GameObject m_CurSkObj;
    public GameObject m_CurSkSpinEffObj;
    public List<GameObject> m_CurSkArrowObjs;
    public List<GameObject> m_LeftRightArrowObjs;
    public UIDraggablePanel m_CurSkScrollPanel;
    public UIGrid m_CurSkGrid;
    public List<SkillInfoBehaviour> m_CurSkInfoList;
    public SpecializePopupBehaviour m_SpecializePopup;
    private GameObject m_CurSkFocusedObj;

    public GameObject m_PrismSlotInfoPopupObj;
    public GameObject m_SpiritStoneInfoPopupObj;

    public GameObject m_FavoriteBtnObj;
    public GameObject m_SexPropertyObj;
    public GameObject m_TeamPropertyObj;
    public GameObject m_SkinPropertyObj;
    public UIDraggablePanel m_StoryScrollPanel;
    public UILabel m_StoryLabel;
    public List<ChainItem> m_ChainItems;
    public UILabel m_AcquisitionRouteLabel;

    public SkillInfoBehaviour m_ActiveSkillInfo;
    public SkillInfoBehaviour m_PassiveSkillInfo;
    public UILabel m_ActiveSkillCoolTimeLabel;
    public UIDraggablePanel m_ManagerStoryScrollPanel;
    public UILabel m_ManagerStoryLabel;

    public MsgBoxYNBehaviour m_MsgBoxNotice;
    public MsgBoxYNBehaviour m_MsgBoxYN;

	// 영혼석

	public List<SpiritStoneSlotBehaviour> m_SpiritStoneSlotList;

    public GameObject m_SpiritOptBtns;
	public SpiritStoneManageMain m_SpiritManageMain;
	public SSEnchantPopupUI m_SpiritEnchantPopup;

    /// <summary>
    /// Cleared when a voice starts and set again one second later by PossiblePlaySoundDelay, so
    /// rapid taps play at most one line per second.
    /// </summary>
    private bool m_PossiblePlayMentSound = true;

    private const float PlayerDescObjY = -300.0f;
    private const float ManagerDescObjY = -116.0f;

    public GameObject PrefabSpeechBubble;

    public Transform ParentTeamAffection;
	public TeamAffectionInfoPopup TeamAffectionPopup;

    public GameObject PrefabMentSoundPopup;

    public GameObject m_SpecialCharBtnObj;
    public GameObject m_SpecialCharInfoPopupObj;

    public GameObject m_CloverBtnObj;
    public UILabel m_CloverLabel;
    public UILabel m_CloverBySkinLabel;
    public SwitchFlicker m_CloverFlicker;

    public GameObject m_CloverInfoPopupObj;
    public UILabel m_CloverInfoPopupTitleLabel;
    public List<UISprite> m_CloverInfoPopupDots;
    public List<UILabel> m_CloverInfoPopupDescLabels;

    public CharChainPopupBehaviour m_CharChainPopup;

    private bool m_IsInitCloverInfoPopup = false;
    private MsgBoxSkinList m_MsgBoxSkinList;
    public Transform m_MsgBoxSkinListParent;
    public GameObject m_PerfabMsgBoxSkinList;

    private ClubWarItemPopup m_ClubWarItemPopup;
    /// <summary>
    /// Replaced in Awake by the voice button collider's real center z.
    /// SetPlayVoiceBtnColliderUp(false) puts both lifted colliders back to this depth.
    /// </summary>
    private float m_PlayVoiceBtnOriginZ = -2.5f;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is non-null only while the popup is active.
    /// </summary>
    public static CardInfoPopup Instance { get; private set; }

    /// <summary>
    /// Invoked once, when the close tween finishes. It is cleared before the call, so a callback
    /// that assigns a new handler keeps that handler for the next close.
    /// </summary>
    public System.Action OnCloseFunc { get; set; }

	/// <summary>
	/// Faded in from alpha 0.01 to 1 by an animated Open, and back down to 0.01 by OnClickCloseBtn.
	/// </summary>
	public List<GameObject> m_AlphaPanelObjs = new List<GameObject>();

	public InvenCard CardInfo { get { return m_Card; } }
	InvenCard m_Card;
    Match m_MatchInfo;
    CollectionCardInfo m_CollectionCardInfo;
    /// <summary>
    /// Collection status of the shown character, as used by the full-screen back. State 2 enables
    /// the evolution radio button, and info carries the normal (Col_Player_N) and evolved
    /// (Col_Player_E) card IDs. Null until set by the card flip, InitCollectionCardInfo or
    /// OnRecvCollectionInfo; OnDisable clears it.
    /// </summary>
    class CollectionCardInfo
    {
        public byte state;
        public ColPlayerInfo info;
    };
    /// <summary>
    /// Set when the card back is flipped open, so the radio button checked by
    /// RefreshNormalEvolutionMode does not swap the front image for m_DummyCard. The next
    /// activation handler consumes it by resetting it to false.
    /// </summary>
    bool m_bDontUpdateFullSizeCard = false;


    /// <summary>
    /// List UI that opened this popup. It is kept across Opens that skip the opening animation, and
    /// is used to refresh list icons after favorite or skin changes.
    /// </summary>
    CardListUI m_CardListUI;
    bool m_bForumOpen = true;
    bool m_bHideIllustCv = false;
    /// <summary>
    /// Only passed on to the chain items in RenderStory.
    /// </summary>
    bool m_IsOwned;

    /// <summary>
    /// Either the player or the manager voice list, chosen in Open, or null when muted. Null makes
    /// the voice button show a notice instead of playing.
    /// </summary>
    List<System.Action<int>> PlayVoiceFuncList { get; set; }

    int m_PlayVoiceIdx;
    /// <summary>
    /// Wraps to 0 whenever it is set outside the current list or when no list is set. For example,
    /// with the 10-entry player list, incrementing past 9 gives 10, which is out of range and
    /// becomes 0, so the voices cycle endlessly.
    /// </summary>
    int PlayVoiceIdx
    {
        get
        {
            return m_PlayVoiceIdx;
        }
        set
        {
            if (PlayVoiceFuncList == null || value < 0 || PlayVoiceFuncList.Count <= value)
            {
                m_PlayVoiceIdx = 0; 
            }
            else
            {
                m_PlayVoiceIdx = value;
            }
        }
    }

    /// <summary>
    /// Both lists are filled once in Awake. The player list has 10 entries (battle 1-3, win 1-3,
    /// skill 1-2, lose 1-2) and the manager list has 9 (idle, ready and action 1-3 each); each
    /// entry takes the sound ID to play.
    /// </summary>
    List<System.Action<int>> m_PlayPlayerVoiceFuncList = new List<System.Action<int>>();
    List<System.Action<int>> m_PlayManagerVoiceFuncList = new List<System.Action<int>>();

    /// <summary>
    /// One flag per non-empty evolution material slot, true only when enough unused copies exist.
    /// Null means not yet computed for the current card, so Open resets it to force
    /// CheckAndRenderEvolutionMats to rebuild.
    /// </summary>
    List<bool> m_HasMatCard;
    private int m_EvolutionGold;

    /// <summary>
    /// Position bonus of the card's own slot in the relevant formation, or null when the card is
    /// not placed. OnReleasePositionPoint restores it after a marker preview.
    /// </summary>
    Position DefaultPositionBonused { get; set; }

    /// <summary>
    /// Inventory cards picked as evolution materials and handed to the evolution popup. Filled only
    /// for slots where enough unused copies exist.
    /// </summary>
    List<InvenCard> m_MatCards = new List<InvenCard>();

    private InvenCard m_DummyCard = new InvenCard(); // 완전 보여주기만을 위한 것.

	private void Awake()
    {
#region Set play sound func list and default position point
        // Each lambda captures its own idx copy, because all closures over the loop variable i
        // would see its final value. Voice levels start at 1.
        for (int i = 0; i < 3; ++i)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharBattleSound(id, idx, true, CardInfoSpeechBubble);
            });
        }
        for (int i = 0; i < 3; ++i)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharWinSound(id, idx, true, CardInfoSpeechBubble);
            });
        }
        for (int i = 0; i < 2; ++i)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharSkillSound(id, idx, true, CardInfoSpeechBubble);
            });
        }
        for (int i = 0; i < 2; ++i)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharLoseSound(id, idx, true, CardInfoSpeechBubble);
            });
        }

        for (int i = 0; i < 3; ++i)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharIdleSound(id, idx, true, CardInfoSpeechBubble, false);
            });
        }
        for (int i = 0; i < 3; ++i)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharReadySound(id, idx, true, CardInfoSpeechBubble, false);
            });
        }
        for (int i = 0; i < 3; ++i)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add((id) =>
            {
                CSoundManager.Instance.PlayCharActionSound(id, idx, true, CardInfoSpeechBubble, false);
            });
        }

        // Markers are found by the enum name plus an index; for example eChPosition.MF with i 2
        // looks up "MF2". A missing child makes .gameObject throw here.
        eChPosition[] positions = { eChPosition.FW, eChPosition.MF, eChPosition.DF };
        foreach (eChPosition pos in positions)
        {
            GameObject[] objs = new GameObject[3];
            for (int i = 0; i < 3; ++i)
            {
                objs[i] = m_PositionPointsObj.transform.Find(string.Format("{0}{1}", pos, i)).gameObject;
            }
            m_PositionPointDic.Add(pos, objs);
        }
        // The goalkeeper has a single marker, so its array has length 1 and only positionW 0 is
        // valid.
        m_PositionPointDic.Add(eChPosition.GK, new GameObject[] { m_PositionPointsObj.transform.Find("GK0").gameObject });
#endregion

        // Each tab radio button re-renders its page every time it becomes checked.
        m_StatsRadioBtn.onStateChange = OnActivateStats;
        m_SkillRadioBtn.onStateChange = OnActivateSkill;
        m_SpiritStoneRadioBtn.onStateChange = OnActivateSpiritStone;
        m_StoryRadioBtn.onStateChange = OnActivateStory;

        // Each slot click is forwarded with that slot's list index, captured per iteration.
        for (int i = 0; i < m_SpecializeSlots.Count; ++i)
        {
            int idx = i;
            m_SpecializeSlots[i].OnClickFunc = (slot) => { OnClickSpecializeSlot(slot, idx); };
        }
        
        // Remembers the voice button collider depth so it can be restored after the skin list
        // lifts it.
        m_PlayVoiceBtnOriginZ = (m_PlayVoiceBtn.collider as BoxCollider).center.z;
    }

    float m_OriginFullSizeCardPosZ;

    private void Start()
	{
		// Saved so that the flip tween, when it ends after playing backwards, can put the card
		// back at its original depth.
		m_OriginFullSizeCardPosZ = m_FullSizeCard.transform.localPosition.z;
        // After the flip tween plays backwards, z is reset to the saved value. In either
        // direction, the rare-effect layer, which OnClickFullSizeCard hides when a flip starts, is
        // shown again for platinum or higher cards.
        m_FullSizeCard.GetComponent<TweenTransform>().onFinished = delegate(UITweener tween)
        {
            if (tween.amountPerDelta < 0.0f)
            {
                Vector3 originalPos = tween.transform.localPosition;
                tween.transform.localPosition = new Vector3(originalPos.x, originalPos.y, m_OriginFullSizeCardPosZ);
            }
            if (CardInfo != null && CardInfo.CharInfo.Ch_Value >= (int)eChValue.PLATIUM)
            {
                m_FullSizeCard.m_RareEffLayerObj.SetActive(true);
            }
        };

        // When the card-back fade finishes going backwards, the back object is hidden and the
        // back-button manager's Waiting flag is cleared.
        m_FullScreenCardBackTw.onFinished = delegate(UITweener tween)
        {
            if (tween.amountPerDelta < 0.0f)
            {
                tween.gameObject.SetActive(false);
                AppBackButtonManager.Instance.Waiting = false;
            }
        };

        // These radio buttons on the card back switch the front image between the normal and
        // evolved forms.
        m_FullScreenCardBackNormalRadioBtn.onStateChange = OnActivateNormalMode;
        m_FullScreenCardBackEvolutionRadioBtn.onStateChange = OnActivateEvolutionMode;

        // Snaps the current-skill strip to an entry after a drag.
        m_CurSkScrollPanel.onDragFinished = OnCurSkDragFinished;
    }

    /// <summary>
    /// Fills and lays out the clover help texts on the first show only. Texts are keyed
    /// ui_ch_clover_info_1, _2 and so on, one per label. From the second label on, each is
    /// positioned from the label before it with a 12-unit gap, then its dot is aligned to it, so
    /// there must be at least as many dots as labels.
    /// </summary>
    private void InitCloverInfoPopup()
    {
        if (m_IsInitCloverInfoPopup == false)
        {
            m_CloverInfoPopupTitleLabel.text = DBManager.Instance.GetText("ui_ch_clover_title");

            for (int i = 0; i < m_CloverInfoPopupDescLabels.Count; ++i)
            {
                m_CloverInfoPopupDescLabels[i].text = DBManager.Instance.GetText(string.Format("ui_ch_clover_info_{0}", i + 1));
                if (i > 0)
                {
                    UIUtil.RepositionObj(m_CloverInfoPopupDescLabels[i - 1].transform, m_CloverInfoPopupDescLabels[i].transform, 12.0f);
                }
                UIUtil.RepositionObjCenterY(m_CloverInfoPopupDescLabels[i].transform, m_CloverInfoPopupDots[i].transform, 3.0f);
            }

            m_IsInitCloverInfoPopup = true;
        }
    }

    private void OnClickCloverInfoCloseBtn()
    {
        m_CloverInfoPopupObj.SetActive(false);
    }

    /// <summary>
    /// Shows the clover help; its texts are filled and laid out only the first time.
    /// </summary>
    private void OnClickCloverBtn()
    {
        m_CloverInfoPopupObj.SetActive(true);
        InitCloverInfoPopup();
    }

    /// <summary>
    /// Switching to the stats, skill or story tab closes an open spirit-stone enchant popup first.
    /// Content is rendered only on activation, not on deactivation.
    /// </summary>
    private void OnActivateStats(bool isActive)
	{
        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }

        m_StatsContentObj.SetActive(isActive);
        
        if (isActive) RenderStats();
    }

	private void OnActivateSkill(bool isActive)
	{
        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }

		m_SkillContentObj.SetActive(isActive);

		if (isActive) RenderSkill ();
	}

	/// <summary>
	/// Unlike the other tabs, this one leaves an open enchant popup alone.
	/// </summary>
	private void OnActivateSpiritStone(bool isActive)
	{
        m_SpiritStoneContentObj.SetActive(isActive);

		if (isActive) RenderSpiritStone();
	}

	private void OnActivateStory (bool isActive)
	{
        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }

        m_StoryContentObj.SetActive(isActive);

        // The story is rendered first; then a tutorial step waiting for this tab to be tapped
        // advances.
        if (isActive)
        {
            RenderStory();

            // Tutorial Step
            if (TutorialManager.Instance.IsTriggerState(eTutorialStep.Ch5_Select_Firso_Tap))
            {
                TutorialManager.Instance.SetNextStep();
            }
        }
    }

    /// <summary>
    /// Acts only when collection info already exists. For an evolved card, the info is rebuilt
    /// locally as state 2, with the character number as the normal ID and the card's own ID as the
    /// evolved ID. Otherwise a collection list request is sent and the existing info stays until it
    /// is replaced.
    /// </summary>
    public void InitCollectionCardInfo()
    {
        if (m_CollectionCardInfo != null)
        {
            if (CardInfo.CharInfo.IsEvolutioned)
            {
                m_CollectionCardInfo = new CollectionCardInfo();
                m_CollectionCardInfo.state = 2;
                m_CollectionCardInfo.info.Col_Player_N = CardInfo.CharInfo.Ch_Number;
                m_CollectionCardInfo.info.Col_Player_E = CardInfo.ID;
            }
            else
            {
                CS_CollectionList send = new CS_CollectionList();
                NetworkManager.Instance.ReqSendMsg(send);
            }
        }
    }

    /// <summary>
    /// On activation, builds m_DummyCard as the normal form (Col_Player_N), using the shown card's
    /// level, stat plus counts, upgrade and break counts, clovers, owner and skins, and shows it on
    /// the front. If the flag set by the back flip is up, the swap is skipped once and the flag is
    /// cleared.
    /// </summary>
    private void OnActivateNormalMode(bool isActive)
    {
        if (isActive && m_CollectionCardInfo != null && m_bDontUpdateFullSizeCard == false)
        {
            m_DummyCard.SetData(m_CollectionCardInfo.info.Col_Player_N, CardInfo.Lv, 0, 0, CardInfo.POWPlusCnt, CardInfo.TECPlusCnt, CardInfo.PHYPlusCnt, CardInfo.SPDPlusCnt, 0, null, null, CardInfo.UpgradedValueCnt, CardInfo.LvBreakCnt, CardInfo.CloverCnt);
            m_DummyCard.CardOwner = CardInfo.CardOwner;
            m_DummyCard.EquipBasicSkinIdx = CardInfo.EquipBasicSkinIdx;
            m_DummyCard.EquipSpecialSkinIdx = CardInfo.EquipSpecialSkinIdx;
            m_FullSizeCard.CardInfo = m_DummyCard;
            m_FullSizeCard.UpdateNewTextureDownLoad(m_FullScreenCardBackEvolutionRadioBtn.gameObject);
        }
        else if (isActive && m_bDontUpdateFullSizeCard == true)
        {
            m_bDontUpdateFullSizeCard = false;
        }
    }

    /// <summary>
    /// Same as OnActivateNormalMode, but it builds the evolved form from Col_Player_E and passes
    /// the normal button to the download call.
    /// </summary>
    private void OnActivateEvolutionMode(bool isActive)
    {
        if (isActive && m_CollectionCardInfo != null && m_bDontUpdateFullSizeCard == false)
        {
            m_DummyCard.SetData(m_CollectionCardInfo.info.Col_Player_E, CardInfo.Lv, 0, 0, CardInfo.POWPlusCnt, CardInfo.TECPlusCnt, CardInfo.PHYPlusCnt, CardInfo.SPDPlusCnt, 0, null, null, CardInfo.UpgradedValueCnt, CardInfo.LvBreakCnt, CardInfo.CloverCnt);
            m_DummyCard.CardOwner = CardInfo.CardOwner;
            m_DummyCard.EquipBasicSkinIdx = CardInfo.EquipBasicSkinIdx;
            m_DummyCard.EquipSpecialSkinIdx = CardInfo.EquipSpecialSkinIdx;
            m_FullSizeCard.CardInfo = m_DummyCard;
            m_FullSizeCard.UpdateNewTextureDownLoad(m_FullScreenCardBackNormalRadioBtn.gameObject);
        }
        else if (isActive && m_bDontUpdateFullSizeCard == true)
        {
            m_bDontUpdateFullSizeCard = false;
        }
    }

    /// <summary>
    /// Disabling turns off both the collider and the checkbox and greys its label, so the button
    /// cannot be tapped.
    /// </summary>
    private void SetEnableEvolutionRadioBtn(bool isEnable)
    {
        m_FullScreenCardBackEvolutionRadioBtn.collider.enabled = isEnable;
        m_FullScreenCardBackEvolutionRadioBtn.enabled = isEnable;
        m_FullScreenCardBackEvolutionRadioBtn.transform.Find("Label").GetComponent<UILabel>().color = isEnable ? Color.white : Color.gray;
    }
    private void SetEnableNormalRadioBtn(bool isEnable)
    {
        m_FullScreenCardBackNormalRadioBtn.collider.enabled = isEnable;
        m_FullScreenCardBackNormalRadioBtn.enabled = isEnable;
        m_FullScreenCardBackNormalRadioBtn.transform.Find("Label").GetComponent<UILabel>().color = isEnable ? Color.white : Color.gray;
    }
    
    /// <summary>
    /// Picks which radio button is checked for the current card: evolved when the shown card's ID
    /// equals the collection's evolved ID, normal otherwise. The evolution button is enabled only
    /// for state 2; without collection info it is disabled and normal is checked. If the target
    /// button is already started and checked, the skip flag is cleared here directly instead of
    /// relying on the handler.
    /// </summary>
    private void RefreshNormalEvolutionMode()
    {
        if (m_CollectionCardInfo != null)
        {
            SetEnableEvolutionRadioBtn(m_CollectionCardInfo.state == 2);
            if (CardInfo.ID == m_CollectionCardInfo.info.Col_Player_E)
            {
                if (m_FullScreenCardBackEvolutionRadioBtn.isStarted && m_FullScreenCardBackEvolutionRadioBtn.isChecked)
                {
                    m_bDontUpdateFullSizeCard = false;
                }
                m_FullScreenCardBackEvolutionRadioBtn.isChecked = true;
            }
            else
            {
                if (m_FullScreenCardBackNormalRadioBtn.isStarted && m_FullScreenCardBackNormalRadioBtn.isChecked)
                {
                    m_bDontUpdateFullSizeCard = false;
                }
                m_FullScreenCardBackNormalRadioBtn.isChecked = true;
            }
        }
        else
        {
            SetEnableEvolutionRadioBtn(false);
            m_FullScreenCardBackNormalRadioBtn.isChecked = true;
        }
    }
    
	/// <summary>
	/// Registers with the back-button manager for as long as the popup is visible.
	/// </summary>
	void OnEnable()
    {
		CardInfoPopup.Instance = this;
		AppBackButtonManager.Instance.AddObject(this);
    }

	/// <summary>
	/// Clears per-open state. The collection info is dropped so the next flip fetches it again, a
	/// pending favorite response is no longer received, the special-info auto-close is cancelled
	/// with its tweens stopped, and an open skin list is closed.
	/// </summary>
	void OnDisable()
    {
		CardInfoPopup.Instance = null;

        m_CollectionCardInfo = null;
		AppBackButtonManager.Instance.RemoveObject(this);
        
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);

        CancelInvoke("CloseSpecialCharInfoPopup");
        m_SpecialCharInfoPopupObj.gameObject.SetActive(false);
        m_SpecialCharInfoPopupObj.GetComponent<TweenPosition>().enabled = false;
        m_SpecialCharInfoPopupObj.GetComponent<TweenAlpha>().enabled = false;

        if (m_MsgBoxSkinList != null && m_MsgBoxSkinList.gameObject.activeSelf) m_MsgBoxSkinList.OnClickCloseBtn();
    }

    /// <summary>
    /// Each stat row gets the base value, the plus count, the card, its calculator and the outside
    /// bonus. OnEquipSkin runs this again.
    /// </summary>
    private void RenderBasicStats()
    {
        InvenCard invenCard = CardInfo;

        m_POWDisplayer.Display(invenCard.POW, invenCard.POWPlusCnt, invenCard, NumValCalculator.CalcPOW, invenCard.IncPOWByOutside);
        m_TECDisplayer.Display(invenCard.TEC, invenCard.TECPlusCnt, invenCard, NumValCalculator.CalcTEC, invenCard.IncTECByOutside);
        m_PHYDisplayer.Display(invenCard.PHY, invenCard.PHYPlusCnt, invenCard, NumValCalculator.CalcPHY, invenCard.IncPHYByOutside);
        m_SPDDisplayer.Display(invenCard.SPD, invenCard.SPDPlusCnt, invenCard, NumValCalculator.CalcSPD, invenCard.IncSPDByOutside);
    }

    /// <summary>
    /// Order matters here: the position bonus is reset and game stats are recalculated before
    /// m_CardForCalcGameStat is rebuilt, and skills are applied before the formation bonus is
    /// chosen and the labels are written.
    /// </summary>
    private void RenderStats()
    {
        InvenCard invenCard = CardInfo;

        invenCard.ResetPositionBonusInfo();
        invenCard.CalcGameStats();
        m_CardForCalcGameStat.data = invenCard;
        m_CardForCalcGameStat.Init(typeof(Player), null);

        // The lowercased type name builds the keys ui_character_type_info_<type> and
        // ui_character_type_info_<type>_spec, shown as "[title] spec".
        string chType = invenCard.CharInfo.Ch_Type.ToString().ToLower();
        m_CharacterTypeIcon.spriteName = Singleton<ResourceManager>.Instance.GetChTypeIconSprName(invenCard.CharInfo.Ch_Type);
        m_CharacterTypeTitleLabel.text = string.Format("[{0}] {1}", DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}", chType)), DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}_spec", chType)));
        
        // The job-skill line cycles: each ping-pong of the alpha tween calls EndPingPong, which
        // shows the next job skill.
        m_TwAlphaLabelJobSkillDesc.Reset();
        m_TwAlphaLabelJobSkillDesc.Play(true);
        m_TwAlphaLabelJobSkillDesc.onPingPonged = EndPingPong;
        m_CharacterTypeDescLabel.text = SetCharacterTypeDesc(m_TwAlphaLabelJobSkillDesc);

        // The character-type page of the special info popup gets the same icon and title, but
        // lists every job skill at once.
        Transform charTypeCommentNode = m_SpecialCharInfoPopupObj.transform.Find("Content").Find("CharType");
        charTypeCommentNode.Find("Icon").GetComponent<UISprite>().spriteName = m_CharacterTypeIcon.spriteName;
        charTypeCommentNode.Find("TitleLabel").GetComponent<UILabel>().text = m_CharacterTypeTitleLabel.text;
        charTypeCommentNode.Find("DescLabel").GetComponent<UILabel>().text = GetAllJobSkillDesc();

        // A non-zero first weather immunity shows the weather row; its sprite and text key are
        // both built from that value.
        bool hasWeatherImmune = invenCard.CharInfo.Ch_Weather_immune1 != 0;
        m_WeatherIcon.transform.parent.gameObject.SetActive(hasWeatherImmune);
        if (hasWeatherImmune)
        {
            m_WeatherIcon.spriteName = string.Format("weatherCon_{0}", invenCard.CharInfo.Ch_Weather_immune1);
            m_WeatherImmuneLabel.text = DBManager.Instance.GetText(string.Format("sk_na_110000{0}", invenCard.CharInfo.Ch_Weather_immune1));
        }

        RenderBasicStats();
        CreateSkills(invenCard);

        // position related
        bool hasTeam =
            MenuMain.instance != null
            && (FormationTap.Instance == null || FormationTap.Instance.gameObject.activeSelf == false)
            && MenuMain.instance.teamformationView != null
            && (invenCard.CardOwner == eINVENCARD_OWN.USER || (MenuMain.instance.teamformationView.CurChapterType == eCHAPTER.CLUB && invenCard.CardOwner == eINVENCARD_OWN.FRIEND));

        // hasTeam is true only when the main menu and its team formation view exist, the formation
        // tab is not showing, and the card is the user's own or a friend's card in a club chapter.
        this.DefaultPositionBonused = null;
        TeamFormation targetFrmData = null;

        // With a team, the card's slot in the user's current formation is used and its chain
        // effects are left as they are. Otherwise chains are reset and, only while the formation
        // tab is open, recomputed against that tab's current formation.
        if (hasTeam == true)
        {
            targetFrmData = MenuMain.instance.teamformationView.CurUserTeamFormation;
        }
        else
        {
            invenCard.ResetChainEff();

            if (FormationTap.Instance != null && FormationTap.Instance.gameObject.activeSelf == true)
            {
                targetFrmData = Singleton<TeamFormationManager>.Instance.CurTeamFormation;
            }
        }
        
        if (targetFrmData != null)
        {
            eChPosition pos;
            int idx;
            targetFrmData.GetFormationPosIdx(invenCard, out pos, out idx);
            // Only a placed card (a real position and an index other than -1) gets a default
            // position bonus; otherwise it stays null.
            if (pos != eChPosition.NONE && idx != -1)
            {
                this.DefaultPositionBonused = invenCard.CharInfo.GetPositionBonused(pos, idx);
                if (hasTeam == false)
                {
                    invenCard.CalcChainEff(targetFrmData, null, null, true, true);
                }
            }
        }

        m_Card.SetPositionBonusInfo(this.DefaultPositionBonused);

        SetGameStat();

        // position point
        foreach (GameObject[] objs in m_PositionPointDic.Values)
        {
            // All markers are hidden first, then one marker is shown for each listed expert
            // position.
            foreach (GameObject obj in objs)
            {
                obj.SetActive(false);
            }
        }

        foreach (eChExpertPosition pos in invenCard.CharInfo.Positions)
        {
            // The positions list ends at its first NONE entry.
            if (pos == eChExpertPosition.NONE) break;

            Position info = DBManager.Instance.GetPosition(pos);
            // The main position gets the main-point sprite and an orange label; the others get the
            // sub-point style.
            SetPosition(info, m_PositionPointDic[info.positionH][info.positionW], pos == invenCard.CharInfo.Ch_PositionM);
        }

        UIButton charForum = m_StatsContentObj.transform.Find("CharForumBtn").GetComponent<UIButton>();
        // The forum button is disabled when the caller turned the forum off or when the card is an
        // extra card.
        UIButtonExt.SetEnableWithLabel(charForum, m_bForumOpen && !InvenCard.IsExtraCardID(invenCard.CharInfo.Ch_ID, invenCard.CharInfo.Ch_Position, invenCard.CharInfo.Ch_Element));

        // The shared evolution widget moves under the player stats page here; RenderManager moves
        // it under the manager page instead.
        m_EvolutionObjTrans.parent = m_EvolutionPlayerTrans;
        m_EvolutionObjTrans.localPosition = Vector3.zero;
        RenderEvolution();
    }

    /// <summary>
    /// Picks the job skill by ping-pong count modulo the list size; for example, with 3 job skills,
    /// 4 ping-pongs show index 1. Returns "·  " plus its description at the card level, or an empty
    /// string if the skill is not in the DB.
    /// </summary>
    private string SetCharacterTypeDesc(UITweener tweenPingPong )
    {
        int index = tweenPingPong.PingPongedCount % m_CardForCalcGameStat.ListJobSkillList.Count;
        int skillIdx = m_CardForCalcGameStat.ListJobSkillList[index];
        Skill skill = DBManager.Instance.GetSkill(skillIdx);
        if (skill != null)
        {
            return string.Format("·  {0}", skill.GetDescStr(m_CardForCalcGameStat.data.Lv, 1));
        }
        return string.Empty;
    }

    private void EndPingPong(UITweener tween)
    {
        m_CharacterTypeDescLabel.text = SetCharacterTypeDesc(tween);
    }
    

    /// <summary>
    /// Joins every found job-skill description into bulleted lines separated by newlines. Missing
    /// skills are skipped without leaving blank lines.
    /// </summary>
    string GetAllJobSkillDesc()
    {
        StringBuilder bf = new StringBuilder();
        for (int i = 0; i < m_CardForCalcGameStat.ListJobSkillList.Count; ++i)
        {
            Skill skill = DBManager.Instance.GetSkill(m_CardForCalcGameStat.ListJobSkillList[i]);
            if (skill != null)
            {
                if (bf.Length > 0)
                    bf.Append('\n');
                bf.Append("·  ");
                bf.Append(skill.GetDescStr(m_CardForCalcGameStat.data.Lv, 1));
            }
        }
        return bf.ToString();
    }

    /// <summary>
    /// Clears the effects previously applied to the calc card. It then applies specialization
    /// skills from index 1 up to the first missing one, each at its specialize level, and then the
    /// skills of every equipped spirit stone at their own levels. Only skills that pass
    /// ApplySkill's filter change anything.
    /// </summary>
    private void CreateSkills( InvenCard card )
    {
        // Create BigChain SkillDB
        if (m_CardForCalcGameStat != null)
        {
            m_CardForCalcGameStat.ListSKEffect.Clear();
        }

        for (int i = 1; i < card.CharInfo.Skill_IDs.Length; ++i)
        {
            Skill skill = card.GetSpecializedSkill(i);
            if (skill == null) break;

            int skLv = card.GetSpecializeLv(i);

            ApplySkill(skill, skLv);
        }

        for (int i = 0; i < m_SpiritStoneSlotList.Count; ++i)
        {
            SpiritStone spiritStone = card.GetSpiritStone(i);
            
            if (spiritStone == null || spiritStone.ItemInfo == null)
                continue;

            foreach (SkillLevel skillLevel in spiritStone.SkillLevels)
            {
                ApplySkill(skillLevel.SkillData, skillLevel.Level);
            }
        }
    }

    /// <summary>
    /// Special cards use the alternate "...2" text keys, both for the button and for the completed
    /// label.
    /// </summary>
    private string GetEvolutionText(bool bCompleted = false)
    {
        string sym = bCompleted ? "ui_ch_title_Evolution_complete" : "ui_lt_arousal_button";

        if (CardInfo != null && CardInfo.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD)
        {
            sym = bCompleted ? "ui_ch_title_Evolution_complete2" : "ui_lt_arousal_button2";
        }

        return DBManager.Instance.GetText(sym);
    }

    /// <summary>
    /// Only evolvable cards that are not recall rewards show the evolution widget. For any other
    /// card, the completed mark shows only if the card is already evolved, and nothing else runs.
    /// </summary>
    private void  RenderEvolution()
    {
        InvenCard card = CardInfo;

        m_EvolutionableObj.SetActive(card.CharInfo.IsEvolutionable && card.CharInfo.IsRecallReward == false);
        if (m_EvolutionableObj.activeSelf)
        {
            m_EvolutionCompletedObj.SetActive(false);
        }
        else
        {
            m_EvolutionCompletedObj.SetActive(card.CharInfo.IsEvolutioned);
            return;
        }

        // While a battle atlas is loaded, both parts of the widget are hidden.
        if (ThumbnailAtlasManager.Instance.GetBattleAtlas() != null)
        {
            m_EvolutionableObj.SetActive(false);
            m_EvolutionCompletedObj.SetActive(false);
            return;
        }

        CheckAndRenderEvolutionMats();

        // The button appears only for the user's own inventory card. Its alpha pulses only when
        // every material is available and gold covers the cost; otherwise it stays fully opaque.
        bool isEvolutionble = card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(card.Handle) != null && card.CardOwner == eINVENCARD_OWN.USER;

        // 진화버튼.
        TweenAlpha ta = m_EvolutionBtn.tweenTarget.GetComponent<TweenAlpha>();
        ta.alpha = 1.0f;
        ta.enabled = false;
        m_EvolutionBtn.gameObject.SetActive(isEvolutionble);
        if (isEvolutionble)
        {
            bool notEnoughGold = PlayerAssetManager.Instance.Gold < EvolutionGold;
            if (HasEvolutionMats == true && !notEnoughGold)
            {
                ta.Reset();
                ta.Play(true);
            }
        }
    }

    /// <summary>
    /// Fills the manager page with the active skill and its cool time, the talent skill, the
    /// evolution widget and the story. The cool time shows as "@" plus the formatted time, or
    /// nothing when it is zero or less.
    /// </summary>
    private void RenderManager()
    {
        InvenCard card = CardInfo;

        Skill activeSkill = card.ActiveSkill;
        m_ActiveSkillInfo.SetSkill(activeSkill, card.Lv, 1, (int)card.MainSkLv, null);
        int coolTime = NumValCalculator.CalcSkillCoolTime(activeSkill, card.ManagerPassiveSkLv);
        m_ActiveSkillCoolTimeLabel.text = coolTime > 0 ? string.Format("@{0}", UIUtil.ConvertToCoolTimeStr(coolTime, true)) : string.Empty;

        Skill passiveSkill = DBManager.Instance.GetSkill(card.CharInfo.Skill_Talant_ID1);
        m_PassiveSkillInfo.SetSkill(passiveSkill, card.Lv, card.ManagerPassiveSkLv);

        m_EvolutionObjTrans.parent = m_EvolutionManagerTrans;
        m_EvolutionObjTrans.localPosition = Vector3.zero;
        RenderEvolution();

        m_ManagerStoryScrollPanel.ResetPositionOrigin();
        m_ManagerStoryLabel.text = DBManager.Instance.GetText(card.CharInfo.Ch_Story_Symbol);
        NGUITools.AddWidgetCollider(m_ManagerStoryLabel.transform.parent.gameObject);
    }

    /// <summary>
    /// Null until materials are computed. Otherwise it is true only when every flag is true, which
    /// includes the case of no material slots at all.
    /// </summary>
    private bool? HasEvolutionMats
    {
        get
        {
            if (m_HasMatCard == null) return null;
            
            foreach (bool b in m_HasMatCard)
            {
                if (b == false) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Setting it also writes the comma-formatted cost to the gold label.
    /// </summary>
    private int EvolutionGold
    {
        get
        {
            return m_EvolutionGold;
        }
        set
        {
            m_EvolutionGold = value;
            m_EvolutionGoldLabel.text = UIUtil.ConvertToNumStrWithComma(value);
        }
    }

    /// <summary>
    /// Runs once per opened card and returns at once if the flags already exist. It reads the
    /// evolution entry, sets the gold cost and builds one flag for each material slot that has both
    /// an ID and a count.
    /// </summary>
    void CheckAndRenderEvolutionMats()
    {
        if (HasEvolutionMats != null) 
            return;

        Evolution evolInfo = DBManager.Instance.GetEvolution(CardInfo.CharInfo.Ch_Evolution1);
        m_MatCards.Clear();

        EvolutionGold = evolInfo.Evol_Cost;

        bool isOwn = CardInfo.Handle != 0 && Singleton<Inventory>.Instance.GetCard(CardInfo.Handle) != null && CardInfo.CardOwner == eINVENCARD_OWN.USER;

        m_HasMatCard = new List<bool>();

        List<InvenCard> targetCards = new List<InvenCard>();

        // Owned cards show "current/needed" with current capped at 99; for example, 120 copies of
        // a material needing 3 shows "[FFFFFF]99[-]/3". Other cards show only the needed count.
        // The count pulses when enough copies are available.
        System.Action<CardListUIContentCopy, int, int> setMatText = (c, cur, need) =>
        {
            c.PrintText(isOwn ? string.Format("[FFFFFF]{0}[-]/{1}", cur > 99 ? 99 : cur, need) : need.ToString());
            TweenAlpha t = c.m_TextLabel.GetComponent<TweenAlpha>();
            if (isOwn && cur >= need)
            {
                t.Play(true);
                t.Reset();
            }
            else
            {
                t.alpha = t.from;
                t.enabled = false;
            }
        };

        // targetCards holds the shown card and is passed to the inventory lookup.
        targetCards.Add(CardInfo);
        for (int i = 0; i < m_MatContents.Count; ++i)
        {
            CardListUIContentCopy content = m_MatContents[i];

            int matId = evolInfo.Evol_Materials.Count > i ? evolInfo.Evol_Materials[i] : 0;
            int count = evolInfo.Evol_Material_counts.Count > i ? evolInfo.Evol_Material_counts[i] : 0;

            // Slots with no material or a zero count are cleared and get no flag, so flag indexes
            // count only real material slots.
            if (matId == 0 || count == 0)
            {
                content.CardInfo = null;
                continue;
            }

            List<InvenCard> inventoryCards = null;
            bool hasEnoughMat = false;
            List<InvenCard> cardNotAsManager = new List<InvenCard>();

            // Cards the user does not own skip the inventory scan and fall through to a
            // placeholder.
            if (isOwn)
            {
                inventoryCards = Singleton<Inventory>.Instance.GetCardsByID(matId, targetCards);

                hasEnoughMat = inventoryCards.Count >= count;

                // 매니지먼트 사용중인 카드 판별
                foreach (InvenCard card in inventoryCards)
                {
                    // Copies in use are left out: managers count as in use when management uses
                    // them, players when they sit in any formation.
                    bool isUsingMentT = card.CharInfo.Ch_Position.IsManager() ? ManagementManager.Instance.IsCardUsing(card) : TeamFormationManager.Instance.HasCardAtAnyFormation(card);

                    if (isUsingMentT == false) cardNotAsManager.Add(card);
                }

                // When total copies suffice and enough of them are free, the first free ones
                // become materials and the slot shows the last one picked. When too few are free,
                // a placeholder marked IsDeployed is shown. The counter shows free copies; for
                // example, 3 owned with 2 in formations and 2 needed shows 1/2.
                if (hasEnoughMat)
                {
                    if (cardNotAsManager.Count >= count)
                    {
                        for (int j = 0; j < count; ++j)
                        {
                            m_MatCards.Add(cardNotAsManager[j]);
                        }

                        InvenCard card = m_MatCards[m_MatCards.Count - 1];
                        content.CardInfo = card;
                        content.IsFictional = false;

                        setMatText(content, cardNotAsManager.Count, count);

                        m_HasMatCard.Add(true);
                    }
                    else
                    {
                        content.CardInfo = new InvenCard(0, matId, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);
                        content.IsFictional = true;
                        content.IsDeployed = true;

                        setMatText(content, cardNotAsManager.Count, count);

                        m_HasMatCard.Add(false);
                    }
                }
            }

            // Not enough copies at all, or a card the user does not own: a level-1 placeholder
            // card with the material ID is shown and the slot's flag is false.
            if (hasEnoughMat == false)
            {
                content.CardInfo = new InvenCard(0, matId, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);
                content.IsFictional = true;

                setMatText(content, cardNotAsManager.Count, count);

                m_HasMatCard.Add(false);
            }
        }
    }

    /// <summary>
    /// Opens the evolution popup with the picked materials, their flags and whether gold is short.
    /// When the popup opens, the front's high-resolution texture is released.
    /// </summary>
    void OnClickEvolutionBtn()
    {
        bool opened = m_EvolutionPopup.Open(CardInfo, m_MatCards, m_HasMatCard, PlayerAssetManager.Instance.Gold < EvolutionGold);
        if (opened)
        {
            m_FullSizeCard.HighImgTextureClear();
        }        
    }

    /// <summary>
    /// The ace skill comes from the match record when Open received a match, and from the card
    /// otherwise.
    /// </summary>
    private void RenderSkill()
	{
        InvenCard card = CardInfo;

        // 에이스
        Skill aceSkill = m_MatchInfo == null ? card.AceSkill : DBManager.Instance.GetSkill(m_MatchInfo.match_player_ace_skill);
        m_AceEffNameLabel.text = aceSkill != null ? string.Format("[{0}] {1}", DBManager.Instance.GetText("ui_method_ace_title"), DBManager.Instance.GetText(aceSkill.Sk_na_id_Symbol)) : string.Empty;
        m_AceEffDescLabel.text = aceSkill != null ? aceSkill.GetDescStr(card.Lv, 1) : string.Empty;
        m_AceEffNotExistLabel.gameObject.SetActive(aceSkill == null);

        // 특기
        m_CurSkFocusedObj = null;
		// Slots are filled from index 0, and the first slot that holds a skill is clicked
		// automatically. If no slot has a skill, the current-skill view, its button and the spin
		// effect stay hidden.
		int idx = 0;
		bool selectedFirstSlot = false;
        foreach (SpecializeSlotBehaviour slot in m_SpecializeSlots)
        {
            Skill skill = card.GetSpecializedSkill(idx);
            int skLv = card.GetSpecializeLv(idx);
            slot.SetData(skill, (byte)skLv, card.Lv, false, null);
            if (selectedFirstSlot == false && slot.SkillInfo != null)
            {
                selectedFirstSlot = true;
                slot.OnClick();
            }
            ++idx;
        }
        m_CurSkObj.SetActive(selectedFirstSlot);
        m_OpenSpecializePopupBtn.gameObject.SetActive(selectedFirstSlot);
        m_CurSkSpinEffObj.SetActive(selectedFirstSlot);

        // The specialize button is enabled only for the user's own inventory card.
        bool isSpecializable = card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(card.Handle) != null && card.CardOwner == eINVENCARD_OWN.USER;
        UIButtonExt.SetEnableWithLabel(m_OpenSpecializePopupBtn, isSpecializable);
        
        // The arrow tweens restart on every render.
        foreach (GameObject leftRightArrow in m_LeftRightArrowObjs)
        {
            UITweener[] tweens = leftRightArrow.GetComponentsInChildren<UITweener>();
            foreach (UITweener t in tweens)
            {
                t.Play(true);
                t.Reset();
            }
        }
    }

    /// <summary>
    /// Skill info objects must be named by their index, such as "2", because the name is parsed as
    /// an int. Returns -1 when nothing is focused.
    /// </summary>
    int GetCurSkFocusedObjIdx()
    {
        return m_CurSkFocusedObj != null ? int.Parse(m_CurSkFocusedObj.name) : -1;
    }

    /// <summary>
    /// Snaps to the nearest entry after a drag. The flags tell whether the focus was on the first
    /// or the last entry; for example, with 5 entries, index 4 is the last.
    /// </summary>
    void OnCurSkDragFinished()
    {
        int idx = GetCurSkFocusedObjIdx();

        if (idx != -1)
        {
            m_CurSkFocusedObj = m_CurSkGrid.Adjust(false, new AdjustCriterionInfo(m_CurSkFocusedObj, 50.0f, (idx < 1), idx + 1 >= m_CurSkInfoList.Count), null);
        }
    }

    /// <summary>
    /// Moves focus one entry left. Nothing happens on the first entry or when nothing is focused.
    /// </summary>
    void OnCurSkLeftClick()
    {
        int idx = GetCurSkFocusedObjIdx();

        if (idx > 0)
        {
            m_CurSkFocusedObj = m_CurSkInfoList[idx - 1].gameObject;
            m_CurSkGrid.SetFocus(m_CurSkFocusedObj);
        }
    }

    /// <summary>
    /// Moves focus one entry right. Nothing happens on the last entry or when nothing is focused.
    /// </summary>
    void OnCurSkRightClick()
    {
        int idx = GetCurSkFocusedObjIdx();

        if (idx != -1 && idx < m_CurSkInfoList.Count - 1)
        {
            m_CurSkFocusedObj = m_CurSkInfoList[idx + 1].gameObject;
            m_CurSkGrid.SetFocus(m_CurSkFocusedObj);
        }
    }

    /// <summary>
    /// Clicks on empty slots are ignored. The spin effect moves under the clicked slot and only
    /// that slot's arrow shows. The calc card's skills are applied again, then entry i shows the
    /// slot's skill at level i and the entry at the card's current level is focused; for example,
    /// level 2 focuses the third entry.
    /// </summary>
    void OnClickSpecializeSlot(SpecializeSlotBehaviour slot, int idx)
    {
        if (slot.SkillInfo == null) return;

        m_CurSkSpinEffObj.transform.parent = slot.transform;
        m_CurSkSpinEffObj.transform.localPosition = Vector3.zero;
        m_CurSkSpinEffObj.SetActive(true);

        for (int i = 0; i < m_CurSkArrowObjs.Count; ++i)
        {
            m_CurSkArrowObjs[i].SetActive(i == idx);
        }

        CreateSkills(m_CardForCalcGameStat.data);
        for (int i = 0; i < m_CurSkInfoList.Count; ++i)
        {
            SkillInfoBehaviour info = m_CurSkInfoList[i];
            Card card = m_CardForCalcGameStat;
            info.SetSkill(slot.SkillInfo, slot.CardLv, i, null, card);
        }

        m_CurSkFocusedObj = m_CurSkInfoList[slot.SkLv].gameObject;
        m_CurSkGrid.SetFocus(m_CurSkFocusedObj, false);
    }

    /// <summary>
    /// Slots of cards that cannot be managed lose their equip buttons. The option buttons show only
    /// for manageable cards, and only when the manage view exists.
    /// </summary>
    private void RenderSpiritStone()
	{
        InvenCard card = CardInfo;
        bool isManagable = card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(card.Handle) != null && card.CardOwner == eINVENCARD_OWN.USER;
        
		RefreshSpiritStone(false);

        foreach( SpiritStoneSlotBehaviour slot in m_SpiritStoneSlotList )
        {
            if ( !isManagable )
                slot.SetEquipBtnState(false);
        }

        m_SpiritOptBtns.SetActive(isManagable && m_SpiritManageMain != null);
    }
    /// <summary>
    /// An equipped special skin overrides the character's gender.
    /// </summary>
    void RenderSex()
    {
        eChGender gender = CardInfo.CharInfo.Ch_Gender;

        CharacterSkin skin = CardInfo.EquipedSpecialSkin;
        if (skin != null)
            gender = (eChGender)skin.Ch_gender;
        
        SetProperty(m_SexPropertyObj, Singleton<ResourceManager>.Instance.GetChGenderIconSprName(gender), Singleton<ResourceManager>.Instance.GetChGenderText(gender));
    }
    void RenderStory()
    {
        InvenCard card = CardInfo;

        RenderSex();

		string teamText = Singleton<ResourceManager>.Instance.GetChTeamText(card.CharInfo.Ch_Team_ID_Enum);
		// Cards that are not special append the club team name after a slash when one exists,
		// giving "team / club".
		if(card.CharInfo.Ch_Sorttype_Enum != eChSortType.SPECIAL_CARD)
		{
			string clubTeamName = DBManager.Instance.GetCollectionTeamName(card.CharInfo.Ch_Number);
			if(!string.IsNullOrEmpty(clubTeamName))
			{
				teamText = string.Format("{0} / {1}", teamText, clubTeamName);
			}
		}
        SetProperty(m_TeamPropertyObj, Singleton<ResourceManager>.Instance.GetChTeamEmblemSprName(card.CharInfo.Ch_Team_ID_Enum), teamText);
        m_SkinPropertyObj.SetActive(false);

        // The story scroll is reset to its origin and the text collider is re-fitted to the new
        // text.
        m_StoryScrollPanel.ResetPositionOrigin();
        m_StoryLabel.text = DBManager.Instance.GetText(card.CharInfo.Ch_Story_Symbol);        
        NGUITools.AddWidgetCollider(m_StoryLabel.transform.parent.gameObject);

        m_AcquisitionRouteLabel.text = card.CharInfo.GetAcquisitionText();

        // The character's chain missions, an item a position (from 1), done as CharChainManager keeps them.
        bool[] chainsDone = Singleton<CharChainManager>.Instance.GetData(card.CharInfo.Ch_Number);
        for (int i = 0; i < m_ChainItems.Count; i++)
            m_ChainItems[i].SetData(card.CharInfo, (byte)(i + 1), chainsDone[i], m_IsOwned);
    }

    /// <summary>
    /// Main entry point for showing a card. Every option is stored per call, so a second Open
    /// replaces all state from the first. A null card is ignored.
    /// </summary>
    public void Open(InvenCard card, bool isNew = false, bool bDoOpenPerform = true, CardListUI cardListUI = null, bool bMute = false, bool bHideIllustCv = false, bool bNoticeIfMute = true, bool isOwned = false, bool bForumOpen = true, bool bDontAccessClubWarSuit = false, Match match = null)
    {
        if (card == null) return;

        m_bDontUpdateFullSizeCard = false;
        m_CloseBtn.isEnabled = true;
        
        // Clearing the flags and materials forces CheckAndRenderEvolutionMats to recompute them
        // for the new card.
        m_HasMatCard = null;
        m_MatCards.Clear();

        m_bForumOpen = bForumOpen;
        m_PossiblePlayMentSound = true;

        // m_NullSound makes the voice button do nothing at all. It is set when the character has
        // no sound ID, which also mutes, or when muted without a notice. Muted with a notice keeps
        // the button working but shows a message.
        m_NullSound = false;
        if (card.CharInfo.Ch_Sound_ID == 0)
        {
            m_NullSound = true;
            bMute = true;
        }
        if (bMute && !bNoticeIfMute)
        {
            m_NullSound =true;
        }

        // Consecutive opens without the open animation keep the previous list UI and refresh its
        // remaining specialize point. Otherwise the list UI passed in replaces it.
        if (bDoOpenPerform == false && m_CardListUI != null)
        {
            if (card.CardListRenderData.TargetContent != null)
                card.CardListRenderData.TargetContent.PrintRemainSpecializePoint();
        }
        else
        {
            m_CardListUI = cardListUI;
        }

        m_bHideIllustCv = bHideIllustCv;
        m_IsOwned = isOwned;
		m_Card = card;
        m_MatchInfo = match;

        // Managers get the 9 manager voices and players the 10 player voices; the index starts at
        // 0. A muted card shows the disabled speaker sprite and gets no list.
        bool isManager = card.CharInfo.Ch_Position.IsManager();
        PlayVoiceFuncList = isManager ? m_PlayManagerVoiceFuncList : m_PlayPlayerVoiceFuncList;
        PlayVoiceIdx = 0;
        m_PlayVoiceBtn.tweenTarget.GetComponent<UISprite>().spriteName = bMute ? "card_btn_speaker_dis" : "card_btn_speaker";
        if (bMute)
        {
            PlayVoiceFuncList = null;
        }

        if (bDoOpenPerform)
        {
			// An animated open fades the panels up from 0.01 and replays the card slide-in from
			// its start position. onFinished is cleared so the hiding handler set by
			// OnClickCloseBtn does not run again.
			foreach (GameObject gameObject in m_AlphaPanelObjs)
			{
                TweenAlpha ta = TweenAlpha.Begin(gameObject, 0.3f, 1.0f);
                ta.from = 0.01f;
                ta.alpha = 0.01f;
            }

            TweenPosition tw = m_FullSizeCard.GetComponent<TweenPosition>();
            tw.onFinished = null;
            tw.position = tw.from;
            tw.Play(true);
            tw.Reset();
            
            m_FullSizeCard.IsNew = isNew;
        }

        // The object is activated before rendering, so OnEnable has set Instance and the tab
        // renders work on active objects.
        gameObject.SetActive(true);
        RefreshFavoriteBtnSpr();

        m_FullSizeCard.CardInfo = card;

        m_CardForCalcGameStat.data = card;
        m_CardForCalcGameStat.Init(typeof(Player), null);

        // The remaining exp shows 0 at max level, and required minus current exp otherwise.
        m_CurLvLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), card.Lv);
        m_MaxLvLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_maxlevel"), card.CurMaxLv);
        m_ReqExpLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_nextlevel"), card.IsMaxLv ? 0 : card.ReqExp - card.Exp);
        m_ExpProgressBar.sliderValue = card.ExpRate;
        m_LimitBreak.SetLimitBreakCnt(card.LimitBreakCnt);

        // Managers hide the tabs and the club-war suit button and show only the child named
        // "Manager".
        if (isManager)
        {
            m_ClubWarSuitBtnObj.SetActive(false);
            m_RadioBtnsRootObj.SetActive(false);

            UIUtil.ActivateChildWithName(m_ManagerContentObj.transform.parent, "Manager");

            RenderManager();
        }
        else
        {
            m_RadioBtnsRootObj.SetActive(true);
            m_ManagerContentObj.SetActive(false);

            // Animated opens return to the stats tab: if it is already checked it is rendered
            // directly, otherwise checking it triggers its handler. Non-animated opens re-fire the
            // handler of whichever tab is checked, so the same tab shows the new card.
            if (bDoOpenPerform)
            {
                // 카드 연속으로 띄우기 처리
                if (m_StatsRadioBtn.isStarted)
                {
                    if (m_StatsRadioBtn.isChecked)
                    {
                        OnActivateStats(true);
                    }
                    else
                    {
                        m_StatsRadioBtn.isChecked = true;
                    }
                }
            }
            else
            {
                UICheckbox[] radioBtns = m_StatsRadioBtn.radioButtonRoot.GetComponentsInChildren<UICheckbox>();
                foreach (UICheckbox radioBtn in radioBtns)
                {
                    if (radioBtn.isChecked)
                    {
                        if (radioBtn.onStateChange != null)
                        {
                            radioBtn.onStateChange(true);
                        }
                        break;
                    }
                }
            }
            // Specialize-point notices show the remaining points only for the user's own card that
            // can still specialize; otherwise they are hidden.
            bool isMyCard = card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(card.Handle) != null && card.CardOwner == eINVENCARD_OWN.USER;
            if (isMyCard)
            {
                foreach (GameObject obj in m_NoticeSpecializePoints)
                {
                    obj.SetActive(card.IsCanSpecializeMore);
                    if (obj.activeSelf)
                    {
                        obj.transform.Find("Label").GetComponent<UILabel>().text = card.CurRemainSpecializePoint.ToString();
                    }
                }
            }
            else
            {
                foreach (GameObject obj in m_NoticeSpecializePoints)
                {
                    obj.SetActive(false);
                }
            }
            
            m_ClubWarSuitBtnObj.SetActive(false);
            if (m_ClubWarSuitBtnObj.activeSelf)
            {
                if (isMyCard)
                {
                    m_ClubWarSuitBtnObj.collider.enabled = bDontAccessClubWarSuit ? false : true;
                    m_ClubWarSuitEmptyBtnObj.SetActive(bDontAccessClubWarSuit ? false : true);
                }

                else
                {
                    m_ClubWarSuitBtnObj.collider.enabled = false;
                    m_ClubWarSuitEmptyBtnObj.SetActive(false);
                }
                    

                if (card.SuitID == 0)
                {
                    m_ClubWarSuitEmptyObj.SetActive(true);
                    m_ClubWarSuit.gameObject.SetActive(false);
                }
                else
                {
                    m_ClubWarSuitEmptyObj.SetActive(false);
                    m_ClubWarSuit.gameObject.SetActive(true);
                    m_ClubWarSuit.SetData(DBManager.Instance.GetClubWarSuit(card.SuitID));
                }
            }
        }
        RenderIllustCv();

        // The same evolution text is written to the card-back radio label and to the evolution
        // widget's button label.
        string evolutionText = GetEvolutionText();
        m_FullScreenCardBackEvolutionRadioBtn.transform.Find("Label").GetComponent<UILabel>().text = evolutionText;
        m_EvolutionableBtnLabel.text = evolutionText;
        m_EvolutionCompletedLabel.text = GetEvolutionText(true);

        SetTeamAffectionInfo();

        // Special and legend cards get a badge, and special wins when both are set. The first time
        // each kind is shown on this device, the info popup opens by itself, tracked by a
        // PlayerPrefs key.
        m_SpecialCharBtnObj.SetActive(card.CharInfo.IsSpecial || card.CharInfo.IsLegend);
        if (m_SpecialCharBtnObj.activeSelf == true)
        {
            Transform content = m_SpecialCharInfoPopupObj.transform.Find("Content").Find("Special");
            
            if (card.CharInfo.IsSpecial == true)
            {
                m_SpecialCharBtnObj.transform.Find("Background").GetComponent<UISprite>().spriteName = "spacial_icon";
                content.Find("Icon").GetComponent<UISprite>().spriteName = "spacial_icon";
                content.Find("TitleLabel").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_special_title");
                content.Find("DescLabel0").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_special_material");
                content.Find("DescLabel1").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_special_sell");
                content.Find("DescLabel2").GetComponent<UILabel>().text = string.Empty;

                if (PlayerPrefs.GetInt("ViewSpecialCharInfo", 0) == 0)
                {
                    OpenSpecialCharInfoPopup();
                    PlayerPrefs.SetInt("ViewSpecialCharInfo", 1);
                }
            }
            else if (card.CharInfo.IsLegend == true)
            {
                m_SpecialCharBtnObj.transform.Find("Background").GetComponent<UISprite>().spriteName = "legend_icon";
                content.Find("Icon").GetComponent<UISprite>().spriteName = "legend_icon";
                content.Find("TitleLabel").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_legend_title");
                content.Find("DescLabel0").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_legend_leading");
                content.Find("DescLabel1").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_legend_performance");
                content.Find("DescLabel2").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_title_legend_hard");

                if (PlayerPrefs.GetInt("ViewLegendCharInfo", 0) == 0)
                {
                    OpenSpecialCharInfoPopup();
                    PlayerPrefs.SetInt("ViewLegendCharInfo", 1);
                }
            }
        }

        RenderClover();
    }

    /// <summary>
    /// The credits come from the equipped skin when GetSkin succeeds. Otherwise the illustration
    /// comes from the plus skin if there is one, else from the base character, and the CV always
    /// comes from the base character. The hide option replaces both with the hidden text.
    /// </summary>
    private void RenderIllustCv()
    {
        InvenCard card = CardInfo;
        m_FullScreenCardBackILLUSTLabel.transform.parent.gameObject.SetActive(true);
        m_FullScreenCardBackCVLabel.transform.parent.gameObject.SetActive(true);

        Symbol illustSym = null;
        Symbol cvSym = null;
        CharacterSkin skin;
        Character plusSkin;

        if (card.CharInfo.GetSkin(card.EquipBasicSkinIdx, card.EquipSpecialSkinIdx, out plusSkin, out skin ))
        {
            illustSym = skin.Ch_Illust_Symbol;
            cvSym = skin.Ch_Cv_Symbol;
        }
        else
        {
            if (plusSkin != null)
            {
                illustSym = plusSkin.Ch_Illust_Symbol;
            }
            else
            {
                illustSym = card.CharInfo.Ch_Illust_Symbol;
            }

            cvSym = card.CharInfo.Ch_Cv_Symbol;
        }

        m_FullScreenCardBackILLUSTLabel.text = DBManager.Instance.GetText(m_bHideIllustCv ? new Symbol("ui_ch_title_info_hidden") : illustSym);
        m_FullScreenCardBackCVLabel.text = DBManager.Instance.GetText(m_bHideIllustCv ? new Symbol("ui_ch_title_info_hidden") : cvSym);

        Transform cvTitleLabel = m_FullScreenCardBackCVLabel.transform.parent.Find("TitleLabel");
        // The title is placed left of the CV text's end; for example, a label at x 100 whose text
        // ends at x 60 puts the title at 100 - 60 - 5 = 35.
        cvTitleLabel.localPosition = Vector3.right * (m_FullScreenCardBackCVLabel.transform.localPosition.x - m_FullScreenCardBackCVLabel.CalculateEndPos(m_FullScreenCardBackCVLabel.text).x - 5.0f);
    }

    /// <summary>
    /// The clover button shows only when the count including the skin bonus is positive. The label
    /// shows the base count, and a positive skin bonus shows as "+n" with flicker.
    /// </summary>
    public void RenderClover()
    {
        m_CloverBtnObj.SetActive(CardInfo.CloverCntWithSkinInc > 0);
        if (m_CloverBtnObj.activeSelf)
        {
            m_CloverLabel.text = CardInfo.CloverCnt.ToString();
            ushort cloverBySkin = CardInfo.CloverCntIncBySkin;
            if (cloverBySkin > 0)
            {
                m_CloverBySkinLabel.text = "+" + cloverBySkin;
                m_CloverFlicker.StartPlay();
            }
            else
            {
                m_CloverFlicker.Stop();
            }
        }
    }
    
    /// <summary>
    /// After a skin change, the front, gender, credits, list thumbnails and base stats are
    /// refreshed.
    /// </summary>
    public void OnEquipSkin()
    {
        m_FullSizeCard.CardInfo = CardInfo;
        RenderSex();
        RenderIllustCv();

        if (m_CardListUI != null)
        {
            m_CardListUI.RefreshAllCharImgs();
        }

        RenderBasicStats();
    }
    
    /// <summary>
    /// Previews a skin on a display-only copy owned by no one. It returns early when the preview
    /// matches what the front already shows: the same non-zero special skin, or no special skin and
    /// the same basic skin.
    /// </summary>
    public void OnPressSkinPreview(InvenCard previewCard)
    {
        if (previewCard.EquipSpecialSkinIdx != 0 && previewCard.EquipSpecialSkinIdx == m_FullSizeCard.CardInfo.EquipSpecialSkinIdx)
        {
            return;
        }
        if (previewCard.EquipSpecialSkinIdx == 0 && previewCard.EquipBasicSkinIdx == m_FullSizeCard.CardInfo.EquipBasicSkinIdx)
        {
            return;
        }

        m_DummyCard.SetData(CardInfo.ID, CardInfo.Lv, 0, 0, CardInfo.POWPlusCnt, CardInfo.TECPlusCnt, CardInfo.PHYPlusCnt, CardInfo.SPDPlusCnt, 0, null, null, CardInfo.UpgradedValueCnt, CardInfo.LvBreakCnt, CardInfo.CloverCnt);
        m_DummyCard.CardOwner = eINVENCARD_OWN.NONE;
        m_DummyCard.EquipBasicSkinIdx = previewCard.EquipBasicSkinIdx;
        m_DummyCard.EquipSpecialSkinIdx = previewCard.EquipSpecialSkinIdx;
        m_FullSizeCard.CardInfo = m_DummyCard;
    }

    /// <summary>
    /// Restores the real card on the front after a preview.
    /// </summary>
    public void OnReleaseSkinPreview()
    {
        m_FullSizeCard.CardInfo = CardInfo;
    }
    
    /// <summary>
    /// Applies only passive or item skills at level 1 or higher that target the card itself, have a
    /// passive condition and a sustainment time of -1. Each of their effects is executed against
    /// the calc card at the given level.
    /// </summary>
    void ApplySkill(Skill skillInfo, int skLv)
    {
        if (skillInfo == null)
            return;

        if ((skillInfo.Sk_Type == eSkType.passive || skillInfo.Sk_Type == eSkType.item)
            && skLv >= 1 && skillInfo.Sk_Target_Section == (int)eSKTARGET.SK_Tar_Me && skillInfo.IsHaveConditionSkill(eSKCONDITION.SK_Con_Passive) && skillInfo.Sk_sustainment_time == -1)
        {
            CardSkill cardSkill = new CardSkill();
            cardSkill.CreatePassiveSkill(m_CardForCalcGameStat, skillInfo, null);
            for (int i = 0; i < cardSkill.SkillEffectList.Count; ++i)
            {
                cardSkill.SkillEffectList[i].ExecuteSkillEffect(cardSkill, i, skLv);
            }
        }
    }

	/// <summary>
	/// The favorite button shows only for the user's own inventory card; its sprite reflects
	/// Favorite being non-zero.
	/// </summary>
	private void RefreshFavoriteBtnSpr()
	{
        if (m_Card != null && m_Card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(m_Card.Handle) != null && CardInfo.CardOwner == eINVENCARD_OWN.USER)
        {
            m_FavoriteBtnObj.SetActive(true);

            m_FavoriteBtnObj.GetComponentInChildren<UISprite>().spriteName = m_Card.Favorite != 0 ? "icon_like_on" : "icon_like_off";
        }
        else
        {
            m_FavoriteBtnObj.SetActive(false);
        }
	}

	/// <summary>
	/// The receiver is registered before sending, and the request asks for the opposite of the
	/// current favorite state.
	/// </summary>
	private void OnClickFavoriteBtn()
	{
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);

		CS_CardLock send = new CS_CardLock();
		send.card_sid = CardInfo.Handle;
        send.iFavorite = CardInfo.Favorite == 1 ? false : true;
		NetworkManager.Instance.ReqSendMsg (send, false);
		
	}
	/// <summary>
	/// The receiver is removed first in every case. A failed result changes nothing; on success
	/// Favorite flips between 0 and 1, and the popup, list row and card manage view are refreshed.
	/// </summary>
	private void OnRecv_SC_CardLock(SC_CardLock msg)
	{
		NetworkManager.Instance.DeregMsgReceiver (MSG_COMMAND.SC_CARD_LOCK, this);
		if (msg.result != 0)
			return;

        m_Card.Favorite ^= 1;

		RefreshFavoriteBtnSpr ();
		if(m_CardListUI != null && m_Card.CardListRenderData.TargetContent != null)
		{
			m_Card.CardListRenderData.TargetContent.RefreshFavoriteIcon ();
		}
		if(CardManageMain.Instance != null)
		{
			CardManageMain.Instance.OnRefreshFavorite ();
		}

	}

    /// <summary>
    /// NGUI colour tag put in front of a stat value that has an active bonus.
    /// </summary>
    private static string m_StatBuffColor = "[6BE4FE]";

    /// <summary>
    /// Values come from the calc card. A value is coloured when its summed position and chain bonus
    /// is positive; pass and recovery use only the position bonus. Critical damage shows 0.5 plus
    /// the rate, so a rate of 0.2 shows "70.0%".
    /// </summary>
    private void SetGameStat()
    {
        Position posInfo = PositionExt.GetSafeInstance(m_Card.PositionBonusInfo);
        EffectDB chainInfo = m_Card.ChainEffBonusInfo;

        m_AttackLabel.text = string.Format("{0}{1}", posInfo.ATK + chainInfo.ATK > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.ATK);
        m_StealLabel.text = string.Format("{0}{1}", posInfo.STEAL + chainInfo.STEAL > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.STEAL);
        m_PassLabel.text = string.Format("{0}{1}", posInfo.PASS > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.PASS);
        m_ActionSpeedLabel.text = string.Format("{0}{1}", posInfo.SPD + chainInfo.SPD > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.ActionSpeed);
        m_CriticalChanceLabel.text = string.Format("{0}{1:f1}%", posInfo.SWIFT + chainInfo.SWIFT > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.CriticalChance * 100.0f);
        m_CriticalDamageLabel.text = string.Format("{0:f1}%", (0.5f + m_CardForCalcGameStat.RateCriticalDamage) * 100.0f);
        m_DefenceLabel.text = string.Format("{0}{1}", posInfo.DEF + chainInfo.DEF > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.DEF);
        m_HitPointLabel.text = string.Format("{0}{1}", posInfo.HP + chainInfo.HP > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.MaxHP);
        // Reflexes show the counter chance times 1000, truncated; for example, 0.0525 shows 52.
        m_ReflexesLabel.text = string.Format("{0}{1}", posInfo.COUNTER + chainInfo.COUNTER > 0.0f ? m_StatBuffColor : string.Empty, (int)(m_CardForCalcGameStat.CounterChance * 1000.0f));
        m_RecoveryLabel.text = string.Format("{0}{1:f2}", posInfo.MENTAL > 0.0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.Mental);
        m_CounterResistLabel.text = string.Format("{0:f1}%", m_CardForCalcGameStat.RateCounterResist * 100.0f);
        m_CriticalResistLabel.text = string.Format("{0:f1}%", m_CardForCalcGameStat.RateCriticalResist * 100.0f);
        m_DecDamageLabel.text = string.Format("{0:f1}%", m_CardForCalcGameStat.GetRateDamage() * 100.0f);
        m_PenetrationLabel.text = string.Format("{0:f1}%", m_CardForCalcGameStat.RatePenetration * 100.0f);

        CheckflickerGameStat(m_AttackLabel, posInfo.ATK + chainInfo.ATK);
        CheckflickerGameStat(m_StealLabel, posInfo.STEAL + chainInfo.STEAL);
        CheckflickerGameStat(m_PassLabel, posInfo.PASS);
        CheckflickerGameStat(m_ActionSpeedLabel, posInfo.SPD + chainInfo.SPD);
        CheckflickerGameStat(m_DefenceLabel, posInfo.DEF + chainInfo.DEF);
        CheckflickerGameStat(m_HitPointLabel, posInfo.HP + chainInfo.HP);
        CheckflickerGameStat(m_CriticalChanceLabel, posInfo.SWIFT + chainInfo.SWIFT);
        CheckflickerGameStat(m_ReflexesLabel, posInfo.COUNTER + chainInfo.COUNTER);
        CheckflickerGameStat(m_RecoveryLabel, posInfo.MENTAL);
    }

    /// <summary>
    /// A positive bonus makes the label pulse; otherwise its alpha is held at 1 and the tween is
    /// stopped.
    /// </summary>
    void CheckflickerGameStat(UILabel statLabel, float bonus)
    {
        TweenAlpha ta = statLabel.GetComponent<TweenAlpha>();
        if (bonus > 0.0f)
        {
            ta.Play(true);
            ta.Reset();
        }
        else
        {
            ta.alpha = 1.0f;
            ta.enabled = false;
        }
    }

    /// <summary>
    /// The label text is the position's enum name; OnPressPositionPoint parses it back, so the two
    /// must stay in step.
    /// </summary>
    void SetPosition(Position posInfo, GameObject targetObj, bool isMainPos)
    {
        if (posInfo == null)
            return;

        targetObj.SetActive(true);
		targetObj.GetComponentInChildren<UISprite>().spriteName = isMainPos ? "CV_soccerBoard_point_main" : "CV_soccerBoard_point_sub";
		UILabel label = targetObj.GetComponentInChildren<UILabel>();
		label.color = isMainPos ? new Color(254 / 255.0f, 99 / 255.0f, 0.0f) : new Color(215 / 255.0f, 186 / 255.0f, 70 / 255.0f);
		label.text = posInfo.position.ToString();
    }

    /// <summary>
    /// Needs children named "IconSprite" and "TextLabel".
    /// </summary>
    void SetProperty(GameObject targetObj, string sprName, string txt)
    {
        targetObj.transform.FindChild("IconSprite").GetComponent<UISprite>().spriteName = sprName;
        targetObj.transform.FindChild("TextLabel").GetComponent<UILabel>().text = txt;
    }

    /// <summary>
    /// Returns false and does nothing while the flip tween runs, so the back button can retry.
    /// Otherwise it disables the close button, fades the panels out, slides the card back and, when
    /// the slide ends, deactivates the popup and fires OnCloseFunc.
    /// </summary>
    bool OnClickCloseBtn()
    {
        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }
        
        var tw = m_FullSizeCard.GetComponent<TweenTransform>();
        if (tw.enabled)
        {
            return false;
        }

        m_CloseBtn.isEnabled = false;

		foreach (GameObject gameObject in m_AlphaPanelObjs)
		{
			var ta = TweenAlpha.Begin(gameObject, 0.3f, 0.01f);
		}
		var twPos = m_FullSizeCard.GetComponent<TweenPosition>();
		twPos.onFinished = delegate(UITweener tween)
        {
            base.gameObject.SetActive(false);
            if (this.OnCloseFunc != null)
            {
                var func = this.OnCloseFunc;
                this.OnCloseFunc = null;
                func();
            }
        };
		twPos.Play(false);

        m_FullSizeCard.HighImgTextureClear();

        if (TutorialManager.Instance.IsTriggerState(eTutorialStep.Ch5_Swipe_to_Return))
        {
            TutorialManager.Instance.SetNextStep();
        }

        return true;
    }

    /// <summary>
    /// Refused while a texture downloads or while the slide tween runs. Otherwise both the card
    /// flip and the back fade are toggled. A back factor still at 0 means the back is starting from
    /// hidden: the skip flag is raised, collection info is built or requested, and the other form's
    /// texture download starts.
    /// </summary>
    bool OnClickFullSizeCard()
    {
        if (m_FullSizeCard.IsDownloading)
        {
            return false;
        }
        if (m_FullSizeCard.GetComponent<TweenPosition>().enabled)
        {
            return false;
        }

        m_FullSizeCard.m_RareEffLayerObj.SetActive(false);
        m_FullSizeCard.GetComponent<TweenTransform>().Toggle();
		m_FullScreenCardBackTw.gameObject.SetActive(true);
		m_FullScreenCardBackTw.Toggle();
        if (m_FullScreenCardBackTw.tweenFactor <= 0.0f)
        {
            m_bDontUpdateFullSizeCard = true;
            if (m_CollectionCardInfo == null)
            {
                if (CardInfo.CharInfo.IsEvolutioned)
                {
                    m_CollectionCardInfo = new CollectionCardInfo();
                    m_CollectionCardInfo.state = 2;
                    m_CollectionCardInfo.info.Col_Player_N = CardInfo.CharInfo.Ch_Number;
                    m_CollectionCardInfo.info.Col_Player_E = CardInfo.ID;
                }
                else
                {
                    CS_CollectionList send = new CS_CollectionList();
                    NetworkManager.Instance.ReqSendMsg(send);
                }
            }
            SetEnableNormalRadioBtn(true);
            m_FullSizeCard.StartTextureDownLoad(CardInfo.CharInfo.IsEvolutioned ? m_FullScreenCardBackNormalRadioBtn.gameObject : m_FullScreenCardBackEvolutionRadioBtn.gameObject );
        }

        RefreshNormalEvolutionMode();
        return true;
    }

    /// <summary>
    /// Replaces the collection info with CollectionManager's state and IDs for the shown character,
    /// and enables the evolution radio only for state 2.
    /// </summary>
    public void OnRecvCollectionInfo()
    {
        m_CollectionCardInfo = new CollectionCardInfo();
        m_CollectionCardInfo.state = Singleton<CollectionManager>.Instance.GetCollectionState(CardInfo.CharInfo, out m_CollectionCardInfo.info);
        SetEnableEvolutionRadioBtn(m_CollectionCardInfo.state == 2);
    }

    /// <summary>
    /// While a marker is held, the stats show with that position's bonus; the marker's label text
    /// is parsed back into the position enum.
    /// </summary>
    void OnPressPositionPoint(GameObject obj)
    {
        eChExpertPosition pos = (eChExpertPosition)System.Enum.Parse(typeof(eChExpertPosition), obj.GetComponentInChildren<UILabel>().text);

        m_Card.SetPositionBonusInfo(DBManager.Instance.GetPosition(pos));
        SetGameStat();
    }

    /// <summary>
    /// Releasing a marker restores the default bonus of the card's own slot, or none.
    /// </summary>
    void OnReleasePositionPoint(GameObject obj)
    {
        m_Card.SetPositionBonusInfo(this.DefaultPositionBonused);
        SetGameStat();
    }

    void OnClickOpenSpecializePopupBtn()
    {
        m_SpecializePopup.Open(m_Card);
    }

    bool m_NullSound = false;
    /// <summary>
    /// Voices are skipped silently for cards with no sound, a notice is shown when muted, and taps
    /// are ignored during the one-second cooldown. If voice sound is off and the reminder is not
    /// suppressed, a reminder popup is spawned, but the voice still plays.
    /// </summary>
    void OnClickPlayVoiceBtn()
    {
        if (m_NullSound)
        {
            return;
        }

        if ( PlayVoiceFuncList == null )
        {
            m_MsgBoxNotice.Open(null, "ui_collection_none_card_title", "ui_collection_none_card", null, null, false);
            return;
        }

        if (!m_PossiblePlayMentSound) return;

        if (!Singleton<OptionManager>.Instance.SndMentOn && !Singleton<OptionManager>.Instance.IsDontShowMentSoundPopupLastSee)
        {
            GameObject obj = Instantiate(PrefabMentSoundPopup) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.back * 100;
        }

        m_PossiblePlayMentSound = false;
        StartCoroutine(PossiblePlaySoundDelay());
        // Uses the front card's SoundID, which follows a skin preview copy while one is shown; the
        // index then advances and wraps.
        PlayVoiceFuncList[PlayVoiceIdx].Invoke(m_FullSizeCard.CardInfo.SoundID);
        PlayVoiceIdx++;
    }

    IEnumerator PossiblePlaySoundDelay()
    {
        yield return new WaitForSeconds(1);
        m_PossiblePlayMentSound = true;
    }

    /// <summary>
    /// The stat, prism and spirit-stone info popups open on their button and close when the popup
    /// itself is clicked.
    /// </summary>
    void OnClickStatInfoBtn()
    {
        m_StatInfoPopupObj.SetActive(true);
    }

    void OnClickStatInfoPopup()
    {
        m_StatInfoPopupObj.SetActive(false);
    }

    void OnClickPrismSlotInfoBtn()
    {
        m_PrismSlotInfoPopupObj.SetActive(true);
    }

    void OnClickPrismSlotPopup()
    {
        m_PrismSlotInfoPopupObj.SetActive(false);
    }

    void OnClickSpiritStoneInfoBtn()
    {
        m_SpiritStoneInfoPopupObj.SetActive(true);
    }

    void OnClickSpiritStoneInfoPopup()
    {
        m_SpiritStoneInfoPopupObj.SetActive(false);
    }

    /// <summary>
    /// Tapping a filled slot on a card that cannot be managed only shows stone info. On a
    /// manageable card, the manage view is closed first. If the slot's unequip button is showing, a
    /// confirm box with the unequip price is opened; otherwise this slot's button is turned on, the
    /// others are turned off, and the enchant popup opens with callbacks to re-render, switch to
    /// the manage view, or turn the button off again.
    /// </summary>
    public void OnClickSpiritStoneSlot(byte slotIdx)
    {
        bool isManagable = CardInfo.Handle != 0 && Singleton<Inventory>.Instance.GetCard(CardInfo.Handle) != null && CardInfo.CardOwner == eINVENCARD_OWN.USER;

        if (m_SpiritStoneSlotList[slotIdx].StoneInfo != null)
        {
            if ( !isManagable )
            {
                StoneInfoPopup.OpenStoneInfo(m_SpiritStoneSlotList[slotIdx].StoneInfo);
            }
            else
            {
                if (m_SpiritManageMain != null && m_SpiritManageMain.gameObject.activeSelf)
                {
                    m_SpiritManageMain.Close();
                }

                if (m_SpiritEnchantPopup != null)
                {
                    // 영혼석 슬롯 '장착해제' 버튼 활성화 시에는 장착해제 팝업 띄우기
                    if (m_SpiritStoneSlotList[slotIdx].GetEquipBtnState())
                    {
                        // 영혼석 장착해제 시, 상점에 판매
                        m_MsgBoxYN.OpenByFullStrDesc(() => { UnequipStone(slotIdx); }, "ui_item_select_empty_check",
                            string.Format(DBManager.Instance.GetText("ui_item_select_empty_caution"), UIUtil.ConvertToNumStrWithComma(NumValCalculator.CalcSpiritStoneUnequipPrice(m_SpiritStoneSlotList[slotIdx].StoneInfo))),
                            "ui_item_select_bt_empty", "ui_ch_button_cancel", false);
                    }
                    else
                    {
                        // '장착해제' 버튼이 비활성화인 경우에만 좌우 화살표를 보여준다.
                        ResetSlotBtn(slotIdx, true);

                        m_SpiritEnchantPopup.Open(m_SpiritStoneSlotList[slotIdx].StoneInfo, 
                            (stone) => 
                            {
                                RenderSpiritStone();
                                ResetSlotBtn(slotIdx, true);
                            }, 
                            false, 
                            CardInfo, 
                            slotIdx, 
                            true,
                            () =>
                            {
                                m_SpiritManageMain.Open(false, CardInfo, slotIdx, false, false);
                            },
                            null,
                            () =>
                            {
                                ResetSlotBtn(slotIdx, false);
                            });
                    }
                }
            }
        }
        else
        {
            // Empty slots do nothing on cards that cannot be managed; on manageable ones, they
            // close the enchant popup and open the manage view for that slot.
            if ( !isManagable )
                return;

            ResetSlotBtn(slotIdx, false);
            if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
            {
                m_SpiritEnchantPopup.Close(true);
            }

            if (m_SpiritManageMain != null)
            {
                m_SpiritManageMain.Open(false, CardInfo, slotIdx, false, false);
            }
        }
    }

    /// <summary>
    /// Only filled slots are touched. The chosen slot's equip button is set to the given state, and
    /// any other slot showing its button is turned off.
    /// </summary>
    private void ResetSlotBtn(byte slotIdx, bool equipF)
    {
        for (int i = 0; i < m_SpiritStoneSlotList.Count; ++i)
        {
            if (m_SpiritStoneSlotList[i].StoneInfo == null) continue;

            if (i == slotIdx)
            {
                m_SpiritStoneSlotList[i].SetEquipBtnState(equipF);
            }
            else if (m_SpiritStoneSlotList[i].StoneInfo != null && m_SpiritStoneSlotList[i].GetEquipBtnState())
            {
                m_SpiritStoneSlotList[i].SetEquipBtnState(false);
            }
        }
    }

    /// <summary>
    /// Unequipping is an equip request for the slot with item ID 0; the receiver is registered
    /// first.
    /// </summary>
    void UnequipStone(int slotIdx)
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_ITEM_EQUIP, this);

        CS_Item_Equip send = new CS_Item_Equip();
        send.card_sid = CardInfo.Handle;
        send.slot = (byte)slotIdx;
        send.item_sid = 0;

        NetworkManager.Instance.ReqSendMsg(send, false);
    }

    /// <summary>
    /// The receiver is removed first. Any failure leaves the popup as it is, with a gold-shortage
    /// notice for result 4. Success closes the enchant popup.
    /// </summary>
    void OnRecv_SC_Item_Equip(SC_Item_Equip msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ITEM_EQUIP, this);

        if (msg.result != (int)eResultCode.RESULT_OK)
        {
            if (msg.result == 4) // RESULT_ERROR_GOLD_NOT_ENOUGH
            {
                // Not Enough Gold
                MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_none_gold_unequip_caution");
            }
            return;
        }

        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }
    }

    /// <summary>
    /// Does nothing unless the first slot is active in the hierarchy. Slot i gets element i+1 of
    /// the character; for example, with 3 elements, slots 0 and 1 get elements 1 and 2 and the rest
    /// get nothing.
    /// </summary>
    public void RefreshSpiritStone(bool bUpdateSpiritStonePopup = true)
    {
		eChElement element = eChElement.nothing;

        if (!m_SpiritStoneSlotList[0].gameObject.activeInHierarchy)
            return;

        for (int i = 0; i < m_SpiritStoneSlotList.Count; ++i)
        {
            element = CardInfo.CharInfo.Ch_Elements.Count > i + 1 ? CardInfo.CharInfo.Ch_Elements[i + 1] : eChElement.nothing;
            m_SpiritStoneSlotList[i].SetData(element, CardInfo.GetSpiritStone(i), (byte)i, CardInfo.IsLastSSSlotOpen, CardInfo.CharInfo.Ch_Sorttype_Enum != eChSortType.SPECIAL_CARD);
        }
    }

    /// <summary>
    /// Closes the enchant, manage and club-war item popups before hiding this one; OnDisable then
    /// clears per-open state.
    /// </summary>
    public void Close()
    {
        if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
        {
            m_SpiritEnchantPopup.Close(true);
        }
        if (m_SpiritManageMain != null && m_SpiritManageMain.gameObject.activeSelf)
        {
            m_SpiritManageMain.Close();
        }
        CloseClubWarItemPopup();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the innermost open layer first, in a fixed order: specialize, enchant, manage, info
    /// popups, evolution, chain, then the card back, and only then the popup itself. A flip or
    /// close that is refused also clears Waiting.
    /// </summary>
    public void AppBackButtonClick()
    {
        if (m_SpecializePopup.gameObject.activeSelf)
        {
            m_SpecializePopup.OnAppBackButtonClick();
            AppBackButtonManager.Instance.Waiting = false;
        }
		else if (m_SpiritEnchantPopup != null && m_SpiritEnchantPopup.gameObject.activeSelf)
		{
			m_SpiritEnchantPopup.Close(true);
			AppBackButtonManager.Instance.Waiting = false;
		}
		else if (m_SpiritManageMain != null && m_SpiritManageMain.gameObject.activeSelf)
		{
			m_SpiritManageMain.Close();
			AppBackButtonManager.Instance.Waiting = false;
		}
        else if (m_PrismSlotInfoPopupObj.activeSelf)
        {
            OnClickPrismSlotPopup();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_StatInfoPopupObj.activeSelf)
        {
            OnClickStatInfoPopup();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_SpiritStoneInfoPopupObj.activeSelf)
        {
            OnClickSpiritStoneInfoPopup();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_EvolutionPopup.gameObject.activeSelf)
        {
            m_EvolutionPopup.OnAppBackButtonClick();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_CharChainPopup.gameObject.activeSelf)
        {
            m_CharChainPopup.OnAppBackButtonClick();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_FullScreenCardBackTw.gameObject.activeSelf)
        {
            if (!OnClickFullSizeCard())
            {
                AppBackButtonManager.Instance.Waiting = false;
            }
        }
		else if(!OnClickCloseBtn())
        {
            AppBackButtonManager.Instance.Waiting = false;
        }
    }

    /// <summary>
    /// Shows nothing when the speech-bubble option is off, or when the "subtitles_" key has no
    /// text, which is detected by GetText returning the key unchanged. The bubble goes on the front
    /// card, one unit in front of it.
    /// </summary>
    public void CreateCardInfoSpeechBubble(string strSpeech)
    {
        if (!Singleton<OptionManager>.Instance.SpeechBubble)
        {
            return;
        }

        strSpeech = "subtitles_" + strSpeech;
        if (DBManager.Instance.GetText(strSpeech).Equals(strSpeech))
        {
            return;
        }

        GameObject go = Instantiate(PrefabSpeechBubble) as GameObject;
        go.transform.parent = m_FullSizeCard.transform;
        go.transform.localPosition = Vector3.back;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.GetComponent<CCardInfoSpeechBubble>().SetSpeechBubble(DBManager.Instance.GetText(strSpeech));
    }
    /// <summary>
    /// Callback handed to every voice function; it gets the played sound's name.
    /// </summary>
    private void CardInfoSpeechBubble(string SoundName)
    {
        CreateCardInfoSpeechBubble(SoundName);
    }

    /// <summary>
    /// The affection row shows for the user's own inventory cards; for other cards owned by the
    /// user or by no one it stays hidden. Friend and rival cards continue, and managers hide it.
    /// Love comes from the local record for the user's cards, or from RivalCardLove for friends and
    /// rivals; otherwise the zero-love text is shown with all hearts hidden.
    /// </summary>
    private void SetTeamAffectionInfo()
    {
        bool isManagable = m_Card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(m_Card.Handle) != null && CardInfo.CardOwner == eINVENCARD_OWN.USER;
        ParentTeamAffection.gameObject.SetActive(isManagable);
        if ( !isManagable )
        {
            if (m_Card.CardOwner == eINVENCARD_OWN.USER || m_Card.CardOwner == eINVENCARD_OWN.NONE)
                return;
        }


		bool isManager = m_Card.CharInfo.Ch_Position.IsManager();
		ParentTeamAffection.gameObject.SetActive(!isManager);
		if (isManager)
			return;

        Skill TeamAffectionSkill = DBManager.Instance.GetSkill(961);

        BasicTeamAffection data = PlayerAssetManager.Instance.GetBasicTeamAffection(m_Card.CharInfo.Ch_Number);
        if (data != null && (int)m_Card.CardOwner == (int)eINVENCARD_OWN.USER)
        {
            // 로컬 팀선도 수치
            SetTeamAffectionSprite(ParentTeamAffection, TeamAffectionSkill, data.love);
        }
        else if (m_Card.CardOwner == eINVENCARD_OWN.FRIEND && m_Card.RivalCardLove != 0)
        {
            SetTeamAffectionSprite(ParentTeamAffection, TeamAffectionSkill, m_Card.RivalCardLove);
        }
        else if (m_Card.CardOwner == eINVENCARD_OWN.RIVAL && m_Card.RivalCardLove != 0)
        {
            // 리그,이벤트,클럽 등에서 적으로 나왔을 경우...? 해당 몬스터의 love값.
            SetTeamAffectionSprite(ParentTeamAffection, TeamAffectionSkill, m_Card.RivalCardLove);
        }
        else
        {
            //0
            ParentTeamAffection.Find("LabelEffect").GetComponent<UILabel>().text = TeamAffectionSkill.GetDescStr(1, 0);

            Transform heartNode = ParentTeamAffection.Find("Heart");
            for (int n = 0; n < 3; ++n)
            {
                UISprite sprEnable = heartNode.Find(string.Format("Enable{0}", n)).GetComponent<UISprite>();
                sprEnable.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each of the three hearts covers 10 love points, with a fill of value times 0.1. For example,
    /// love 25 gives the third heart 0.5 and the first two values above 1, while love 10 shows only
    /// the first heart.
    /// </summary>
    private void SetTeamAffectionSprite(Transform _ParentTeamAffection, Skill _SkillData, int nLove)
    {
        _ParentTeamAffection.Find("LabelEffect").GetComponent<UILabel>().text = _SkillData.GetDescStr(1, nLove);

        Transform heartNode = _ParentTeamAffection.Find("Heart");
        float love = (float)nLove;
        for (int n = 0; n < 3; ++n)
        {
            UISprite sprEnable = heartNode.Find(string.Format("Enable{0}", n)).GetComponent<UISprite>();
            float value = love - 10f * n;
            if (value > 0.0f)
            {
                sprEnable.gameObject.SetActive(true);
                float fillAmount = value * 0.1f;
                sprEnable.fillAmount = fillAmount;
            }
            else
            {
                sprEnable.gameObject.SetActive(false);
            }
        }
    }
    
	/// <summary>
	/// Opens the affection popup for the shown card.
	/// </summary>
	private void TeamAffectionPopupClick()
	{
		TeamAffectionPopup.gameObject.SetActive (true);
		TeamAffectionPopup.Open (m_Card);
	}

    /// <summary>
    /// Shows the "CharType" or the "Special" page. Alpha is reset and the collider enabled; a
    /// slide-in tween, whose finish handler is attached only once, schedules an auto-close 3
    /// seconds later. Any pending auto-close is cancelled before the replay.
    /// </summary>
    private void OpenSpecialCharInfoPopup( bool isForCharType = false)
    {
        UIUtil.ActivateChildWithName(m_SpecialCharInfoPopupObj.transform.Find("Content"), isForCharType ? "CharType" : "Special");

        m_SpecialCharInfoPopupObj.gameObject.SetActive(true);
        m_SpecialCharInfoPopupObj.collider.enabled = true;
        TweenAlpha ta = m_SpecialCharInfoPopupObj.GetComponent<TweenAlpha>();

        ta.alpha = 1.0f;
        ta.enabled = false;

        TweenPosition tw = m_SpecialCharInfoPopupObj.GetComponent<TweenPosition>();
        if (tw.onFinished == null)
        {
            tw.onFinished = delegate (UITweener tween)
            {
                Invoke("CloseSpecialCharInfoPopup", 3);
            };
        }
        CancelInvoke("CloseSpecialCharInfoPopup");
        tw.Play(true);
        tw.Reset();
        tw.position = tw.from;
    }

    /// <summary>
    /// The disabled collider marks a close already in progress, so repeated calls do nothing. The
    /// fade's finish handler, attached only once, deactivates the popup.
    /// </summary>
    private void CloseSpecialCharInfoPopup()
    {
        CancelInvoke("CloseSpecialCharInfoPopup");

        if (m_SpecialCharInfoPopupObj.activeSelf == false || m_SpecialCharInfoPopupObj.collider.enabled == false)
            return;

        m_SpecialCharInfoPopupObj.collider.enabled = false;
        TweenAlpha ta = m_SpecialCharInfoPopupObj.GetComponent<TweenAlpha>();
        if (ta.onFinished == null)
        {
            ta.onFinished = delegate (UITweener tween)
            {
                tween.gameObject.SetActive(false);
            };
        }
        ta.Play(true);
        ta.Reset();
    }

    private void OnClickSpecialCharBtn()
    {
        OpenSpecialCharInfoPopup();
    }

    private void OnClickCharType()
    {
        OpenSpecialCharInfoPopup(true);
    }

    private void OnClickSpecialCharInfoPopup()
    {
        CloseSpecialCharInfoPopup();
    }

    /// <summary>
    /// Opens the manage view in its sell mode.
    /// </summary>
    void OnClickSellStone()
    {
        if (m_SpiritManageMain != null)
        {
            m_SpiritManageMain.Open(true);
        }
    }

    /// <summary>
    /// Closes this popup before opening the collection screen.
    /// </summary>
    void OnClickCollectionStone()
    {
        Close();
        MenuMain.instance.ShowCollection(false);
    }

    void OnClickCharForumBtn()
    {
        if (MsgBoxManager.Instance != null)
        {
            MsgBoxManager.Instance.CharForumPopup.Open(true, m_Card.CharInfo.Ch_ID);
        }
    }

    /// <summary>
    /// Checks the story tab and also calls its handler explicitly, so the story renders even when
    /// the tab was already checked.
    /// </summary>
    public void SetForceStoryTab()
    {
        m_StoryRadioBtn.isChecked = true;
        OnActivateStory(true);
    }

    /// <summary>
    /// Ignored during tutorials. The skin list is created on first use, and the voice and suit
    /// button colliders are lifted to its depth.
    /// </summary>
    private void OnClickSkinBtn()
    {
        if (TutorialManager.Instance.IsProgressTutorial()) return;

        if (m_MsgBoxSkinList == null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_PerfabMsgBoxSkinList);
            Transform objTrans = obj.transform;
            objTrans.parent = m_MsgBoxSkinListParent;
            objTrans.localScale = Vector3.one;
            objTrans.localPosition = Vector3.zero;
            m_MsgBoxSkinList = obj.GetComponent<MsgBoxSkinList>();
        }

        m_MsgBoxSkinList.Open(CardInfo.CharInfo.Ch_Number, this);

        SetPlayVoiceBtnColliderUp(true);
    }

    /// <summary>
    /// Moves the voice button and club-war suit colliders to the skin list parent's z, or back to
    /// the voice button's original z.
    /// </summary>
    public void SetPlayVoiceBtnColliderUp(bool flag)
    {
        BoxCollider[] boxColliders =
        {
            m_PlayVoiceBtn.collider as BoxCollider,
            m_ClubWarSuitBtnObj.collider as BoxCollider
        };

        foreach (BoxCollider collider in boxColliders)
        {
            Vector3 center = collider.center;
            center.z = flag ? m_MsgBoxSkinListParent.localPosition.z : m_PlayVoiceBtnOriginZ;
            collider.center = center;
        }
    }

    /// <summary>
    /// Closes an open skin list first. No suit opens the suit picker; an equipped suit opens its
    /// use box.
    /// </summary>
    void OnClickClubWarSuitBtn()
    {
        if (m_MsgBoxSkinList != null && m_MsgBoxSkinList.gameObject.activeSelf) m_MsgBoxSkinList.OnClickCloseBtn();
        if (CardInfo.SuitID == 0)
        {
            OpenClubWarItemPopup();
        }
        else
        {
            CreateMsgBoxClubItemUse();
            m_MsgBoxClubItemUse.OpenSuit(DBManager.Instance.GetClubWarSuit(CardInfo.SuitID), CardInfo, false, false);
        }
    }

    /// <summary>
    /// Created once under the shared popup parent at local z -15; later calls return the same
    /// instance.
    /// </summary>
    public MsgBoxClubItemUse CreateMsgBoxClubItemUse()
    {
        if (m_MsgBoxClubItemUse == null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_PrefabMsgBoxClubItemUse);
            Transform objTrans = obj.transform;
            objTrans.parent = m_MsgBoxSkinListParent;
            objTrans.localScale = Vector3.one;
            objTrans.localPosition = new Vector3(0, 0, -15);
            m_MsgBoxClubItemUse = obj.GetComponent<MsgBoxClubItemUse>();
        }   
        
        return m_MsgBoxClubItemUse;
    }

    /// <summary>
    /// Created once under the shared popup parent at local z 0.
    /// </summary>
    void CreateClubWarItemPopup()
    {
        if (m_ClubWarItemPopup == null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_PrefabClubWarItemPopup);
            Transform objTrans = obj.transform;
            objTrans.parent = m_MsgBoxSkinListParent;
            objTrans.localScale = Vector3.one;
            objTrans.localPosition = Vector3.zero;
            m_ClubWarItemPopup = obj.GetComponent<ClubWarItemPopup>();
        }
    }

    /// <summary>
    /// Opens the picker for suits, creating it first if needed.
    /// </summary>
    public void OpenClubWarItemPopup()
    {
        CreateClubWarItemPopup();

        m_ClubWarItemPopup.Open(eClubWarItemCType.SUIT, true, this);
    }

    /// <summary>
    /// Does nothing if the picker was never created.
    /// </summary>
    public void CloseClubWarItemPopup()
    {
        if (m_ClubWarItemPopup != null)
        {
            m_ClubWarItemPopup.OnClickClose();
        }
    }
}
