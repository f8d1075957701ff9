/*
 * Shows a popup with three scout boxes (GP, event and event mileage) and a countdown for each.
 * Open(true) registers for server replies, hides the boxes and sends the info requests. Each reply
 * handler stores an end time, fills its box and slides it in. A coroutine waits until the GP and
 * event boxes are both showing, then does one refresh. After that, FixedUpdate keeps the sliders
 * and remaining-time labels current.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TransferMarketMenuPopup : MonoBehaviour {
    /// <summary>
    /// 604800 is 7 × 24 × 3600, a seven-day span. It is the full length passed to
    /// UIUtil.SetRemainTime for the GP slider.
    /// </summary>
    public const uint SeasonTermSec = 604800u;  // 한 시즌 기간(초)

    public GameObject m_GPInfoBox;
    public GameObject m_EVInfoBox;
    public GameObject m_EV2InfoBox;
    public UISprite m_MainEventIcon;
    public UISprite m_SubEventIcon;
    public UISprite m_MainEvent2Icon;
    public UISprite m_SubEvent2Icon;
    public UIButton m_EVBtn;
    public UIButton m_EV2Btn;
    public UISlider m_GPSlider;
    public UISlider m_EVSlider;
    public UISlider m_EV2Slider;
    public UILabel m_RemainGPTime;
    public UILabel m_RemainEVTime;
    public UILabel m_RemainEV2Time;
    public UILabel m_EV2Title;

    /// <summary>
    /// Each end time stays null until its reply arrives, and UpdateEndTime skips any slider whose
    /// end time is null.
    /// </summary>
    private DateTime? m_EndTime;
    private DateTime? m_EndTimeForEvent;
    private DateTime? m_EndTimeForEvent2;
    /// <summary>
    /// Set true by Open and false only after WaitReceiving finishes its loop.
    /// </summary>
    private bool m_IsWaiting;
    /// <summary>
    /// Default value; OnRecv_SC_EventScoutInfo replaces it with the server's total_second when the
    /// event is open.
    /// </summary>
    private uint SeasonTermSecForEvent = 604800u; //  한 시즌 기간(초)
    /// <summary>
    /// Default value; OnRecv_SC_EventScout2Info replaces it with the server's total_second when the
    /// mileage event is open.
    /// </summary>
    private uint EventMileageTermSec = 604800u; //  한 시즌 기간(초)

    //------------------//
    //  MonoBehaviour   //
    //------------------//
    private void OnEnable() {
        // Registers with the back-button manager, which can call AppBackButtonClick to close the
        // popup.
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable() {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    //----------//
    //  Public  //
    //----------//
    public void Open(bool flag) {
        if (flag) {
            // Receivers are registered before the requests go out, so an early reply still reaches
            // a handler.
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);

            this.m_IsWaiting = true;
            // The boxes are reset and hidden so each reply can show its box with a fresh tween.
            // WaitReceiving reads their activeSelf as the sign that a reply has arrived.
            this.m_GPInfoBox.GetComponent<TweenPosition>().Reset();
            this.m_GPInfoBox.SetActive(false);
            this.m_EVInfoBox.GetComponent<TweenPosition>().Reset();
            this.m_EVInfoBox.SetActive(false);
            this.m_EV2InfoBox.GetComponent<TweenPosition>().Reset();
            this.m_EV2InfoBox.SetActive(false);

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_EventScoutInfo(), false);

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_TransferMarket(), false);

            base.gameObject.SetActive(true);
            // Activated first, because a coroutine cannot start on an inactive GameObject.
            StartCoroutine(WaitReceiving());
        } else {
            // Deregistering stops replies from reaching a hidden popup.
            SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
            SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_EVENT_SCOUT_INFO, this);

            base.gameObject.SetActive(false);
        }
    }

    private void OnRecv_SC_EventScout2Info(SC_EventScout2Info msg) {

        // 이벤트 마일리지 정보
        SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen = msg.isOpen;
        SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageSeasonID = msg.seasonId;
        SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon = msg.icon;

        if (msg.isOpen) {
            this.m_EV2InfoBox.transform.Find("Open").gameObject.SetActive(true);
            this.m_EV2InfoBox.transform.Find("Close").gameObject.SetActive(false);
            this.EventMileageTermSec = (uint)msg.total_second;
            // Converts the relative remaining seconds into a local end time. For example,
            // remain_second 3600 gives now plus one hour.
            this.m_EndTimeForEvent2 = DateTime.Now.AddSeconds(msg.remain_second);
            Singleton<ResourceManager>.Instance.SetBossPointIconSpr(this.m_MainEvent2Icon, SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);
            Singleton<ResourceManager>.Instance.SetBossPointIconSpr(this.m_SubEvent2Icon, SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);

            // Builds the text key from the icon, so icon 3 reads "ui_event_scout_main_name_3".
            this.m_EV2Title.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_event_scout_main_name_{0}", msg.icon));
        } else {
            this.m_EV2InfoBox.transform.Find("Close").gameObject.SetActive(true);
            this.m_EV2InfoBox.transform.Find("Open").gameObject.SetActive(false);
        }
        this.m_EV2InfoBox.SetActive(true);

        // Reset followed by Play(true) replays the slide-in every time a reply arrives.
        TweenPosition icComp = this.m_EV2InfoBox.GetComponent<TweenPosition>();
        icComp.Reset();
        icComp.Play(true);
    }

    private void OnRecv_SC_EventScoutInfo(SC_EventScoutInfo msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen = msg.isOpen;
        SingletonBehaviour<PlayerAssetManager>.Instance.BossPointIcon = msg.icon;
        if (msg.isOpen) {
            this.m_EVInfoBox.transform.Find("PosParent").Find("Open").gameObject.SetActive(true);
            this.m_EVInfoBox.transform.Find("PosParent").Find("Close").gameObject.SetActive(false);
            this.SeasonTermSecForEvent = (uint)msg.total_second;
            // Kept only while the event is open; a closed reply leaves any earlier end time in
            // place.
            this.m_EndTimeForEvent = DateTime.Now.AddSeconds(msg.remain_second);
        } else {
            this.m_EVInfoBox.transform.Find("PosParent").Find("Open").gameObject.SetActive(false);
            this.m_EVInfoBox.transform.Find("PosParent").Find("Close").gameObject.SetActive(true);
        }

        Singleton<ResourceManager>.Instance.SetBossPointIconSpr(this.m_MainEventIcon, null);
        Singleton<ResourceManager>.Instance.SetBossPointIconSpr(this.m_SubEventIcon, null);

        // Activating this box is one of the two conditions WaitReceiving polls for.
        m_EVInfoBox.SetActive(true);

        TweenPosition evComp = this.m_EVInfoBox.GetComponent<TweenPosition>();
        evComp.Reset();
        evComp.Play(true);
    }

    private void OnRecv_SC_TransferUpdate(SC_TransferUpdate msg) {
        this.m_EndTime = DateTime.Now.AddSeconds(msg.remain_second);

        // Activating the GP box is the other condition that ends the wait.
        this.m_GPInfoBox.SetActive(true);

        TweenPosition gpComp = this.m_GPInfoBox.GetComponent<TweenPosition>();
        gpComp.Reset();
        gpComp.Play(true);
    }

    private IEnumerator WaitReceiving() {
        while (this.m_IsWaiting) {
            // Only the GP and event boxes are checked; the mileage box is not part of the wait.
            if (this.m_GPInfoBox.activeSelf && this.m_EVInfoBox.activeSelf) {
                break;
            }

            // Polls every 0.1 seconds instead of every frame.
            yield return new WaitForSeconds(0.1f);
        }

        // One refresh runs once both boxes are showing, so their values are filled in right away.
        UpdateEndTime();
        this.m_IsWaiting = false;
    }

    private void UpdateEndTime() {
        if (this.m_EndTime != null) {
            UIUtil.SetRemainTime(m_GPSlider, this.m_EndTime.Value, SeasonTermSec, false);
            this.m_RemainGPTime.text = UIUtil.ConvertToRemainTimeForReset(this.m_EndTime.Value);
        }

        // The slider's visibility and the button's enabled state follow IsBossOpen, which the
        // event reply handler sets.
        this.m_EVSlider.gameObject.SetActive(SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen);
        this.m_EVBtn.enabled = SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen;
        // The activeSelf check uses the visibility set just above, so a closed event never updates
        // its slider.
        if (this.m_EndTimeForEvent != null && this.m_EVSlider.gameObject.activeSelf) {
            UIUtil.SetRemainTime(m_EVSlider, this.m_EndTimeForEvent.Value, SeasonTermSecForEvent, false);
            this.m_RemainEVTime.text = UIUtil.ConvertToRemainTimeForReset(this.m_EndTimeForEvent.Value);
        }

        // The mileage slider updates only when it has an end time and the stored open flag is
        // true.
        if (this.m_EndTimeForEvent2 != null && SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen) {
            UIUtil.SetRemainTime(m_EV2Slider, this.m_EndTimeForEvent2.Value, EventMileageTermSec, false);
            this.m_RemainEV2Time.text = UIUtil.ConvertToRemainTimeForReset(this.m_EndTimeForEvent2.Value);
        }
    }

    private void FixedUpdate() {
        // Runs on every physics step while enabled, so the countdown text stays current.
        UpdateEndTime();
    }

    public void AppBackButtonClick() {
        // Closing also deregisters the message receivers.
        this.Open(false);
    }

    /**
     * @brief 이벤트 마일리지 스카우트 이벤트 핸들러
     */
    private void OnClickGoEvent2Scout() {
        // Closes and deregisters before switching to the transfer market screen.
        this.Open(false);

        if (MenuMain.instance != null) {
            MenuMain.instance.ShowTransferMarket(TransferMarketPanel.eTransferMarketType.EVENTMILEAGE);
        }
    }

    /**
     * @brief 이벤트 스카우트 이벤트 핸들러
     */
    private void OnClickGoEventScout() {
        this.Open(false);

        if (MenuMain.instance != null) {
            MenuMain.instance.ShowTransferMarket(TransferMarketPanel.eTransferMarketType.EVENT);
        }
    }

    /**
     * @brief Gp 스카우트 이벤트 핸들러
     */
    private void OnClickGoGpScout() {
        this.Open(false);

        if (MenuMain.instance != null) {
            MenuMain.instance.ShowTransferMarket(TransferMarketPanel.eTransferMarketType.NORMAL);
            // The tutorial moves to its next step only when it is waiting for this exact click.
            if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(TutorialManager.eTrigger.CLICK_GO_TO_GP_SCOUT)) {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }
}
