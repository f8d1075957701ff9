/*
 * Shows the PvP reward info popup with three tabs (win, promote, season) and lets the player claim
 * the previous season's reward. Start asks the server for galaxy info and keeps every panel
 * hidden. The reply fills PVPLeagueManager and selects a tab, and each tab selection rebuilds the
 * visible panels, the reset countdown and every league row through SetRewardInfo. The claim flow
 * sends a season reward request, marks the reward as taken on success and refreshes the claim
 * button. Each network receiver is registered just before its send and dropped in the matching
 * handler.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression;


public class CPVPRewardInfoPopup : MonoBehaviour
{
    /// <summary>
    /// Full season length in seconds: 3600*24*42 = 3,628,800, which is 42 days. The preseason
    /// constant below is 14 days, or 1,209,600 seconds. Each is passed as the term to
    /// UIUtil.SetRemainTime in its branch.
    /// </summary>
    public const uint PVPSeasonTermSec = 3600 * 24 * 42;
    public const uint PVPPreSeasonTermSec = 3600 * 24 * 14;
    public GameObject m_Items;
    public UICheckbox m_WinRadioBtn;
    public UICheckbox m_PromoteRadioBtn;
    public UICheckbox m_SeasonRadioBtn;
    public UISlider   m_ResetSliderTime;
    public UILabel    m_ResetSliderTimeLabel;
    public GameObject m_ResetSliderParent;
    public TweenAlphaGroup BtnPrevSeasonRewardTw;
    public UISprite            m_RewardCardImg;

    public List<GameObject>   m_ExtraInfos = new List<GameObject>();
    public List<GameObject>   m_Notices = new List<GameObject>();


    private void OnEnable()
    {
        // Joins back button handling while shown. OnDisable undoes this, including when
        // CloseBtnClick deactivates the object.
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Start()
    {
        //REQ
        CS_GalaxyInfo EC_UsableModeSlotNumMsg = new CS_GalaxyInfo();

        // The receiver is registered before the request goes out so the reply reaches
        // OnRecv_SC_GalaxyInfo, which deregisters it.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(EC_UsableModeSlotNumMsg, false);

        m_WinRadioBtn.onStateChange     = new UICheckbox.OnStateChange(OnStateChangeWin);
        m_PromoteRadioBtn.onStateChange = new UICheckbox.OnStateChange(OnStateChangePromote);
        m_SeasonRadioBtn.onStateChange  = new UICheckbox.OnStateChange(OnStateChangeSeason);

        // Nothing is shown until the reply arrives, because the panels depend on the season state
        // it carries.
        HideAll();
    }



    void OnStateChangeWin(bool state)
    {
        // A false state is ignored, so only a newly selected tab triggers a rebuild.
        if (state)
            SetRewardInfo(PVPRewardType.WIN);
    }

    void OnStateChangePromote(bool state)
    {
        if (state)
            SetRewardInfo(PVPRewardType.PROMOTE);
    }

    void OnStateChangeSeason(bool state)
    {
        if (state)
            SetRewardInfo(PVPRewardType.SEASON);
    }


    void HideAll()
    {
        m_Items.SetActive(false);
        foreach (var notice in m_Notices)
            notice.SetActive(false);
        foreach (var extra in m_ExtraInfos)
            extra.SetActive(false);
    }

    void SetRewardInfo(PVPRewardType type)
    {
        // Everything is hidden first, so each path below turns on only what the tab needs.
        HideAll();
        // In preseason the win tab shows the rows. The season tab shows the rows only while the
        // previous season reward is unclaimed. The promote tab, or a season tab whose reward was
        // already claimed, shows its notice instead.
        if (Singleton<PVPLeagueManager>.Instance.IsPreSeason)
        {
            if (type == PVPRewardType.WIN)
            {
                m_Items.SetActive(true);
                m_ExtraInfos[(int)type].SetActive(true);
            }
            else if (!Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward && type == PVPRewardType.SEASON)
            {
                m_Items.SetActive(true);
                m_ExtraInfos[(int)type].SetActive(true);
            }
            else
                m_Notices[(int)type].SetActive(true);

            // SeasonResetTime is a count of seconds from now, so 86,400 puts the end time one day
            // ahead.
            System.DateTime EndTime = System.DateTime.Now.AddSeconds(Singleton<PVPLeagueManager>.Instance.SeasonResetTime);
            if (m_ResetSliderTime != null && m_ResetSliderTimeLabel != null)
            {
                UIUtil.SetRemainTime(m_ResetSliderTime, EndTime, PVPPreSeasonTermSec, false);
                m_ResetSliderTimeLabel.text = UIUtil.ConvertToRemainTime(EndTime, "ui_pvp_reward_day_open", "ui_pvp_reward_hour_open", "ui_pvp_reward_min_open");
            }
        }
        else
        {
            m_Items.SetActive(true);

            m_ExtraInfos[(int)type].SetActive(true);

            System.DateTime EndTime = System.DateTime.Now.AddSeconds(Singleton<PVPLeagueManager>.Instance.SeasonResetTime);

            if (m_ResetSliderTime != null && m_ResetSliderTimeLabel != null)
            {
                UIUtil.SetRemainTime(m_ResetSliderTime, EndTime, PVPSeasonTermSec, false);
                m_ResetSliderTimeLabel.text = UIUtil.ConvertToRemainTimeForPVPReset(EndTime);
            }
        }

        // Rows are found by name (Item0, Item1, ...) under m_Items, and each child's index is also
        // the league index passed to the row. The children must be named consecutively from Item0,
        // and each must contain a PVPRewardInfoItem child.
        if(m_Items.activeSelf)
        {
            var parent = m_Items.transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.Find(string.Format("Item{0}", i));
                var item = child.Find("PVPRewardInfoItem").GetComponent <CPVPRewardInfoItem>();
                item.SetRewardInfo(i, type);
            }
        }

        // The season tab also shows the reward card and sets the claim button state.
        if(type == PVPRewardType.SEASON)
        {
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_RewardCardImg, Singleton<PVPLeagueManager>.Instance.SeasonRewardCard, 0);
            SetRewardStateType();
        }
    }

    void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg)
    {
        Debug.Log("CPVPRewardInfoPopup SC_GalaxyInfo");
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);

        // League info is stored before a tab is chosen, because SetRewardInfo reads it.
        Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo(msg);

        // Opens on the season tab when a previous season reward can still be claimed, otherwise on
        // the win tab. Setting isChecked goes through the handlers wired in Start.
        if (Singleton<PVPLeagueManager>.Instance.IsPreSeason && !Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward)
        {
            m_SeasonRadioBtn.isChecked = true;
        }
        else
        {
            m_WinRadioBtn.isChecked = true;
        }

    }

    void SetRewardStateType()
    {
        // In the claimable state the button tween plays. Otherwise the tween is disabled and the
        // button is dimmed to half alpha.
        if (Singleton<PVPLeagueManager>.Instance.IsPreSeason && !Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward)
        {
            BtnPrevSeasonRewardTw.Play(true);
            BtnPrevSeasonRewardTw.Reset();
        }
        else
        {
            BtnPrevSeasonRewardTw.enabled = false;
            BtnPrevSeasonRewardTw.alpha = 0.5f;
        }
    }

    void ClickGetRewardBtn()
    {
        // Registered before sending, like the info request. The reply handler deregisters it.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_SEASON_REWARD, this);

        CS_GalaxySeasonReward SeasonRewardMsg = new CS_GalaxySeasonReward();

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(SeasonRewardMsg, false);
    }

    void OnRecv_SC_GalaxySeasonReward(SC_GalaxySeasonReward msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_SEASON_REWARD, this);

        // On error a failure notice appears when the main menu exists, and IsPrevSeasonReward
        // stays unchanged.
        if (msg.error_code != (int)ERROR_CODE.ERROR_NONE)
        {
            if (MenuMain.instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_season_fail_title", "ui_arena_reward_fail", null, null, false);
            }
            return;
        }

        // Marked as claimed before the button refresh below, so SetRewardStateType takes its
        // dimmed branch.
        Singleton<PVPLeagueManager>.Instance.IsPrevSeasonReward = true;

        // The card popup opens only when reward_cnt or reward_chawonsuk is non-zero.
        if (msg.reward_cnt != 0 || msg.reward_chawonsuk != 0)
        {
            if (MenuMain.instance != null)
            {
                MsgBoxManager.Instance.MsgBoxReward.OpenPVPRewardCards(msg.reward_card_id, msg.reward_cnt, msg.reward_chawonsuk);
            }
        }
        SetRewardStateType();
    }

    void ClickShowRewardBtn()
    {
        // Requires a season reward card. It builds an InvenCard with id 0 from the card's Ch_ID
        // for display.
        if (MenuMain.instance != null && Singleton<PVPLeagueManager>.Instance.SeasonRewardCard != null)
            MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, Singleton<PVPLeagueManager>.Instance.SeasonRewardCard.Ch_ID),
                false, true, null, true, true, false, false, true, false);
    }

    void CloseBtnClick()
    {
        // Deactivating first runs OnDisable, which removes the popup from back button handling
        // before the object is destroyed.
        this.gameObject.SetActive(false);
        GameObject.Destroy(this.gameObject);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
