/*
 * Runs the card enchant tab: the player picks one base card from a card list, then fills material
 * slots. Running totals for gold, experience, limit breaks, clovers and plus-bonus rate sit behind
 * property setters, and each setter repaints its part of the base card preview. SetStep moves
 * through the eEnchantStep values and decides which panels show, whether the enchant button is
 * active and which click handler the list uses. Pressing enchant shows any warnings, then sends a
 * CS_Enchant request. OnRecvEnchant handles the reply, and for an ordinary result plays material
 * and base effects that end in a coroutine animating the experience bar one level at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Other code can reach the active tab through the static Instance, which Start sets and OnDestroy
/// clears, so it is null before the first Start.
/// </summary>
public class EnchantTap : MonoBehaviour
{
    public CardManagePopupUI m_CardManagePopupUI;
    public CardDisassemblePopupBehaviour m_CardDisassemblePopup;
	public CardListUI m_CardListUI;

    public UILabel m_ExpectedGoldLabel;
    public UILabel m_ExpectedExpLabel;

    /// <summary>
    /// Preview of the chosen base card; a null CardInfo means no base is selected, and most preview
    /// methods return early in that case.
    /// </summary>
    public CardListUIContentCopy m_BaseContent;
    public TweenAlpha m_BaseLimitBreakTween;
    public TweenAlpha m_BaseLimitBreakTween2;
    /// <summary>
    /// Material slots fill in order from index 0, and RemoveMat shifts later cards down so the
    /// filled slots always form an unbroken run at the front.
    /// </summary>
    public List<CardListUIContentCopy> m_MatContentList;

    public GameObject m_BaseNoticeBarObj;
    public CardStatCtrls m_BaseStatCtrls;
    public GameObject m_MatNoticeBarObj;
    public GameObject m_MatActiveCtrlsObj;

    public UIButton m_EnchantBtn;

    public EnchantBasePerfomBehaviour m_BaseEnchantEffects;
    public CardLvUpEffect m_CardLvUpEffect;
    public UILabel m_PAGrowthLabel;
    public UILabel m_TTGrowthLabel;
    public TweenAlpha m_TwBaseClover;
    public UILabel m_BaseCloverLabel;

    public TweenAlphaGroup m_ExpectedPlusBonusEffTw;
    public PlusBonusResultEffectBehaviour m_PlusBonusResultEffect;

    public UIButtonMessage m_ScreenCoverBtnMsg;

    public UILabel m_BaseNoticeLabel;
    public UILabel m_MatNoticeLabel;
    public UILabel m_EnchantBtnLabel;

    public ShowEffect m_ShowEffect;

    /// <summary>
    /// Number of filled material slots, and so also the index of the next free slot; PutInMat does
    /// nothing once this reaches m_MatContentList.Count.
    /// </summary>
    private int m_CurIdx;

    /// <summary>
    /// Starts at NOT_SELECT, the enum's zero value, so OnEnable has to force its first SetStep with
    /// isInit.
    /// </summary>
    private eEnchantStep m_CurStep;
    private int m_ExpectedGold;
    private int m_ExpectedExp;
    private int m_ExpectedLimitBreakCnt;
    private int m_ExpectedCloverCnt;
    private int m_ExpectedPlusBonusRate;
    private int m_DisassembleMediumCnt;
    private InvenCard m_RecallRewardCard;
    private PlusBonusResultInfo m_PlusBonusResultInfo = new PlusBonusResultInfo();
    // 하나의 카드만 다루기위한 데이터
    private InvenCard m_PerformCard;

    /// <summary>
    /// Color channels are divided by 255 into the 0..1 range Unity's Color uses; the first color
    /// marks affordable gold and the second a shortage.
    /// </summary>
    static Color m_EnoughGoldFontColor = new Color(254.0f / 255.0f, 198.0f / 255.0f, 71.0f / 255.0f);
    static Color m_ShortageGoldFontColor = new Color(254.0f / 255.0f, 90.0f / 255.0f, 0.0f / 255.0f);
    /// <summary>
    /// The label color and the button text are worked out only when this setter runs, so they
    /// reflect the player's gold at that moment.
    /// </summary>
    public int ExpectedGold
    {
        get { return m_ExpectedGold; }
        private set
        {
            m_ExpectedGold = value;
            m_ExpectedGoldLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_upg_gold"), UIUtil.ConvertToNumStrWithComma(value));
            bool bShortageGold = PlayerAssetManager.Instance.Gold < m_ExpectedGold;
            
            m_ExpectedGoldLabel.color = bShortageGold ? m_ShortageGoldFontColor : m_EnoughGoldFontColor;

            RefreshEnchantBtnLabel();
        }
	}
    /// <summary>
    /// Setting this recomputes the level and stat preview of the base card.
    /// </summary>
    public int ExpectedExp
    {
        get { return m_ExpectedExp; }
        private set
        {
            m_ExpectedExp = value;
            m_ExpectedExpLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_upg_exp"), UIUtil.ConvertToNumStrWithComma(value));
            PrintBaseExpectedExpInfo();
        }
    }
    /// <summary>
    /// As with the other totals, assigning a value always repaints, even if the value is unchanged,
    /// and Clear depends on that to reset the preview.
    /// </summary>
    public int ExpectedLimitBreakCnt
    {
        get { return m_ExpectedLimitBreakCnt; }
        private set { m_ExpectedLimitBreakCnt = value; PrintBaseExpectedLimitBreakInfo(); }
    }
    public int ExpectedCloverCnt
    {
        get { return m_ExpectedCloverCnt; }
        private set { m_ExpectedCloverCnt = value; PrintBaseClover(); }
    }
    public int ExpectedPlusBonusRate
    {
        get { return m_ExpectedPlusBonusRate; }
        private set { m_ExpectedPlusBonusRate = value; PrintBaseExpectedPlusBonusRateInfo(); }
    }
    /// <summary>
    /// Also switches the disassemble indicator on the base preview, but only while a base card is
    /// present.
    /// </summary>
    public int DisassembleMediumCnt
    {
        get { return m_DisassembleMediumCnt; }
        private set { m_DisassembleMediumCnt = value; if (m_BaseContent.CardInfo != null) { m_BaseContent.IsDisassembleOn = value > 0; } }
    }
    /// <summary>
    /// The evolution step is cached before PrintBaseAffectedRecallReward runs, because that method
    /// reads RecallRewardCardEvolStep through GetBaseCardAffectedRecallReward; null stores step 0.
    /// </summary>
    public InvenCard RecallRewardCard
    {
        get { return m_RecallRewardCard; }
        private set { m_RecallRewardCard = value; RecallRewardCardEvolStep = value != null ? value.CharInfo.GetCurEvolStep() : 0; PrintBaseAffectedRecallReward(); }
    }
    public int RecallRewardCardEvolStep { get; private set; }

    public static EnchantTap Instance { get; private set; }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// CheckSameElementBonus prints differently under the CLOVER sort, so every filled material
    /// slot is repainted whenever the list is re-sorted.
    /// </summary>
    private void OnListUISorted(CardListUI.eSortCategory category)
    {
        for (int i = 0; i < m_CurIdx; i++)
        {
            CheckSameElementBonus(m_MatContentList[i], true);
        }
    }
    /// <summary>
    /// isInit forces a full reset even though m_CurStep may already be NOT_SELECT.
    /// </summary>
    private void OnEnable()
    {
        m_ShowEffect.transform.parent.gameObject.SetActive(true);
        SetStep(eEnchantStep.NOT_SELECT, true);
        m_CardListUI.CheckUsingAtFormation(false);
        // This sort callback is removed again in OnDisable.
        m_CardListUI.OnSortFunc = OnListUISorted;
        m_CardListUI.InitFilter(true);
    }
    void Start()
    {
        Instance = this;
        m_BaseNoticeLabel.text = DBManager.Instance.GetText("ui_guide_upg_1");
        m_MatNoticeLabel.text = DBManager.Instance.GetText("ui_guide_upg_2");
        m_EnchantBtnLabel.text = DBManager.Instance.GetText("ui_ch_upg_run");
        m_CardLvUpEffect.Init();
        // When the base card's enchant effect finishes, the result animation coroutine starts.
        m_BaseEnchantEffects.OnFinished = () => StartCoroutine(EnchantResultRoutine());
    }
    /// <summary>
    /// Effects and coroutines are stopped before the reset to NOT_SELECT, so a half-played result
    /// animation cannot keep writing to the preview; the base labels hidden during the result are
    /// shown again.
    /// </summary>
    private void OnDisable()
    {
        m_ShowEffect.ResetAni();
        m_ShowEffect.transform.parent.gameObject.SetActive(true);
        m_BaseEnchantEffects.Stop();
        foreach (var mat in m_MatContentList)
        {
            mat.GetComponent<EnchantMatPerfomBehaviour>().Stop();
        }
        ScreenCoverOff();
        StopAllCoroutines();
        SetStep(eEnchantStep.NOT_SELECT, true);
        m_CardListUI.OnSortFunc = null;
        m_CardListUI.UncheckAll();
        m_BaseContent.m_PlusCntLabel.gameObject.SetActive(true);
        m_BaseContent.m_TextLabel.gameObject.SetActive(true);
        m_CardLvUpEffect.Reset();
        m_CardLvUpEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// Picks the failure or run text by comparing the player's gold with the expected cost.
    /// </summary>
    void RefreshEnchantBtnLabel()
    {
        string textKey = null;
        if (PlayerAssetManager.Instance.Gold < ExpectedGold)
        {
            textKey = "ui_ch_upg_run_fail";
        }
        else
        {
            textKey = "ui_ch_upg_run";
        }

        m_EnchantBtnLabel.text = DBManager.Instance.GetText(textKey);
    }

    /// <summary>
    /// Only material-picking steps react. The scan stops at the first empty slot, because slots are
    /// contiguous, and it removes at most one favorite card per call before the list is re-marked.
    /// </summary>
    public void OnRefreshFavorite()
    {
        if (m_CurStep == eEnchantStep.BASE_SELECT || m_CurStep == eEnchantStep.MAT_SELECT)
        {
            for (int i = 0; i < m_MatContentList.Count; i++)
            {
                InvenCard cardInfo = m_MatContentList[i].CardInfo;
                if (cardInfo == null)
                {
                    break;
                }
                if (cardInfo.Favorite == 1)
                {
                    RemoveMat(i);
                    break;
                }
            }

            m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
        }
    }
    /// <summary>
    /// Without isInit, a request for the current step is ignored.
    /// </summary>
    void SetStep(eEnchantStep step, bool isInit = false)
    {
        if (step == m_CurStep && false == isInit)
        {
            return;
        }

        bool bMatchEnchantCondition = false;
        System.Action<CardListUIContent> onClickListContent = null;
        switch (step)
        {
            case eEnchantStep.NOT_SELECT:
                m_BaseNoticeBarObj.SetActive(true);
                m_BaseStatCtrls.gameObject.SetActive(false);
                m_MatNoticeBarObj.SetActive(false);
                m_MatActiveCtrlsObj.SetActive(false);
                Clear();
                onClickListContent = OnClickListContentForSelectBase;
                m_CardListUI.CheckEnchantable(true);
                break;

            case eEnchantStep.BASE_SELECT:
                m_BaseNoticeBarObj.SetActive(false);
                m_BaseStatCtrls.gameObject.SetActive(true);
                m_MatNoticeBarObj.SetActive(true);
                m_MatActiveCtrlsObj.SetActive(false);
                // The material handler and the list marking are installed only when arriving from
                // NOT_SELECT or SELECT_COMPLETE; coming back from MAT_SELECT keeps the handler
                // already set.
                if (m_CurStep == eEnchantStep.NOT_SELECT || m_CurStep == eEnchantStep.SELECT_COMPLETE)
                {
                    onClickListContent = OnClickListContentForSelectMat;
                    m_CardListUI.CheckUsingAtFormationAndFavorite(true, CheckFuncOnBaseSelect);
                }

                if(m_CurStep == eEnchantStep.SELECT_COMPLETE){
                    
                    Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
                }
                break;

            case eEnchantStep.MAT_SELECT:
                m_BaseNoticeBarObj.SetActive(false);
                m_BaseStatCtrls.gameObject.SetActive(true);
                m_MatNoticeBarObj.SetActive(false);
                m_MatActiveCtrlsObj.SetActive(true);
                // MAT_SELECT is the only step that enables the enchant button.
                bMatchEnchantCondition = true;
                break;

            case eEnchantStep.SELECT_COMPLETE:
                m_ScreenCoverBtnMsg.gameObject.SetActive(true);
                m_BaseNoticeBarObj.SetActive(false);
                m_BaseStatCtrls.gameObject.SetActive(true);
                m_MatNoticeBarObj.SetActive(false);
                m_MatActiveCtrlsObj.SetActive(false);
                // During the result the list gets a handler that does nothing, and every entry is
                // flagged used, so the list cannot be changed.
                onClickListContent = (content) =>
                {
                };
                m_CardListUI.ForEach((d) => { d.IsUsed = true; });
                break;
        }

        m_EnchantBtn.SetEnableWithLabel(bMatchEnchantCondition, isInit);
        // A null handler leaves the previous one in place.
        if (onClickListContent != null)
        {
            m_CardListUI.OnClickContentFunc = onClickListContent;
        }

        // m_CurStep is updated only at the end, so the BASE_SELECT branch above still sees the
        // step being left.
        m_CurStep = step;
    }

    /// <summary>
    /// Predicate handed to the card list while a base is chosen. The rules are checked in order and
    /// the first match returns true: the base itself, every card once a disassemble or recall card
    /// is in, special media, and media whose effect could no longer apply to this base.
    /// </summary>
    bool CheckFuncOnBaseSelect(InvenCard contentCard)
    {
        if (m_BaseContent.CardInfo == null)
        {
            return true;
        }

        if (m_BaseContent.CardInfo == contentCard)
        {
            return true;
        }

        // A disassemble or recall material has to be the only material, so after one is placed
        // every other card matches.
        if (DisassembleMediumCnt > 0 || RecallRewardCard != null)
        {
            return true;
        }

        if (contentCard.CharInfo.IsTradeMedium || contentCard.CharInfo.IsUpgradeMedium || contentCard.CharInfo.IsHighPriced)
        {
            return true;
        }

        // Bonus media match once the base is fully plused or the expected rate has reached 100.
        if ((m_BaseContent.CardInfo.IsFullPlused || ExpectedPlusBonusRate >= 100) && contentCard.CharInfo.IsBonusMedium)
        {
            return true;
        }

        if (m_BaseContent.CardInfo.CharInfo.Ch_Position.IsManager() && contentCard.CharInfo.IsBonusMedium)
        {
            return true;
        }

        // These two ID checks mirror the cases where GetExpectedLimitBreakCnt returns 0 for the
        // same card IDs.
        if (contentCard.ID == 20901 && m_BaseContent.CardInfo.CharInfo.IsLegend)
        {
            return true;
        }

        if (contentCard.ID == 10901)
        {
            Character baseCharInfo = DBManager.Instance.GetCharacter(m_BaseContent.CardInfo.CharInfo.Ch_Number);
            if (baseCharInfo.Ch_Value >= 5)
            {
                return true;
            }
        }

        // Example: max 5, current 3, expected 2 gives 5 <= 5, so further limit-break media match.
        if (contentCard.CharInfo.IsLimitBreakMedium && m_BaseContent.CardInfo.MaxLimitBreakCnt <= m_BaseContent.CardInfo.LimitBreakCnt + ExpectedLimitBreakCnt)
        {
            return true;
        }

        if (contentCard.CharInfo.IsDisassembleMedium && !IsDisassemblableCondition(m_BaseContent.CardInfo, contentCard))
        {
            return true;
        }

        if (contentCard.CharInfo.IsRecallReward && !IsRecallRewardableCondition(m_BaseContent.CardInfo, contentCard))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A main-character base never qualifies; otherwise a disassemble medium needs a base with at
    /// least one limit break.
    /// </summary>
    bool IsDisassemblableCondition(InvenCard baseCard, InvenCard matCard)
    {
        if (baseCard == null || matCard == null)
        {
            return false;
        }

        if (baseCard.CharInfo.IsMainCharacter)
        {
            return false;
        }

        if (matCard.CharInfo.IsDisassembleMedium)
        {
            return baseCard.LimitBreakCnt > 0;
        }

        return false;
    }
    /// <summary>
    /// A manager base never qualifies; otherwise a recall reward card needs the same Ch_Value as
    /// the base.
    /// </summary>
    bool IsRecallRewardableCondition(InvenCard baseCard, InvenCard matCard)
    {
        if (baseCard == null || matCard == null)
        {
            return false;
        }

        if (baseCard.CharInfo.Ch_Position.IsManager())
        {
            return false;
        }

        else if (matCard.CharInfo.IsRecallReward)
        {
            return baseCard.CharInfo.Ch_Value == matCard.CharInfo.Ch_Value;
        }
        return false;
    }

    /// <summary>
    /// With isIncludeBase false, the base stays while all material slots empty and every total goes
    /// back to zero, and each setter repaints the preview as it does so.
    /// </summary>
    void Clear(bool isInit = false, bool isIncludeBase = true)
    {
        if (isIncludeBase)
        {
            m_BaseContent.Clear(true);
    		m_TwBaseClover.alpha = 1.0f;
            m_TwBaseClover.enabled = false;
            m_TwBaseClover.gameObject.SetActive(false);
        }
        foreach (var mat in m_MatContentList)
        {
            mat.Clear(true);
        }
        m_CurIdx = 0;

        ExpectedGold = 0;
        ExpectedExp = 0;
        ExpectedLimitBreakCnt = 0;
        ExpectedCloverCnt = 0;
        ExpectedPlusBonusRate = 0;
        DisassembleMediumCnt = 0;

        // Set last, so the base is repainted without any recall effect.
        RecallRewardCard = null;
    }

    void OnSelectListContentAsBase(CardListUIContent listContent)
    {
        // Guards against the confirm popup firing after the step has already changed.
        if (m_CurStep != eEnchantStep.NOT_SELECT)
        {
            return;
        }
        m_BaseContent.Copy(listContent.CardInfo, false);
        // Flags the list entry so the same card cannot also be placed as a material.
        listContent.CardInfo.CardListRenderData.IsUsed = true;
        PrintBase(listContent.CardInfo);
        SetStep(eEnchantStep.BASE_SELECT);
        if(TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT8)){
            TutorialManager.Instance.SetNextStep();
        }

    }

    void PrintBase(InvenCard cardInfo, bool isIncludeClover = true)
    {
        m_BaseStatCtrls.Print(cardInfo);
        m_BaseContent.PrintText(string.Format(DBManager.Instance.GetText("ui_ch_level"), cardInfo.Lv));
        if (isIncludeClover)
        {
            PrintBaseClover(cardInfo);
        }
    }

    /// <summary>
    /// Returns a new InvenCard built from the base, with any recall card's effects applied. The
    /// evolution step is raised toward the recall card's step but capped at the base's highest
    /// step. Example: low 1, high 3, recall step 5 gives 3, and the ID becomes the step-3
    /// character. Plus counts are added, and the larger upgraded-value count is kept.
    /// </summary>
    InvenCard GetBaseCardAffectedRecallReward()
    {
        if (m_BaseContent.CardInfo == null)
        {
            return null;
        }

        InvenCard result = new InvenCard(m_BaseContent.CardInfo);
        if (RecallRewardCard == null)
        {
            return result;
        }

        int lowEvolStep = 0, highEvolStep = 0;
        int targetEvolStep = RecallRewardCardEvolStep;
        result.CharInfo.GetEvolStep(out lowEvolStep, out highEvolStep);
        if (lowEvolStep < targetEvolStep)
        {
            // Steps targetEvolStep down until it is no higher than highEvolStep.
            for (; highEvolStep < targetEvolStep; targetEvolStep--) ;

            if (lowEvolStep < targetEvolStep)
            {
                Character targetCharInfo = result.CharInfo.GetEvolChar(targetEvolStep);
                if (targetCharInfo != null)
                {
                    result.ID = targetCharInfo.Key;
                }
            }
        }

        if (RecallRewardCard.TotalPlusCnt > 0)
        {
            result.POWPlusCnt += RecallRewardCard.POWPlusCnt;
            result.TECPlusCnt += RecallRewardCard.TECPlusCnt;
            result.PHYPlusCnt += RecallRewardCard.PHYPlusCnt;
            result.SPDPlusCnt += RecallRewardCard.SPDPlusCnt;
        }

        result.UpgradedValueCnt = RecallRewardCard.UpgradedValueCnt > result.UpgradedValueCnt ? RecallRewardCard.UpgradedValueCnt : result.UpgradedValueCnt;

        return result;
    }

    /// <summary>
    /// With a recall card, the preview shows a dummy card built by GetBaseCardAffectedRecallReward
    /// instead of the stored base.
    /// </summary>
    void PrintBaseAffectedRecallReward()
    {
        if (m_BaseContent.CardInfo == null)
        {
            return;
        }

        if (RecallRewardCard == null)
        {
            m_BaseContent.CardInfo = m_BaseContent.CardInfo;
            PrintBase(m_BaseContent.CardInfo, false);
        }
        else
        {
            InvenCard calcTargetCard = GetBaseCardAffectedRecallReward();
            m_BaseContent.RenderDummyCard(calcTargetCard);
            PrintBase(calcTargetCard, false);
        }
    }

    /// <summary>
    /// A null argument falls back to the base card, and with no base at all the clover badge is
    /// hidden. The badge shows while the card or the expected total has clovers, pulses only while
    /// expected clovers are positive, and its count is capped at 99; for example 97 + 5 shows #99.
    /// </summary>
    void PrintBaseClover(InvenCard cardInfo = null)
    {
        if (cardInfo == null)
        {
            cardInfo = m_BaseContent.CardInfo;
            if (cardInfo == null)
            {
                m_TwBaseClover.alpha = 1.0f;
                m_TwBaseClover.enabled = false;
                m_TwBaseClover.gameObject.SetActive(false);
                return;
            }
        }

        bool bIsExpectedEff = (ExpectedCloverCnt > 0);
        m_TwBaseClover.gameObject.SetActive(bIsExpectedEff || (cardInfo.CloverCnt > 0));
        // The tween is only touched when its on/off state changes, so repeated calls do not
        // restart the pulse.
        if (m_TwBaseClover.enabled != bIsExpectedEff)
        {
            if (bIsExpectedEff)
            {
                m_TwBaseClover.Play(true);
                m_TwBaseClover.Reset();
            }
            else
            {
                m_TwBaseClover.alpha = 1.0f;
                m_TwBaseClover.enabled = false;
            }
        }

        m_BaseCloverLabel.text = string.Format("#{0}", System.Math.Min(cardInfo.CloverCntWithSkinInc + ExpectedCloverCnt, 99));
    }

    void PrintBaseExpectedExpInfo()
    {
        InvenCard curBaseCardInfo = m_BaseContent.CardInfo;
        if (curBaseCardInfo == null)
        {
            return;
        }

        InvenCard calcTargetCard = GetBaseCardAffectedRecallReward();
        PrintBaseLvAfterEnchantLabel(calcTargetCard);
        // Progress within the current level, clamped to 0..1. Example: PrevReqExp 100, ReqExp 200,
        // Exp 120, expected 50 gives (170-100)/100 = 0.7. A card at max level shows 0.
        m_BaseStatCtrls.m_ExpectedExpProgressBar.sliderValue = calcTargetCard.IsMaxLv ? 0.0f : Mathf.Clamp01((float)(calcTargetCard.Exp + ExpectedExp - calcTargetCard.PrevReqExp) / (calcTargetCard.ReqExp - calcTargetCard.PrevReqExp));
        // The level gain is read from the copy's Lv after the expected exp is added, compared with
        // the stored base's Lv.
        calcTargetCard.Exp += ExpectedExp;
        int diffLv = calcTargetCard.Lv - curBaseCardInfo.Lv;
        m_BaseStatCtrls.m_ExpectedLvUpLabel.text = diffLv > 0 ? string.Format(DBManager.Instance.GetText("ui_ch_upg_expect"), diffLv) : string.Empty;
    }

    /// <summary>
    /// Turns on the limit-break glow when the capped gain is positive and passes the slot indices
    /// to flicker. Example: base LimitBreakCnt 2 with a gain of 2 flickers indices 2 and 3. With no
    /// gain a null list is passed.
    /// </summary>
    void PrintBaseExpectedLimitBreakInfo()
    {
        InvenCard temp = GetBaseCardAffectedRecallReward();
        int diffLimitBreakCntForEffect = PrintBaseLvAfterEnchantLabel(temp);

        bool bIsEffectOn = (diffLimitBreakCntForEffect > 0);
        m_BaseContent.IsLimitBreakOn = bIsEffectOn;
        m_BaseLimitBreakTween.enabled = bIsEffectOn;
        m_BaseLimitBreakTween2.enabled = bIsEffectOn;
        List<int> limitBreakEffIdxs = null;
        if (bIsEffectOn)
        {
            m_BaseLimitBreakTween.Play(true);
            m_BaseLimitBreakTween.Reset();
            m_BaseLimitBreakTween2.Play(true);
            m_BaseLimitBreakTween2.Reset();

            if (m_BaseContent.CardInfo != null)
            {
                limitBreakEffIdxs = new List<int>();
                for (int i = 0; i < diffLimitBreakCntForEffect; i++)
                {
                    limitBreakEffIdxs.Add(m_BaseContent.CardInfo.LimitBreakCnt + i);
                }
            }
        }
        m_BaseEnchantEffects.PlayLimitBreakFlickerEffect(limitBreakEffIdxs);
    }

    /// <summary>
    /// Fills the four stat increase labels and returns the limit-break gain, capped at what the
    /// card has left. Example: max 5, current 4, expected 3 gives 1.
    /// </summary>
    int PrintBaseLvAfterEnchantLabel(InvenCard baseCardForCalc = null)
    {
        if (m_BaseContent.CardInfo == null)
        {
            return 0;
        }

        InvenCard calcTargetCard = baseCardForCalc == null ? m_BaseContent.CardInfo : baseCardForCalc;
        #region Calc
        int remainLimitBreakCnt = calcTargetCard.MaxLimitBreakCnt - calcTargetCard.LimitBreakCnt;
        int diffLimitBreakCnt = Mathf.Min(ExpectedLimitBreakCnt, remainLimitBreakCnt);
        int lvAfterEnchant = NumValCalculator.CalcLv(calcTargetCard.Exp + ExpectedExp, calcTargetCard.CharInfo, calcTargetCard.UpgradedValueCnt, calcTargetCard.CurMaxLv, calcTargetCard.Lv);
        int diffLv = lvAfterEnchant - (int)calcTargetCard.Lv;
        #endregion

        if (diffLv > 0 || diffLimitBreakCnt > 0)
        {
            // The increases come from a copy with the level and limit-break gain applied, minus
            // the current stats; the labels are blank when nothing would change.
            InvenCard tempInvenCard = new InvenCard(calcTargetCard);
            tempInvenCard.LimitBreakCnt += (ushort)diffLimitBreakCnt;
            tempInvenCard.Lv += (ushort)diffLv;
            m_BaseStatCtrls.m_POWIncLabel.text = string.Format("+{0}", tempInvenCard.POW - calcTargetCard.POW);
            m_BaseStatCtrls.m_TECIncLabel.text = string.Format("+{0}", tempInvenCard.TEC - calcTargetCard.TEC);
            m_BaseStatCtrls.m_PHYIncLabel.text = string.Format("+{0}", tempInvenCard.PHY - calcTargetCard.PHY);
            m_BaseStatCtrls.m_SPDIncLabel.text = string.Format("+{0}", tempInvenCard.SPD - calcTargetCard.SPD);
        }
        else
        {
            m_BaseStatCtrls.m_POWIncLabel.text = string.Empty;
            m_BaseStatCtrls.m_TECIncLabel.text = string.Empty;
            m_BaseStatCtrls.m_PHYIncLabel.text = string.Empty;
            m_BaseStatCtrls.m_SPDIncLabel.text = string.Empty;
        }

        return diffLimitBreakCnt;
    }

    /// <summary>
    /// Shows the plus-bonus chance capped at 100%, through the child label found at the path
    /// Labels/ValueLabel.
    /// </summary>
    void PrintBaseExpectedPlusBonusRateInfo()
    {
        if (ExpectedPlusBonusRate > 0)
        {
            m_ExpectedPlusBonusEffTw.gameObject.SetActive(true);
            m_ExpectedPlusBonusEffTw.transform.Find("Labels").Find("ValueLabel").GetComponent<UILabel>().text = string.Format("{0}%", Mathf.Min(ExpectedPlusBonusRate, 100));
            m_ExpectedPlusBonusEffTw.Play(true);
            m_ExpectedPlusBonusEffTw.Reset();
        }
        else
        {
            m_ExpectedPlusBonusEffTw.enabled = false;
            m_ExpectedPlusBonusEffTw.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Used entries are ignored; otherwise the base is chosen only if the player confirms in the
    /// card popup.
    /// </summary>
    void OnClickListContentForSelectBase(CardListUIContent listContent)
    {
        if (listContent.IsUsed)
        {
            return;
        }

        m_CardManagePopupUI.Open
        (
            listContent.CardInfo, 
            DBManager.Instance.GetText("ui_ch_button_select"), () => OnSelectListContentAsBase(listContent), true, null
        );

        if (TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT6))
        {
            TutorialManager.Instance.SetNextStep();
        }
    }

    void OnClickListContentForSelectMat(CardListUIContent listContent)
    {
        if (m_CurStep == eEnchantStep.NOT_SELECT)
        {
            return;
        }

        // SelectNum is the 1-based slot a card occupies, with 0 for not placed. A card that is
        // used but not placed, such as the base, is ignored, and clicking a placed card removes
        // it.
        if (listContent.IsUsed && listContent.SelectNum == 0)
        {
            return;
        }

        if (listContent.SelectNum != 0)
        {
            RemoveMat(listContent.SelectNum - 1);
        }
        else
        {
            PutInMat(listContent);
            if(TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT10)){
                TutorialManager.Instance.SetNextStep();   
            }
        }
    }

    /// <summary>
    /// Confirming unselect goes back to NOT_SELECT, which clears the base and all materials.
    /// </summary>
    void OnClickBaseContent(GameObject baseContentObj)
    {
        CardListUIContentCopy content = baseContentObj.GetComponent<CardListUIContentCopy>();

        m_CardManagePopupUI.Open
        (
            content.CardInfo,
            DBManager.Instance.GetText("ui_ch_button_unselect"), () => SetStep(eEnchantStep.NOT_SELECT), true, null
        );
    }

    void OnClickMatContent(GameObject matContentObj)
    {
        CardListUIContentCopy content = matContentObj.GetComponent<CardListUIContentCopy>();
        // RemoveMat returns early for a negative index.
        RemoveMat(content.SelectNum - 1);
    }

    /// <summary>
    /// Limit breaks a material adds to the base. A card of the same character adds its own count
    /// plus one; for example, a material with 2 gives 3. A few card IDs add 1 or 0 depending on the
    /// base, and a qualifying recall card adds its own limit-break count.
    /// </summary>
    int GetExpectedLimitBreakCnt(InvenCard baseCard, InvenCard matCard)
    {
        if (baseCard.CharInfo.Ch_Number == matCard.CharInfo.Ch_Number)
        {
            return matCard.LimitBreakCnt + 1;
        }
        if (matCard.ID == 30901)
        {
            return 1;
        }
        if (matCard.ID == 20901)
        {
            return baseCard.CharInfo.IsLegend ? 0 : 1;
        }
        if (matCard.ID == 10901)
        {
            Character baseCharInfo = DBManager.Instance.GetCharacter(baseCard.CharInfo.Ch_Number);
            return baseCharInfo.Ch_Value < 5 ? 1 : 0;
        }
        if (matCard.CharInfo.IsRecallReward)
        {
            return IsRecallRewardableCondition(baseCard, matCard) ? matCard.LimitBreakCnt: 0;
        }

        return 0;
    }

    /// <summary>
    /// Main-character cards are refused, as is any card holding the spirit stone currently open for
    /// option refresh. When every slot is full the click does nothing.
    /// </summary>
    void PutInMat(CardListUIContent listContent)
    {
        if (listContent.CardInfo.CharInfo.IsMainCharacter)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell_hero_title", "ui_ch_menu_sell_hero");
            return;
        }

        if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null)
        {
            if (listContent.CardInfo.HasSpiritStone)
            {
                foreach (long spiritStoneHandle in listContent.CardInfo.SpiritStoneHandles)
                {
                    if (spiritStoneHandle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_enchant", "ui_item_enchant_option_refresh_exception4");
                        return;
                    }
                }
            }
        }
        
        if (m_CurIdx < m_MatContentList.Count)
        {
            bool isDisassembleMatch = false;
            bool isRecallRewardAble = false;

            // A disassemble or recall material first clears the other materials but keeps the
            // base, so it ends up alone in slot 0; the counter is raised after Clear has reset it
            // to 0.
            isDisassembleMatch = IsDisassemblableCondition(m_BaseContent.CardInfo, listContent.CardInfo);
            if (isDisassembleMatch)
            {
                Clear(false, false);
                DisassembleMediumCnt++;
            }
            else
            {
                isRecallRewardAble = IsRecallRewardableCondition(m_BaseContent.CardInfo, listContent.CardInfo);
                if (isRecallRewardAble)
                {
                    Clear(false, false);
                    RecallRewardCard = listContent.CardInfo;
                }
            }
            
            // The post-increment fills the old free slot, and SelectNum then gets the new count,
            // which is that slot's 1-based number.
            CardListUIContentCopy matContent = m_MatContentList[m_CurIdx++];
            matContent.gameObject.SetActive(true);
            matContent.Copy(listContent.CardInfo, false);
            matContent.SelectNum = m_CurIdx;
            ExpectedGold += NumValCalculator.CalcEnchantPrice(m_BaseContent.CardInfo.Lv, matContent.CardInfo.CharInfo, true);
            // The same-element result both feeds the exp calculation and prints the slot's marker.
            ExpectedExp += NumValCalculator.CalcEnchantExp(matContent.CardInfo, CheckSameElementBonus(matContent, true), true);
            int expectedLimitBreakCnt = GetExpectedLimitBreakCnt(m_BaseContent.CardInfo, matContent.CardInfo);
            if (expectedLimitBreakCnt > 0)
            {
                ExpectedLimitBreakCnt += expectedLimitBreakCnt;
                // Once the base would reach its limit-break cap the list is re-marked, so further
                // limit-break media are blocked; recall cards are re-marked further below.
                if (ExpectedLimitBreakCnt + m_BaseContent.CardInfo.LimitBreakCnt >= m_BaseContent.CardInfo.MaxLimitBreakCnt)
                {
                    if (isRecallRewardAble == false)
                    {
                        m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
                    }
                }
            }
            // Clovers count only for materials that add limit breaks or are recall rewards, and
            // never for a manager base.
            if (expectedLimitBreakCnt > 0 || isRecallRewardAble)
            {
                if (!m_BaseContent.CardInfo.CharInfo.Ch_Position.IsManager())
                {
                    ExpectedCloverCnt += matContent.CardInfo.CloverCnt;
                }
            }
            int plusBonusRate = CalcPlusBonusRate(matContent, true);
            if (plusBonusRate >= 0)
            {
                ExpectedPlusBonusRate += CalcPlusBonusRate(matContent, true);
                // Reaching 100% re-marks the list, so bonus media are blocked.
                if (ExpectedPlusBonusRate >= 100)
                {
                    m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
                }
            }

            if (isDisassembleMatch || isRecallRewardAble)
            {
                m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
            }
            SetStep(eEnchantStep.MAT_SELECT);
        }
    }

    /// <summary>
    /// Undoes PutInMat's totals using the same calculations, so the base must still be set, then
    /// closes the gap by shifting later slots down.
    /// </summary>
    void RemoveMat(int idx)
    {
        if (idx < 0)
        {
            return;
        }

        CardListUIContentCopy matContent = m_MatContentList[idx];
        if (matContent.CardInfo != null)
        {
            ExpectedGold -= NumValCalculator.CalcEnchantPrice(m_BaseContent.CardInfo.Lv, matContent.CardInfo.CharInfo, true);
            // bPrint false avoids repainting a slot that is about to be cleared.
            ExpectedExp -= NumValCalculator.CalcEnchantExp(matContent.CardInfo, CheckSameElementBonus(matContent, false), true);
            bool isRecallRewardAble = IsRecallRewardableCondition(m_BaseContent.CardInfo, matContent.CardInfo);
            int expectedLimitBreakCnt = GetExpectedLimitBreakCnt(m_BaseContent.CardInfo, matContent.CardInfo);
            if (expectedLimitBreakCnt > 0)
            {
                ExpectedLimitBreakCnt -= expectedLimitBreakCnt;
                if (isRecallRewardAble == false)
                {
                    m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
                }
            }
            if (expectedLimitBreakCnt > 0 || isRecallRewardAble)
            {
                if (!m_BaseContent.CardInfo.CharInfo.Ch_Position.IsManager())
                {
                    ExpectedCloverCnt -= matContent.CardInfo.CloverCnt;
                }
            }
            int plusBonusRate = CalcPlusBonusRate(matContent, false);
            ExpectedPlusBonusRate -= plusBonusRate;
            // Only one branch of this chain runs, checked in this order.
            if (plusBonusRate > 0)
            {
                m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
            }
            else if (IsDisassemblableCondition(m_BaseContent.CardInfo, matContent.CardInfo))
            {
                DisassembleMediumCnt--;
                m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
            }
            else if (isRecallRewardAble)
            {
                RecallRewardCard = null;
                m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
            }
        }
        matContent.Clear(true);

        // Example: slots A, B, C filled and index 0 removed: B moves to 0 and C to 1, each
        // renumbered, and the loop stops at the empty slot after them with m_CurIdx 2. If no
        // materials remain, the step returns to BASE_SELECT.
        for (int i = idx; i < m_MatContentList.Count; i++)
        {
            if (i + 1 >= m_MatContentList.Count)
            {
                m_CurIdx = i;
                if (i == 0)
                {
                    SetStep(eEnchantStep.BASE_SELECT);
                }
                break;
            }
            else if (m_MatContentList[i + 1].CardInfo == null)
            {
                m_CurIdx = i;
                if (i == 0)
                {
                    SetStep(eEnchantStep.BASE_SELECT);
                }
                break;
            }

            m_MatContentList[i].Copy(m_MatContentList[i + 1].CardInfo, false);
            m_MatContentList[i].SelectNum = i + 1;
            CheckSameElementBonus(m_MatContentList[i], true);
            CalcPlusBonusRate(m_MatContentList[i], true);
            m_MatContentList[i + 1].Clear(false);
        }
    }

    bool CheckSameElementBonus(CardListUIContentCopy content, bool bPrint)
    {
        // None-elemental cards never count as matching. The result is returned whether or not
        // bPrint is set.
        bool bIsSameElement = !content.CardInfo.CharInfo.IsNoneElemental && (content.CardInfo.CharInfo.Ch_Element == m_BaseContent.CardInfo.CharInfo.Ch_Element);
        if (bPrint)
        {
            // Under the CLOVER sort the slot shows its clover category instead of the *1.5 marker.
            if (m_CardListUI.SortCategory == CardListUI.eSortCategory.CLOVER)
            {
                content.PrintCategory(CardListUI.eSortCategory.CLOVER);
                content.m_ExpSprObj.SetActive(false);
            }
            else
            {
                content.PrintText(bIsSameElement ? "*1.5" : string.Empty);
                content.m_ExpSprObj.SetActive(bIsSameElement);
            }
        }
        return bIsSameElement;
    }
    int CalcPlusBonusRate(CardListUIContentCopy content, bool bPrint)
    {
        bool isSameElement = content.CardInfo.CharInfo.Ch_Element == m_BaseContent.CardInfo.CharInfo.Ch_Element;
        // The card's rate is multiplied by 1.2 for a same-element card and truncated; for example,
        // 25 becomes 30 and 7 becomes 8.
        int calcedPlusBonusRate = (int)(content.CardInfo.CharInfo.Ch_Bonus_Rate * (isSameElement ? 1.2f : 1.0f));
        if (bPrint)
        {
            content.PlusBonusRate = calcedPlusBonusRate;
        }
        return calcedPlusBonusRate;
    }

    /// <summary>
    /// Checks run in order. Gold shortage, a deployed base with a disassemble medium, or a material
    /// holding the refreshing spirit stone stops the enchant. Otherwise the first warning found on
    /// any material opens a yes/no box whose yes calls ConfirmEnchant; with no warnings it runs at
    /// once.
    /// </summary>
    void OnClickEnchantBtn()
    {
        if (m_CurStep != eEnchantStep.MAT_SELECT)
        {
            return;
        }

        if (PlayerAssetManager.Instance.Gold < ExpectedGold)
        {
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_ch_menu_enchant", "ui_ch_upg_run_fail_buy");
            return;
        }

        if (DisassembleMediumCnt > 0 && m_BaseContent.IsDeployedBaseCard(m_BaseContent.CardInfo))
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_guide_limit_break_down_exception_title", "ui_guide_limit_break_down_exception");
            return;
        }

        foreach (CardListUIContentCopy matContent in m_MatContentList)
        {
            if (matContent.CardInfo != null)
            {
                if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null)
                {
                    if (matContent.CardInfo.HasSpiritStone)
                    {
                        foreach (long spiritStoneHandle in matContent.CardInfo.SpiritStoneHandles)
                        {
                            if (spiritStoneHandle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle)
                            {
                                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_enchant", "ui_item_enchant_option_refresh_exception4");
                                return;
                            }
                        }
                    }
                }
                
                if (matContent.CardInfo.HasSpiritStone)
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_guide_item_sell_error");
                    return;
                }

                if (matContent.CardInfo.SuitID != 0)
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_clubwar_suit_sell_content");
                    return;
                }
                if (matContent.CardInfo.CharInfo.Ch_Value >= 4)
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_guide_upg_2_error");
                    return;
                }
                if (matContent.CardInfo.CharInfo.Ch_Position.IsManager())
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_guide_manager_sell_error");
                    return;
                }
            }
        }

        ConfirmEnchant();
    }

    void ConfirmEnchant()
    {
        // The snapshot must be taken before the request, because the server's reply replaces the
        // base card info.
        m_PerformCard = GetBaseCardAffectedRecallReward();
				
        CS_Enchant req_msg = new CS_Enchant();
        req_msg.enchant_card = m_BaseContent.CardInfo.Handle;
        int matIdx = 0;
        foreach (CardListUIContentCopy matContent in m_MatContentList)
        {
            if (matContent.CardInfo != null)
            {
                // Material handles are packed from index 0 in slot order, skipping empty slots.
                req_msg.resource_card[matIdx++] = matContent.CardInfo.Handle;
            }
        }

        NetworkManager.Instance.ReqSendMsg(req_msg);
				
        if(TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT12)){
            TutorialManager.Instance.SetNextStep();
            TutorialManager.Instance.GetCurState().ShowState(false);
        }
    }

    /// <summary>
    /// The clover badge is hidden while the level-up effect plays, and PrintBaseClover restores it
    /// when the effect ends.
    /// </summary>
    void StartLvUpEffect(int lv)
    {
        m_TwBaseClover.gameObject.SetActive(false);
        m_CardLvUpEffect.gameObject.SetActive(true);
        m_CardLvUpEffect.StartEffect(m_BaseContent, lv, () =>
        {
            PrintBaseClover();
        });
    }

    void PrintGrowthValue(int val, UILabel targetLabel)
    {
        targetLabel.text = val > 0 ? string.Format("+{0}", val) : string.Empty;
    }

    /// <summary>
    /// The result popup opens only when a plus bonus was attempted; while it is open a cover click
    /// goes to OnClickPlusBonusResult, and closing it turns the cover off.
    /// </summary>
    void StartPlusBonusResultEffect()
    {
        m_BaseContent.m_PlusCntLabel.gameObject.SetActive(true);

        if (m_PlusBonusResultInfo.IsTried)
        {
            SetScreenCoverClickFunc("OnClickPlusBonusResult");
            m_PlusBonusResultEffect.Open(m_PlusBonusResultInfo, ScreenCoverOff);
        }
    }

    void OnClickPlusBonusResult() { }

    #region Packet Handling
    /// <summary>
    /// new_card decides the outcome. A positive value shows the new card, reloads the list and
    /// resets. -1 opens the disassemble popup with the pre-enchant limit-break count. Any other
    /// value plays the enchant effects: materials start 0.05s apart, and the first one's finish
    /// starts the base effect, whose own finish starts EnchantResultRoutine.
    /// </summary>
    public void OnRecvEnchant(SC_Enchant msg)
    {
        if (msg.new_card > 0)
        {
            if(m_ShowEffect != null)
            {
                m_ShowEffect.StartCardAni(new InvenCard(0, msg.new_card, 1), () =>
                {
                });
            }
            else
            {
                MsgBoxManager.Instance.MsgBoxReward.OpenTradeResult(msg);
            }
            
            m_CardListUI.LoadFromInven(false);

            SetStep(eEnchantStep.NOT_SELECT);
        }
        else if (msg.new_card == -1)
        {
            m_CardDisassemblePopup.Open(m_BaseContent.CardInfo, m_PerformCard.LimitBreakCnt);
            m_CardListUI.LoadFromInven(false);

            SetStep(eEnchantStep.NOT_SELECT);
        }
        else
        {
            SetStep(eEnchantStep.SELECT_COMPLETE);
            
            // The plus count stays hidden until StartPlusBonusResultEffect shows it again.
            m_BaseContent.m_PlusCntLabel.gameObject.SetActive(false);
            m_BaseContent.CardInfo = Singleton<Inventory>.Instance.GetCard(msg.enchanted_card);
            for (int i = 0; i < m_CurIdx; i++)
            {
                m_MatContentList[i].OnBeforePerfomStart();
                EnchantMatPerfomBehaviour performBhvr = m_MatContentList[i].GetComponent<EnchantMatPerfomBehaviour>();
                if (i == 0)
                {
                    performBhvr.OnFinished = () => { m_BaseEnchantEffects.Play(m_CurIdx); };
                }
                performBhvr.Play(i * 0.05f);
            }
        }
    }

    /// <summary>
    /// Skips the result animation and shows the final state at once; the level-up effect plays once
    /// if the level rose.
    /// </summary>
    void OnClickScreenCover()
    {
        StopAllCoroutines();
        ScreenCoverOff();
        InvenCard newCardInfo = m_BaseContent.CardInfo;
        if (m_PerformCard.Lv < newCardInfo.Lv)
        {
            StartLvUpEffect(newCardInfo.Lv);
        }
        // The clover is not printed while the level-up effect is active, because that effect's
        // callback prints it.
        PrintBase(newCardInfo, !m_CardLvUpEffect.gameObject.activeSelf);
        SetStep(eEnchantStep.BASE_SELECT);
        StartPlusBonusResultEffect();
    }

    /// <summary>
    /// UIButtonMessage calls the method of this name on this object, so funcName must match a
    /// method name exactly.
    /// </summary>
    void SetScreenCoverClickFunc(string funcName)
    {
        m_ScreenCoverBtnMsg.gameObject.SetActive(true);
        m_ScreenCoverBtnMsg.enabled = true;
        m_ScreenCoverBtnMsg.target = gameObject;
        m_ScreenCoverBtnMsg.functionName = funcName;
    }
    
    void ScreenCoverOff()
    {
        m_ScreenCoverBtnMsg.target = null;
        m_ScreenCoverBtnMsg.functionName = null;
        m_ScreenCoverBtnMsg.enabled = false;
        m_ScreenCoverBtnMsg.gameObject.SetActive(false);
				
        if(TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT13)){
            TutorialManager.Instance.GetCurState().ShowState(true);
        }	
    }

    /// <summary>
    /// Compares the server card with the snapshot to find new limit-break indices (before 1, after
    /// 3 gives 1 and 2) and plus-count gains. It then copies every non-exp change onto the snapshot
    /// so the animation changes only experience.
    /// </summary>
    IEnumerator EnchantResultRoutine()
    {
        
        InvenCard changedInvenCard = m_BaseContent.CardInfo;

        #region PlusBonus
        // 한계돌파 이펙트
        List<int> limitBreakOnIdxs = new List<int>();
        int limitBreakDiff = changedInvenCard.LimitBreakCnt - m_PerformCard.LimitBreakCnt;
        for (int i = 0; i < limitBreakDiff; i++)
        {
            limitBreakOnIdxs.Add(m_PerformCard.LimitBreakCnt + i);
        }
        m_BaseEnchantEffects.PlayLimitBreakEffect(limitBreakOnIdxs);

        #region Item Bonus
        m_PlusBonusResultInfo.Clear();

        // 아이템 보너스 이펙트(Result에서 보여줄 수치 계산)
        m_PlusBonusResultInfo.IsTried = ExpectedPlusBonusRate > 0;
        if (m_PlusBonusResultInfo.IsTried)
        {
            m_PlusBonusResultInfo.POWPlusCnt = changedInvenCard.POWPlusCnt - m_PerformCard.POWPlusCnt;
            m_PlusBonusResultInfo.TECPlusCnt = changedInvenCard.TECPlusCnt - m_PerformCard.TECPlusCnt;
            m_PlusBonusResultInfo.PHYPlusCnt = changedInvenCard.PHYPlusCnt - m_PerformCard.PHYPlusCnt;
            m_PlusBonusResultInfo.SPDPlusCnt = changedInvenCard.SPDPlusCnt - m_PerformCard.SPDPlusCnt;
        }
        #endregion
        #endregion

        #region Level Up
        // 경험치 얻기 전에 한계돌파, 아이템 보너스 옵션 적용시키기
        m_PerformCard.LimitBreakCnt = changedInvenCard.LimitBreakCnt;
        m_PerformCard.POWPlusCnt    = changedInvenCard.POWPlusCnt;
        m_PerformCard.TECPlusCnt    = changedInvenCard.TECPlusCnt;
        m_PerformCard.PHYPlusCnt    = changedInvenCard.PHYPlusCnt;
        m_PerformCard.SPDPlusCnt    = changedInvenCard.SPDPlusCnt;
        m_PerformCard.CloverCnt     = changedInvenCard.CloverCnt;

        int remainExp = changedInvenCard.Exp - m_PerformCard.Exp;

        Clear(false, false);
        m_CardListUI.LoadFromInven(false);
        // isInit makes the SELECT_COMPLETE branch run again even though the step already is
        // SELECT_COMPLETE, so the freshly loaded list entries are flagged used as well.
        SetStep(eEnchantStep.SELECT_COMPLETE, true);

        // 타이밍 연출 호출
        float intervalPerLvForThisLoop = 0.75f;
        bool bNeedLvUp = false;
        int targetExpForThisLoop = 0;
        float targetTimeForThisLoop = 0.0f;

        float prevExp = 0;
        float expPerSec = 0;
		float prevTime = 0;
		
        SetScreenCoverClickFunc("OnClickScreenCover");
        // Waits one frame before the experience animation starts.
        yield return null;
        
        while (true)
        {
            // Each pass animates one segment. While the final level is higher the target is this
            // level's ReqExp; otherwise it is the current exp plus what remains. A level segment
            // lasts 0.75s scaled by the part of the level left (ExpRate 0.6 gives 0.3s, floor
            // 0.0075s); the last lasts 0.75s.
            bNeedLvUp = changedInvenCard.Lv > m_PerformCard.Lv;
            targetExpForThisLoop = bNeedLvUp ? m_PerformCard.ReqExp : m_PerformCard.Exp + remainExp;
            remainExp -= targetExpForThisLoop - (int)m_PerformCard.Exp;

            prevExp = m_PerformCard.Exp;
            intervalPerLvForThisLoop = bNeedLvUp ? 0.75f * Mathf.Max(1.0f - m_PerformCard.ExpRate, 0.01f) : 0.75f;
            expPerSec = (targetExpForThisLoop - prevExp) / intervalPerLvForThisLoop;

            prevTime = Time.time;
            targetTimeForThisLoop = prevTime + intervalPerLvForThisLoop;
            while (true)
            {
                yield return null;
                float curTime = Time.time;
                bool bIsEnd = false;
                // Exp rises linearly each frame and is set exactly to the target when the time
                // runs out, so no rounding is left over.
                if (curTime >= targetTimeForThisLoop)
                {
                    bIsEnd = true;
                    m_PerformCard.Exp = targetExpForThisLoop;
                }
                else
                {
                    prevExp += expPerSec * (curTime - prevTime);
                    m_PerformCard.Exp = (int)prevExp;
                    prevTime = curTime;
                }
                PrintBase(m_PerformCard, false);
                if (bIsEnd)
                {
                    break;
                }
            }
            // The level-up effect gets m_PerformCard.Lv as it stands after this segment; a segment
            // with no level-up ends the loop.
            if (bNeedLvUp)
            {
                StartLvUpEffect(m_PerformCard.Lv);
            }
            else
            {
                break;
            }
        }
        #endregion
        PrintBase(changedInvenCard, !m_CardLvUpEffect.gameObject.activeSelf);
        SetStep(eEnchantStep.BASE_SELECT);
        ScreenCoverOff();
        StartPlusBonusResultEffect();

        yield break;
    }
    #endregion //Packet Handling

    /// <summary>
    /// IsTrySuccess holds only when a bonus was tried and the four gains add up to more than zero.
    /// </summary>
    public class PlusBonusResultInfo
    {
        public bool IsTried { get; set; }
        public int POWPlusCnt { get; set; }
        public int TECPlusCnt { get; set; }
        public int PHYPlusCnt { get; set; }
        public int SPDPlusCnt { get; set; }

        public void Clear()
        {
            IsTried = false;
            POWPlusCnt = 0;
            TECPlusCnt = 0;
            PHYPlusCnt = 0;
            SPDPlusCnt = 0;
        }

        public bool IsTrySuccess
        {
            get { return IsTried && POWPlusCnt + TECPlusCnt + PHYPlusCnt + SPDPlusCnt > 0; }
        }
    }

    /// <summary>
    /// Steps in their normal order; NOT_SELECT is 0, the default value of m_CurStep.
    /// </summary>
    private enum eEnchantStep
    {
        NOT_SELECT = 0,
        BASE_SELECT = 1,
        MAT_SELECT = 2,
        SELECT_COMPLETE = 3,
    }
}
