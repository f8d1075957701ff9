/*
 * Drives one tab of the gacha screen: it shows the tab's banners, its remaining-time slider and
 * its pull buttons for the rare, color or friend mode, and turns button presses into CS_Gacha
 * requests. SetData stores the draw list and box index, then calls RefreshGachaInfo, which fills
 * the banners and then calls UpdateEndTime. FixedUpdate keeps calling UpdateEndTime until the
 * period runs out, at which point a page refresh is requested. OnEnable decides whether a single
 * pull spends a ticket, mileage or neither, and that choice flows through the click handlers into
 * CheckGachaStart and the packet's cost_type. A pull passes from the click handler through an
 * optional confirmation box and a pre-confirm check to the confirm step, which checks currency and
 * sends the packet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GachaSceneTab : MonoBehaviour
{

    /// <summary>
    /// Mode of the tab. RefreshGachaInfo, UpdateEndTime, the pull handlers and CheckGachaStart all
    /// branch on it.
    /// </summary>
    public enum eTabType 
    {
        RARE,
        COLOR,
        FRIEND,
    }

    /// <summary>
    /// Cash per pull for RARE and COLOR tabs. CheckGachaStart multiplies it by the pull count, so
    /// 10 pulls need 300.
    /// </summary>
    public const int GachaCashCost = 30;
    /// <summary>
    /// FP per FRIEND pull, so 10 pulls need 2000 FP.
    /// </summary>
    public const int GachaFPCost = 200;

    /// <summary>
    /// PlayerPrefs key. Once it holds 1, it suppresses the mileage warnings before both single and
    /// ten pulls.
    /// </summary>
    public const string c_strDontShowWarnMileagePopup = "DontShowWarnMileagePopup";



    public eTabType m_TabType;
    public UITweener m_BtnsTw;
    public List<UISpriteAnimationInstant> m_BtnShineEffs;

    public GachaBanner m_SingleBanner;
    public InfiniteScrollBehaviour m_BannerScorll;

    public List<GachaBanner> m_BannerList;
    public List<UISprite> m_SpotOnList;

    public RareGacha1Layout m_Gacha1;
    public RareGacha10Layout m_Gacha10;

    public UISlider m_SliderTime;
    public UILabel m_SliderTimeLabel;

    public GameObject m_CharForumBtnObj;

    public UISprite m_CardListBtnElementIcon;

    public GameObject m_RightMenuObj;
    public GameObject m_CompletedObj;
    public UISlider m_CompletedSliderTime;
    public UILabel m_CompletedSliderTimeLabel;
    
    //--------------------------------------------
    // Description : 신규 가챠 당기기 부하 줄이기를 위한 캐싱용 큐
    //--------------------------------------------
    private static List<Action<int>> m_PlayPlayerVoiceFuncList = new List<Action<int>>();
    /// <summary>
    /// Shared by every tab instance because it is static. Awake fills it only while it is empty,
    /// giving ten callbacks in this order: battle voices 1–3, win 1–3, skill 1–2, lose 1–2. Each
    /// callback takes a character id.
    /// </summary>
    public static List<Action<int>> PlayPlayerVoiceFuncList { get { return m_PlayPlayerVoiceFuncList; } }

    private static List<Action<int>> m_PlayManagerVoiceFuncList = new List<Action<int>>();
    /// <summary>
    /// Holds nine callbacks once Awake has filled it: idle voices 1–3, ready 1–3 and action 1–3.
    /// </summary>
    public static List<Action<int>> PlayManagerVoiceFuncList { get { return m_PlayManagerVoiceFuncList; } }
    //--------------------------------------------
    
    bool m_IsNeedUpdate = false;

    /// <summary>
    /// False only for draw box index 10, which switches the RARE tab to the scrolling multi-banner
    /// layout.
    /// </summary>
    bool m_IsSingleBanner = true;
    /// <summary>
    /// Set in OnEnable. Together with m_IsUsingMileageOld it lets a single pull skip the currency
    /// check and decides the packet's cost_type.
    /// </summary>
    bool m_IsUsingTicket = false;
    bool m_IsUsingMileageOld = false;

    eChElement m_TabColor;
    DrawList m_DrawListInfo;
    int m_DrawListBoxIndex;

    /// <summary>
    /// Mileage threshold for the mileage pull, read from the "gacha_mileage1" property with 110
    /// passed alongside the key.
    /// </summary>
    public static int GachaFullSavedPoint { get { return SingletonBehaviour<DBManager>.Instance.GetIntProperty("gacha_mileage1", 110); } }
    
    public void SetData(DrawList drawListInfo, int drawListBoxIndex)
    {
        // Clearing the flag lets UpdateEndTime run again after an ended period has already
        // triggered a page refresh.
        m_IsNeedUpdate = false;
        m_IsSingleBanner = drawListBoxIndex != 10;

        m_DrawListInfo = drawListInfo;
        m_DrawListBoxIndex = drawListBoxIndex;
        m_TabColor = DrawList.BoxIndexToElement(drawListBoxIndex);
        if (m_CardListBtnElementIcon != null) {
            // The element icon only appears for boxes that map to an element other than nothing.
            m_CardListBtnElementIcon.gameObject.SetActive(m_TabColor != eChElement.nothing);
            if(m_CardListBtnElementIcon.gameObject.activeSelf) {
                m_CardListBtnElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetElementIconSprName(m_TabColor);
            }
        }

        RefreshGachaInfo();
    }

    void Awake()
    {
        // The buttons animate in a loop. When the tween ends, the shine sprites restart and
        // StartMoveBtns is scheduled one second later, which plays the tween again.
        m_BtnsTw.onFinished = (_tween) =>
        {
            foreach (var spr in m_BtnShineEffs)
            {
                spr.Reset();
            }

            InvokeStartMoveBtns();
        };

        if (m_BannerScorll != null)
        {
            m_BannerScorll.OnScrolledFunc = OnBannerFocusOn;
        }


        //---------------------------------------------------------------------------------
        // Description : 가챠 결과 나오기까지 캐싱해놓을 리스트 초기화
        //---------------------------------------------------------------------------------
        if (m_PlayPlayerVoiceFuncList.Count == 0) {
            // Each loop copies i into pick because a for loop shares one i across all iterations.
            // Capturing i directly would give every lambda the final value.
            for (int i = 0; i < 3; ++i) {
                int pick = i + 1;
                m_PlayPlayerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharBattleSound(id, pick, true, null);
                });
            }
            for (int i = 0; i < 3; ++i) {
                int pick = i + 1;
                m_PlayPlayerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharWinSound(id, pick, true, null);
                });
            }
            for (int i = 0; i < 2; ++i) {
                int pick = i + 1;
                m_PlayPlayerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharSkillSound(id, pick, true, null);
                });
            }
            for (int i = 0; i < 2; ++i) {
                int pick = i + 1;
                m_PlayPlayerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharLoseSound(id, pick, true, null);
                });
            }
        }

        if (m_PlayManagerVoiceFuncList.Count == 0) {
            for (int i = 0; i < 3; ++i) {
                int pick = i + 1;
                m_PlayManagerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharIdleSound(id, pick, true, null);
                });
            }
            for (int i = 0; i < 3; ++i) {
                int pick = i + 1;
                m_PlayManagerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharReadySound(id, pick, true, null);
                });
            }
            for (int i = 0; i < 3; ++i) {
                int pick = i + 1;
                m_PlayManagerVoiceFuncList.Add((id) => {
                    CSoundManager.Instance.PlayCharActionSound(id, pick, true, null);
                });
            }
        }
        //---------------------------------------------------------------------------------
        UnityEngine.Random.seed = (int)(Time.time * 1000);
    }

    public void RefreshGachaInfo()
    {
        switch (m_TabType)
        {
        case eTabType.RARE:

            // The multi-banner layout shows the scroll, the forum button and the spot-indicator
            // row (the grandparent of the first spot sprite). The single layout shows only one
            // banner.
            m_BannerScorll.gameObject.SetActive(!m_IsSingleBanner);
            m_SingleBanner.gameObject.SetActive(m_IsSingleBanner);

            m_CharForumBtnObj.SetActive(!m_IsSingleBanner);
            m_SpotOnList[0].transform.parent.parent.gameObject.SetActive(!m_IsSingleBanner);

            if (m_IsSingleBanner)
            {
                m_SingleBanner.SetData(eTabType.RARE, 0, "gachaBanner_event_weekday", "ui_gacha_update_content", eChElement.nothing);
            }
            else
            {
                // Needs at least seven entries in m_BannerList. Names append the draw list key, so
                // key 3 gives "gachaBanner_event_red3" and "gachaBanner_event_legend1_3".
                m_BannerList[0].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_red, "gachaBanner_event_red" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
                m_BannerList[1].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_green, "gachaBanner_event_green" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
                m_BannerList[2].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_blue, "gachaBanner_event_blue" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
                m_BannerList[3].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_yellow, "gachaBanner_event_yellow" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
                m_BannerList[4].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_pupple, "gachaBanner_event_violet" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);

                m_BannerList[5].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_legend1, "gachaBanner_event_legend1_" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
                m_BannerList[6].SetData(eTabType.RARE, m_DrawListInfo.Draw_main_legend2, "gachaBanner_event_legend2_" + m_DrawListInfo.Key.ToString(), null, eChElement.nothing);
            }


            break;

        case eTabType.COLOR:

            // When the box maps to no element, the completed panel replaces the menu and banner,
            // and UpdateEndTime then also fills the completed slider.
            if (m_TabColor == eChElement.nothing)
            {
                m_CompletedObj.SetActive(true);
                m_RightMenuObj.SetActive(false);
                m_SingleBanner.gameObject.SetActive(false);
            }
            else
            {
                m_CompletedObj.SetActive(false);
                m_RightMenuObj.SetActive(true);
                m_SingleBanner.gameObject.SetActive(true);
                m_SingleBanner.SetData(eTabType.COLOR, 0, GetColorBannerName(m_TabColor), GetColorBannerNoticeTxtID(m_TabColor), m_TabColor);
            }


            break;

        case eTabType.FRIEND:
            m_SingleBanner.SetData(eTabType.FRIEND, m_DrawListInfo.Draw_Friend_Main, "gachaBanner_FP_manager", null, eChElement.nothing);
            break;

        }

        // Runs immediately so the slider is correct before the first FixedUpdate.
        UpdateEndTime();
    }

    /// <summary>
    /// Returns null for any element not listed, including nothing. Its only caller runs when
    /// m_TabColor is not nothing.
    /// </summary>
    string GetColorBannerName(eChElement element)
    {
        string _Name = null;

        switch (element)
        {
        case eChElement.fire: _Name = "gachaBanner_attribute_red"; break;
        case eChElement.electric: _Name = "gachaBanner_attribute_blue"; break;
        case eChElement.wind: _Name = "gachaBanner_attribute_green"; break;
        case eChElement.light: _Name = "gachaBanner_attribute_yellow"; break;
        case eChElement.darkness: _Name = "gachaBanner_attribute_pupple"; break;
        }

        return _Name;
    }

    string GetColorBannerNoticeTxtID(eChElement element)
    {
        string _Name = null;

        switch (element)
        {
        case eChElement.fire: _Name = "ui_gacha_attribute_red_content"; break;
        case eChElement.electric: _Name = "ui_gacha_attribute_blue_content"; break;
        case eChElement.wind: _Name = "ui_gacha_attribute_green_content"; break;
        case eChElement.light: _Name = "ui_gacha_attribute_yellow_content"; break;
        case eChElement.darkness: _Name = "ui_gacha_attribute_pupple_content"; break;
        }

        return _Name;
    }


    /// <summary>
    /// Fills the countdown slider and label from GachaScenePanel's end time and term length for
    /// RARE or COLOR tabs. When the slider reaches 1, it sets m_IsNeedUpdate and sends one
    /// CS_Gacha_Page request. The flag then blocks further updates and requests until SetData
    /// clears it.
    /// </summary>
    void UpdateEndTime()
    {
        if (m_SliderTime != null && m_SliderTimeLabel != null && !m_IsNeedUpdate)
        {
            if (m_TabType == eTabType.RARE)
            {
                UIUtil.SetRemainTime(m_SliderTime, GachaScenePanel.EventEndTime, GachaScenePanel.EventTermSec);
                m_SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(GachaScenePanel.EventEndTime);
            }

            if (m_TabType == eTabType.COLOR)
            {
                UIUtil.SetRemainTime(m_SliderTime, GachaScenePanel.ColorEndTime, GachaScenePanel.ColorTermSec);
                m_SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(GachaScenePanel.ColorEndTime);

                // The completed panel is only active for COLOR tabs whose box has no element, so
                // this slider only updates in that case.
                if (m_CompletedObj.activeSelf)
                {
                    UIUtil.SetRemainTime(m_CompletedSliderTime, GachaScenePanel.ColorEndTime, GachaScenePanel.ColorTermSec);
                    m_CompletedSliderTimeLabel.text = UIUtil.ConvertToCoolTimeStr3(GachaScenePanel.ColorEndTime, "ui_gacha_attribute_end_time");
                }
            }

            if (m_SliderTime.sliderValue >= 1)
            {
                m_IsNeedUpdate = true;

                CS_Gacha_Page sendPacket = new CS_Gacha_Page();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendPacket, false);
            }
        }
    }


    /// <summary>
    /// Runs on each physics step, so the countdown refreshes at the fixed timestep rate.
    /// </summary>
    void FixedUpdate()
    {
        UpdateEndTime();
    }

    void InvokeStartMoveBtns()
    {
        m_BtnsTw.CancelInvoke();
        Invoke("StartMoveBtns", (float)1);
    }
    void StartMoveBtns()
    {
        m_BtnsTw.CancelInvoke();
        m_BtnsTw.Play(true);
        m_BtnsTw.Reset();
    }

    void OnEnable()
    {
        m_Gacha1.m_TabType = m_TabType;
        m_Gacha1.gameObject.SetActive(true);

        m_Gacha10.m_TabType = m_TabType;
        m_Gacha10.gameObject.SetActive(true);

        GachaScenePanel panel = this.gameObject.transform.parent.GetComponent<GachaScenePanel>();


        // Mileage wins over tickets. With mileage 120 and a threshold of 110 on an element-free
        // RARE box, the mileage pull is used even if tickets remain. Other tab types never use
        // either.
        if (m_TabType == eTabType.RARE)
        {
            if (GachaScenePanel.Mileage >= GachaFullSavedPoint && m_TabColor == eChElement.nothing)
            {
                m_IsUsingTicket = false;
                m_IsUsingMileageOld = true;
            }
            else if (SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket > 0)
            {
                m_IsUsingTicket = true;
                m_IsUsingMileageOld = false;
            }
            else
            {
                m_IsUsingTicket = false;
                m_IsUsingMileageOld = false;
            }
        }
        else
        {
            m_IsUsingTicket = false;
            m_IsUsingMileageOld = false;
        }


        InvokeStartMoveBtns();

        if (m_BannerScorll != null)
        {
            // Range with int bounds excludes the upper value, so the starting index is always a
            // valid scroll item.
            m_BannerScorll.Play(UnityEngine.Random.Range(0, m_BannerScorll.m_ObjList.Count));
        }
    }

    /// <summary>
    /// Scroll callback. It lights only the spot at idx, and an idx outside the list hides every
    /// spot.
    /// </summary>
    void OnBannerFocusOn(int idx)
    {
        if (m_SpotOnList == null) { return; }

        for (int i = 0; i < m_SpotOnList.Count; ++i)
        {
            m_SpotOnList[i].gameObject.SetActive(i == idx);
        }
    }

    void OnClickLeftBtn()
    {
        m_BannerScorll.MovePrev();
    }

    void OnClickRightBtn()
    {
        m_BannerScorll.MoveNext();
    }

    void OnClickGo1Btn()
    {
        // During the normal tutorial the warning is skipped. The condition reads as (RARE and not
        // free time) or COLOR, because && binds tighter than ||. The warning then shows only when
        // neither a ticket nor mileage is in use.
        if (!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            if (m_TabType == eTabType.RARE && !GachaScenePanel.IsFreeGachaTime || m_TabType == eTabType.COLOR)
            {
                if (!m_IsUsingTicket && !m_IsUsingMileageOld)
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(OnPreConfirmGo1, "ui_pull_rare_warning_title", "ui_pull_rare_warning");
                    return;
                }
            }
        }

        OnPreConfirmGo1();
    }

    /// <summary>
    /// Does nothing when there is no GachaScenePanel instance. The mileage prompt only appears for
    /// a pull outside free time in mileage mode, and only when the don't-show preference is unset.
    /// </summary>
    void OnPreConfirmGo1()
    {
        if (GachaScenePanel.Instance != null) {

            if (PlayerPrefs.GetInt(c_strDontShowWarnMileagePopup, 0) == 1 ||
                 m_TabType == eTabType.FRIEND) {
                OnConfirmGo1();
            } else if (!GachaScenePanel.IsFreeGachaTime && m_IsUsingMileageOld) {
                MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmGo1, "ui_gacha_japan_mileage_title", "ui_gacha_japan_mileage_content");
            } else {
                OnConfirmGo1();
            }
        }
    }

    /// <summary>
    /// Stores the preference only when the checkbox is ticked. An unticked box never clears a
    /// stored 1.
    /// </summary>
    void CheckDontShowWarnMileagePopup() {
        if(GachaScenePanel.Instance.m_WarnMileageCheckUnshow.isChecked) {
            PlayerPrefs.SetInt(c_strDontShowWarnMileagePopup, 1);
        }
    }

    void OnConfirmGo1()
    {
        // Currency is checked first, then MsgBoxLodgeLimitOver. When its Open returns true, the
        // pull is abandoned.
        if (!CheckGachaStart(1)) { return; }

        if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open()) { return; }

        CS_Gacha sendPacket = new CS_Gacha();

        bool isTutorial = SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL);

        sendPacket.type = m_DrawListBoxIndex;

        if (m_TabType == eTabType.RARE)
        {
            // Priority order: the tutorial gives 0, then free time gives 2, then a ticket gives 1,
            // and anything else gives 0.
            sendPacket.cost_type = isTutorial ? 0
                            : GachaScenePanel.IsFreeGachaTime ? 2
                            : m_IsUsingTicket ? 1
                            : 0;

            // Mileage mode replaces both the box index and the cost_type, so the request no longer
            // carries this tab's box.
            if (!isTutorial && !GachaScenePanel.IsFreeGachaTime && m_IsUsingMileageOld)
            {
                sendPacket.type = 7;
                sendPacket.cost_type = 4;
            }
        }
        else if (m_TabType == eTabType.COLOR)
        {
            sendPacket.cost_type = 0;
        }
        else
        {
            // Friend pulls send 2 during free friend time and 3 otherwise.
            sendPacket.cost_type = GachaScenePanel.IsFreeFriendGachaTime ? 2 : 3;
        }

        sendPacket.count = 1;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendPacket, false);
    }

    void OnClickGo10Btn()
    {
        // RARE and COLOR ten-pulls always show the warning box. Single pulls skip it for tickets,
        // mileage, RARE free time or the tutorial.
        if (m_TabType == eTabType.RARE || m_TabType == eTabType.COLOR)
        {
            MsgBoxManager.Instance.MsgBoxYN.Open(OnPreConfirmGo10, "ui_pull_rare_warning_title", "ui_pull_rare_warning");
        }
        else
        {
            OnPreConfirmGo10();
        }
    }

    void OnPreConfirmGo10()
    {
        if (GachaScenePanel.Instance != null)
        {
            if(PlayerPrefs.GetInt(c_strDontShowWarnMileagePopup, 0) == 1 || 
                m_TabType == eTabType.FRIEND) {
                OnConfirmGo10();
            } else if (GachaScenePanel.Mileage >= SingletonBehaviour<DBManager>.Instance.GetIntProperty("gacha_mileage3", 0))
            {
                // Mileage at or above the "gacha_mileage3" property shows the warning box with the
                // don't-show checkbox. Confirming stores the checkbox and then pulls, while the
                // other two callbacks only store the checkbox.
                GachaScenePanel.Instance.m_MsgBoxYNWarnMileage.Open
                    (
                     SingletonBehaviour<DBManager>.Instance.GetText("ui_gacha_mileage_full_fail_title"),
                     SingletonBehaviour<DBManager>.Instance.GetText("ui_gacha_mileage_full_fail_content"),
                     SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"),
                     SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"),

                     () =>
                     {
                         CheckDontShowWarnMileagePopup();
                         OnConfirmGo10();
                     },
                     CheckDontShowWarnMileagePopup,
                     CheckDontShowWarnMileagePopup
                    );
            }
            else
            {
                OnConfirmGo10();
            }
        }
    }

    void OnConfirmGo10()
    {
        if (!CheckGachaStart(10)) { return; }

        if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open()) { return; }

        CS_Gacha sendPacket = new CS_Gacha();

        sendPacket.type = m_DrawListBoxIndex;

        // Ten-pulls never use tickets, mileage or free time. Their cost_type is 3 for FRIEND and 0
        // otherwise, and CheckGachaStart always checks currency for them.
        sendPacket.cost_type = m_TabType == eTabType.FRIEND ? 3 : 0;

        sendPacket.count = 10;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendPacket, false);
    }

    /// <summary>
    /// Single pulls paid by ticket or mileage, or made during the matching free time, pass without
    /// a currency check. Otherwise FP is checked before cash; a shortage passes 3 or 2 to
    /// OnRecvGachaFail and returns false. The cost in the currency a tab doesn't use is 0, so a
    /// RARE pull can never fail on FP.
    /// </summary>
    bool CheckGachaStart(int count)
    {
        if(count == 1)
        {
            if (m_IsUsingTicket || m_IsUsingMileageOld) { return true; }
            if (m_TabType == eTabType.RARE && GachaScenePanel.IsFreeGachaTime || m_TabType == eTabType.FRIEND && GachaScenePanel.IsFreeFriendGachaTime) { return true; }
        }

        var gemCost = m_TabType == eTabType.RARE || m_TabType == eTabType.COLOR ? GachaCashCost * count : 0;
        var fpCost = m_TabType == eTabType.FRIEND ? GachaFPCost * count : 0;

        if (SingletonBehaviour<PlayerAssetManager>.Instance.FP < fpCost)
        {
            GachaScenePanel.Instance.OnRecvGachaFail(3);
            return false;
        }
        else if (SingletonBehaviour<PlayerAssetManager>.Instance.Cash < gemCost)
        {
            GachaScenePanel.Instance.OnRecvGachaFail(2);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each tab type opens its own card list box. RARE and COLOR also pass their 5-star and 4-star
    /// rates.
    /// </summary>
    void OnClickCardListBtn()
    {
        if (m_DrawListInfo == null) { return; }

        if (m_TabType == eTabType.RARE)
        {
            GachaScenePanel.Instance.m_MsgBoxCardList.Open(m_DrawListInfo, m_DrawListBoxIndex, GachaScenePanel.EventPercent5Star, GachaScenePanel.EventPercent4Star);
        }
        else if (m_TabType == eTabType.COLOR)
        {
            GachaScenePanel.Instance.m_MsgBoxCardList.Open(m_DrawListInfo, m_DrawListBoxIndex, GachaScenePanel.ColorPercent5Star, GachaScenePanel.ColorPercent4Star,
                                                            "GachaSummary");
        }
        else if (m_TabType == eTabType.FRIEND)
        {
            GachaScenePanel.Instance.m_MsgBoxFriendCardList.Open(m_DrawListInfo, m_DrawListBoxIndex);
        }
    }

    void OnClickCharForumBtn()
    {
        if (m_TabType == eTabType.RARE)
        {
            if (!m_IsSingleBanner && MsgBoxManager.Instance != null)
            {
                // Indexes m_BannerList by the scroll's current index, so both lists must hold the
                // banners in the same order.
                MsgBoxManager.Instance.CharForumPopup.Open(true, m_BannerList[m_BannerScorll.CurIdx].CharInfo.Key);
            }
        }
        else if (m_TabType == eTabType.FRIEND)
        {
            if (MsgBoxManager.Instance != null)
            {
                // FRIEND tabs use the draw list's main friend character instead of a banner.
                MsgBoxManager.Instance.CharForumPopup.Open(true, m_DrawListInfo.Draw_Friend_Main);
            }
        }

    }
}
