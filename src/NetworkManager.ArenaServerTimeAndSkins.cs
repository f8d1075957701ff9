/*
 * Handles server replies for arena and Hope matches, club battles, store packages, VIP store,
 * character chain missions, skins, recall, maintenance notices and club lists, and keeps the
 * client's offset from server time. Most handlers copy message fields into singleton managers,
 * then refresh whichever UI (MenuMain, its store box, CardInfoPopup, battle states) is currently
 * alive, with null or active checks before each call. Handlers that take attachedInfoStartOffset
 * read msg.count fixed-size records out of m_RecvBuf, the i-th one starting at the offset plus i
 * times the record size. SetServerTime stores the offset that GetNowServerTime later adds to the
 * local clock, and both the server-date and recall handlers refresh it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

#pragma warning disable 0108

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
    /// <summary>
    /// Clears MatchManager's send-fail state first, so even a replay result (error_code 3) that
    /// returns early still ends the pending completion. The reward popup is queued only outside the
    /// tutorial, with the main menu loaded and no play-start content pending.
    /// </summary>
    void OnRecv_SC_ArenaMatchComplete(SC_ArenaMatchComplete msg)
    {
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        // don't save awarded data when it is replay match.
        if (msg.error_code == 3)
            return;

        // A fresh message is built and only the seven reward and result fields are copied into it,
        // so any other field of the stored message keeps its default value rather than the
        // received one.
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg = new SC_ArenaMatchComplete();
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp = msg.earn_exp;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gp = msg.earn_gp;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gold = msg.earn_gold;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.gold_plus = msg.gold_plus;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.exp_plus = msg.exp_plus;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.error_code = msg.error_code;
        Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.result = msg.result;

        if (!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() && MenuMain.instance != null && Singleton<MatchManager>.Instance.m_PlayStartContent == eCONTENT.NOTHING)
        {
            GameObject rewardUI = MenuMain.instance.CreateMainMatchRewardPopup();
            rewardUI.GetComponent<MainMatchRewardPopup>().SetMatchComplete(msg);
            // The popup goes into MainDirectShowPopupManager's queue at the MATCH_REWARD slot, and
            // PlayShowPopup then starts showing the queue.
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(rewardUI, (int)MainDirectShowPopupManager.ePopupIndex.MATCH_REWARD);
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
        }
    }

    void OnRecv_SC_ArenaRefresh(SC_ArenaRefresh msg)
    {
    }

    void OnRecv_SC_ArenaDummyLoad(SC_ArenaDummyLoad msg)
    {
        // client_checksum acts as a step flag here: 0 ends the dummy load, 1 asks for another
        // round, and any other value does nothing.
        if (msg.client_checksum == 0) // end
        {
            if (msg.error_code == 0) // success
            {
                Singleton<MatchManager>.Instance.SendCompleteFailMsgGalaxyArena();
            }
            else // failure
            {
                Singleton<MatchManager>.Instance.SendCompleteFailMsgGalaxyArenaLose();
            }
        }
        else if (msg.client_checksum == 1) // normal continue
        {
            // Started by name, so the coroutine must be a method called ReSendMsgCoroutine on this
            // behaviour, and it can only be stopped by that same string.
            StartCoroutine("ReSendMsgCoroutine");
        }
    }

    void OnRecv_SC_Club_Pvp_Match_Start(SC_Club_Pvp_Match_Start msg) // 클럽전 게임시작 응답
    {
        // Any nonzero result shows the club-war error notice and skips the game start.
        if (msg.result != 0)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_info_war_title", "ui_battleresult_love_error", null, null, false);
            return;
        }

        if (MenuMain.instance.teamformationView != null)
            MenuMain.instance.teamformationView.OnGameStart();
    }

    void OnRecv_SC_Club_Pvp_Match_Complete(SC_Club_Pvp_Match_Complete msg) // 클럽전 게임종료
    {
        // Only the pending send-fail state is reset on club match completion; no reward data is
        // stored here.
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();
    }

    void OnRecv_SC_Profile_LeaderBoard(SC_Profile_LeaderBoard msg)
    {
        // Both checks run on their own, so a player signed in to both services submits the same
        // value, msg.value[0], to each leaderboard.
        if (SingletonBehaviour<GooglePlayManager>.Instance.getGooglePlayServiceSigned())
        {
            SingletonBehaviour<GooglePlayManager>.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_LEADERBOARD, GooglePlayManager.LEADERBOARD_ID, msg.value[0]);
        }
        if (SingletonBehaviour<GameCenterManager>.Instance.IsGameCenterSigned())
        {
            SingletonBehaviour<GameCenterManager>.Instance.SetLeaderBoard(GameCenterManager.LEADERBOARD_ID, msg.value[0]);
        }
    }

    void OnRecv_SC_GC_Change_Value(SC_GC_Change_Value msg)
    {
        SingletonBehaviour<GooglePlayManager>.Instance.OnEvent(msg.type, msg.value);
    }

    void OnRecv_SC_GC_Complete(SC_GC_Complete msg)
    {
        Debug.Log(string.Format("SC_GC_Complete result - {0}", msg.result));
    }

    void OnRecv_SC_Maintenance(SC_Maintenance msg)
    {
        // DontDestroyOnLoad keeps the notice alive across scene loads, which is why an older one
        // may still sit under the anchor.
        GameObject maintenanceItem = Instantiate(Resources.Load("Prefab/Main/MaintenanceItem")) as GameObject;
        DontDestroyOnLoad(maintenanceItem);

        // Only the first active UIAnchor is used. With none, the item stays at the scene root with
        // its prefab transform.
        UIAnchor[] anchor = NGUITools.FindActive<UIAnchor>();
        if (anchor != null && anchor.Length > 0)
        {
            // The search runs before the new item is parented, so it can only find a previously
            // shown notice, not the one just created. Destroy removes it at the end of the frame.
            CMaintenanceItem cmaintenance = anchor[0].transform.GetComponentInChildren<CMaintenanceItem>(); ;
            if ( cmaintenance != null )
            {
                GameObject.Destroy(cmaintenance.gameObject);
            }

            maintenanceItem.transform.parent = anchor[0].transform;
            // Places the notice at local (0, 400, -240) under the anchor, since Vector3.back is
            // (0, 0, -1).
            maintenanceItem.transform.localPosition = Vector3.up * 400 + Vector3.back * 240;
            maintenanceItem.transform.localScale = Vector3.one;
        }

        maintenanceItem.GetComponent<CMaintenanceItem>().SetMaintenance(msg);
    }

    /// <summary>
    /// The offset argument is not read. Success forwards the result to the upgrade tab when it
    /// exists, and every other error code shows one generic failure notice.
    /// </summary>
    void OnRecv_SC_SpecialEnchant(SC_SpecialEnchant msg, int attachedInfoStartOffset_ignore)
    {
        if (msg.error_code == (ushort)EnchantResult.Success)
        {
            if (UpgradeTap.Instance != null)
                UpgradeTap.Instance.OnRecvUpgrade(msg);
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_guide_special_training_fail_title", "ui_guide_special_training_fail", null, null, false);
        }
    }

    // login
    void OnRecv_SC_DefaultPackage(SC_DefaultPackage msg)
    {
        // Only package data is cleared before the loop, so slots missing from this message leave
        // nothing stale behind.
        Singleton<CashPriceManager>.Instance.ClearOnlyPackage();

        int iPackageID = 0;
        bool isMonthlyPackageExist = false;
        bool isDailyPackageExist = false;

        // package, remain_time and package_remain_buy_cnt are parallel arrays read at the same
        // index, and a zero ID marks an empty slot. End times are local now plus the remaining
        // seconds.
        for (int i = 0; i < msg.package.Length; i++)
        {
            iPackageID = msg.package[i];
            if (iPackageID == 0)
                continue;

            // The release check comes first and needs a positive remaining count. A release ID
            // with count 0 falls through to the later checks instead.
            if (MsgBoxReleasePackage.IsReleasePackage(iPackageID) && msg.package_remain_buy_cnt[i] > 0)
            {
                Singleton<CashPriceManager>.Instance.ReleasePackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.ReleasePackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                Singleton<CashPriceManager>.Instance.ReleasePackageRemainCnt = msg.package_remain_buy_cnt[i];
            }
            else if (iPackageID == 12)
            {
                Singleton<CashPriceManager>.Instance.OneYearPackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.OneYearPackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt = msg.package_remain_buy_cnt[i];
            }
            else if (isMonthlyPackageExist == false && MsgBoxMonthlyPackage.IsMonthlyPackage(iPackageID))
            {
                Singleton<CashPriceManager>.Instance.MonthlyPackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.MonthlyPackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                Singleton<CashPriceManager>.Instance.MonthlyPackageRemainCnt = msg.package_remain_buy_cnt[i];

                isMonthlyPackageExist = true;
            }
            else if (iPackageID == 1)
            {
                Singleton<CashPriceManager>.Instance.BonusPackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.BonusPackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt = msg.package_remain_buy_cnt[i];
            }
            else if (iPackageID == 13)
            {
                Singleton<CashPriceManager>.Instance.ThirtyDaysPackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                // Stores the remaining buy count minus one, so a count of 5 gives a day value of
                // 4.
                Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay = msg.package_remain_buy_cnt[i] - 1;
            }
            else if (isDailyPackageExist == false && !Singleton<OptionManager>.Instance.IsReviewServer && MsgBoxDailyPackage.IsDailyPackage(iPackageID))
            {
                Singleton<CashPriceManager>.Instance.DailyPackageID = iPackageID;
                Singleton<CashPriceManager>.Instance.DailyPackageEndTime = System.DateTime.Now.AddSeconds(msg.remain_time[i]);
                Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt = msg.package_remain_buy_cnt[i];

                isDailyPackageExist = true;
            }
        }

        if (Singleton<OptionManager>.Instance.IsReviewServer)
        {
            int iSuperbPackageIndex = -1;
            int iLegendPackageIndex = -1;
            int iPowerupPackageIndex = -1;
            // Records the first index of each of the three review packages. Because the tests are
            // else-if, one slot counts toward at most one of them.
            for (int i = 0; i < msg.package.Length; i++)
            {
                if (msg.package[i] == (int)PackageID.PACKAGE_SUPERB && iSuperbPackageIndex == -1)
                    iSuperbPackageIndex = i;
                else if (msg.package[i] == (int)PackageID.PACKAGE_LEGEND && iLegendPackageIndex == -1)
                    iLegendPackageIndex = i;
                else if (msg.package[i] == (int)PackageID.PACKAGE_POWERUP && iPowerupPackageIndex == -1)
                    iPowerupPackageIndex = i;
            }

            if (iSuperbPackageIndex != -1)
            {
                Singleton<CashPriceManager>.Instance.SuperbPackageID_ForReview = msg.package[iSuperbPackageIndex];
                Singleton<CashPriceManager>.Instance.SuperbPackageEndTime_ForReview = System.DateTime.Now.AddSeconds(msg.remain_time[iSuperbPackageIndex]);
                Singleton<CashPriceManager>.Instance.SuperbPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[iSuperbPackageIndex];
            }

            if (iLegendPackageIndex != -1)
            {
                Singleton<CashPriceManager>.Instance.LegendPackageID_ForReview = msg.package[iLegendPackageIndex];
                Singleton<CashPriceManager>.Instance.LegendPackageEndTime_ForReview = System.DateTime.Now.AddSeconds(msg.remain_time[iLegendPackageIndex]);
                Singleton<CashPriceManager>.Instance.LegendPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[iLegendPackageIndex];
            }

            if (iPowerupPackageIndex != -1)
            {
                Singleton<CashPriceManager>.Instance.PowerupPackageID_ForReview = msg.package[iPowerupPackageIndex];
                Singleton<CashPriceManager>.Instance.PowerupPackageEndTime_ForReview = System.DateTime.Now.AddSeconds(msg.remain_time[iPowerupPackageIndex]);
                Singleton<CashPriceManager>.Instance.PowerupPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[iPowerupPackageIndex];
            }
        }

        if (MenuMain.instance != null)
        {
            // The two package notices are refreshed only when the main page is showing.
            if (MenuMain.instance.CurPage == eMAINPAGE.MAIN)
            {
                MenuMain.instance.PackageNotice.Refresh();
                MenuMain.instance.ThirtyDaysPackageNotice.Refresh();
            }

            // Updates the release-package box only while it is visible, the stored release ID is
            // RELEASE_PACK_2_ID and the box still shows a different package.
            if (MenuMain.instance.MsgBoxReleasePackage != null && MenuMain.instance.MsgBoxReleasePackage.gameObject.activeSelf == true
                && Singleton<CashPriceManager>.Instance.ReleasePackageID == MsgBoxReleasePackage.RELEASE_PACK_2_ID && MenuMain.instance.MsgBoxReleasePackage.PackageID != Singleton<CashPriceManager>.Instance.ReleasePackageID)
            {
                MenuMain.instance.MsgBoxReleasePackage.UpdateDataSafe(Singleton<CashPriceManager>.Instance.ReleasePackageID, Singleton<CashPriceManager>.Instance.ReleasePackageEndTime);
            }
        }

        // Set from this message on every call, so a missing or different value clears an earlier
        // true.
        Singleton<CashPriceManager>.Instance.IsBonusPackageFirstPurchase = msg.bonus_package_first_buy == 1;
    }

    /// <summary>
    /// Keeps the difference between server and local time. For example, server 12:00:45 against
    /// local 12:00:00 stores +45 s, while a 20 s gap is treated as no gap. The DateTime constructor
    /// throws ArgumentOutOfRangeException for impossible field values.
    /// </summary>
    public void SetServerTime(short year, short month, short day, short hour, short minute, short second)
    {
        m_ServerTime = new DateTime(year, month, day, hour, minute, second);
        m_ServerTimeSpan = m_ServerTime - System.DateTime.Now;
        if (Math.Abs(m_ServerTimeSpan.TotalSeconds) < 30) // 30초 미만 차이면 서버와 시간동기화 하지 않음.
        {
            // m_ServerTime is a snapshot taken at this moment and does not advance; current server
            // time comes from GetNowServerTime.
            m_ServerTime = DateTime.Now;
            m_ServerTimeSpan = TimeSpan.Zero;
        }
    }

    /// <summary>
    /// Adds the stored offset to the current local clock, so with a +45 s offset a local 13:00:00
    /// reads as 13:00:45. It returns local time unchanged whenever SetServerTime zeroed the offset.
    /// </summary>
    public DateTime GetNowServerTime()
    {
        DateTime dtNow = System.DateTime.Now;
        dtNow = dtNow.AddSeconds(m_ServerTimeSpan.TotalSeconds);

        return dtNow;
    }

    void OnRecv_SC_ServerDate(SC_ServerDate msg, int attachedInfoStartOffset)
    {
        SetServerTime(msg.year, msg.month, msg.day, msg.hour, msg.minute, msg.second);

        // list_num picks the schedule type. RemoveEventDateInfo is called for that type before the
        // loop appends this message's records.
        SingletonBehaviour<PlayerAssetManager>.Instance.RemoveEventDateInfo((eSCHEDULE)msg.list_num);
        int nBasicEventDateSize = CNetConverter.GetSize<BasicEventDate>();

        for (int i = 0; i < msg.count; i++)
        {
            // Each record starts at offset plus i times the record size. With a size of 40 and an
            // offset of 100, the third record (i = 2) starts at byte 180.
            BasicEventDate eventDate = CNetConverter.ByteArrayToObject<BasicEventDate>(m_RecvBuf, attachedInfoStartOffset + i * nBasicEventDateSize);
            EventDate info = new EventDate();
            info.EventDateInfo = eventDate;
            // Start and end strings are trimmed at their terminating null before being converted
            // with Util.GetDateTimeByServer.
            info.StartTime = Util.GetDateTimeByServer(Util.GetStringTrimNull(eventDate.start_date, 0));
            info.EndTime = Util.GetDateTimeByServer(Util.GetStringTrimNull(eventDate.end_date, 0));

            SingletonBehaviour<PlayerAssetManager>.Instance.EventDateList.Add(info);
        }

        // Only the gold-sale and name-change cooldown schedules notify the open store box; other
        // schedule types only update the list.
        switch ((eSCHEDULE)msg.list_num)
        {
            case eSCHEDULE.GOLDSALE:
                 if(MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
                    MenuMain.instance.MsgBoxMainStore.OnConfirmActivateGold();
                break;
            case eSCHEDULE.CHANGE_NAME_COOLTIME:
                if (MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
                    MenuMain.instance.MsgBoxMainStore.OnConfirmActivateFunction();
                break;
        }
    }

    void OnRecv_SC_BuyVipStore(SC_BuyVipStore msg)
    {
        // Every branch acts only while the main store box is open. Otherwise the result is dropped
        // with no feedback.
        if (msg.error_code == (ushort)eERR.NO_ERROR)
        {
            if (MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
            {
                Vipstore vipItem = SingletonBehaviour<DBManager>.Instance.GetVipStore(msg.vip_category_id);
                // Non-buff items play an acquisition animation: selection_type 0 builds a
                // one-count card with the selected goods ID, 1 shows the matching item as a stone,
                // and other values show nothing.
                if (vipItem.Vip_type != eVipType.buffitem)
                {
                    if (msg.selection_type == 0)
                    {
                        MenuMain.instance.MsgBoxMainStore.m_ShowEffect.StartCardAni(new InvenCard(0, msg.selection_goods_id, 1, (byte)0, 0, 0, 0, 0, 0, 0, null, null), null);
                    }
                    else if (msg.selection_type == 1)
                    {
                        MenuMain.instance.MsgBoxMainStore.m_ShowEffect.StartStoneAni(SingletonBehaviour<DBManager>.Instance.GetItem(msg.selection_goods_id), null);
                    }
                }
                else
                {
                    // Buff items get a completion notice and the cash-shop sound instead of an
                    // animation.
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_event_premium_complete_title", "ui_cashshop_vipsotre_done_info", null, null, false);
                    CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
                }

                // Runs for buff and non-buff items alike, so the store reflects the purchase
                // either way.
                MenuMain.instance.MsgBoxMainStore.RefreshContents();
            }
        }
        else if (msg.error_code == (ushort)eERR.NOT_ENOUGH_COUNT) // 진화석이 충분하지 않은 경우
        {
            if (MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
            {
                MenuMain.instance.MsgBoxMainStore.OpenVipStoreStoneShortagePopup();
            }
        }
        else // 잘못된 접근
        {
            if (MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
            {
                // Every error other than NO_ERROR and NOT_ENOUGH_COUNT falls into this generic
                // error popup.
                MenuMain.instance.MsgBoxMainStore.OpenVipStoreErrorPopup();
            }
        }
        return;
    }

    /// <summary>
    /// Sends an empty buyable-count request. The reply is handled by OnRecv_SC_VipStoreBuyable.
    /// </summary>
    public void ReqVipStoreBuyable()
    {
        CS_VipStoreBuyable msg = new CS_VipStoreBuyable();

        ReqSendMsg(msg);
    }

    void OnRecv_SC_VipStoreBuyable(SC_VipStoreBuyable msg, int attachedInfoStartOffset)
    {
        // Reset time is local now plus the seconds the server reports remain.
        Singleton<CashPriceManager>.Instance.VipStoreResetTime = System.DateTime.Now.AddSeconds(msg.remain_reset_time);

        // The dictionary is emptied and rebuilt from this message, so categories not listed lose
        // their counts. A repeated category_id keeps the last count read.
        Singleton<CashPriceManager>.Instance.VipRemainBuyableCntDic.Clear();
        int nVipStoreBuyableSize = CNetConverter.GetSize<VipStoreBuyable>();
        for (int i = 0; i < msg.count; i++)
        {
            VipStoreBuyable buyableInfo = CNetConverter.ByteArrayToObject<VipStoreBuyable>(m_RecvBuf, attachedInfoStartOffset + i * nVipStoreBuyableSize);
            Singleton<CashPriceManager>.Instance.VipRemainBuyableCntDic[buyableInfo.category_id] = buyableInfo.remain_buyable_count;
        }

        if (MenuMain.instance != null && MenuMain.instance.MsgBoxMainStore != null)
        {
            MenuMain.instance.MsgBoxMainStore.OnConfirmActivateDimension();
        }
    }

    void OnRecv_SC_CharacterChain(SC_CharacterChain msg)
    {
        // Non-zero error codes are ignored entirely, including the profile refresh below.
        if (msg.error_code == (ushort)eERR.NO_ERROR)
        {
            if (msg.chain_command == (ushort)eCHAINCOMMAND.STAGE_START)
            {
                // STAGE_START replaces the tracked mission with this card, value and position, and
                // re-enables the start button if the card popup is open.
                Singleton<CharChainManager>.Instance.CurChainCharBaseID = msg.card_base_id;
                Singleton<CharChainManager>.Instance.CurChainValue = msg.mission_value;
                Singleton<CharChainManager>.Instance.CurChainPosition = msg.chain_position;

                if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
                {
                    CardInfoPopup.Instance.m_CharChainPopup.RefreshStartBtn(true);
                }
            }
            else if (msg.chain_command == (ushort)eCHAINCOMMAND.STAGE_INFO)
            {
                // Progress updates apply only to the mission currently tracked, matched on both
                // card base ID and chain position.
                if (Singleton<CharChainManager>.Instance.CurChainCharBaseID == msg.card_base_id && Singleton<CharChainManager>.Instance.CurChainPosition == msg.chain_position)
                {
                    Singleton<CharChainManager>.Instance.CurChainValue = msg.mission_value;
                }
            }
            else if (msg.chain_command == (ushort)eCHAINCOMMAND.STAGE_COMPLETE)
            {
                if (Singleton<CharChainManager>.Instance.CurChainCharBaseID == msg.card_base_id && Singleton<CharChainManager>.Instance.CurChainPosition == msg.chain_position)
                {
                    AchievementClear achievementClear = new AchievementClear();
                    achievementClear.MissionId = msg.card_base_id;
                    achievementClear.MissionIndex = msg.chain_position;
                    achievementClear.CharChainMissionInfo = Singleton<CharChainManager>.Instance.CurChainMissionInfo;
                    // The clear record is queued in MissionRewardManager, using the mission info
                    // still held by CharChainManager.
                    Singleton<MissionRewardManager>.Instance.MissionIdList.Add(achievementClear);

                    // 연쇄미션 CurCount(CharChainValue) 초기화.
                    Singleton<CharChainManager>.Instance.CurChainCharBaseID = 0;
                    // Resets the current character and count before the collection update. The
                    // position is kept until after SetData, which reads it.
                    Singleton<CharChainManager>.Instance.CurChainValue = 0;

                    // 성공 시 컬렉션 정보 업데이트.
                    Singleton<CharChainManager>.Instance.SetData(msg.card_base_id, Singleton<CharChainManager>.Instance.CurChainPosition, true);

                    // Cleared only after SetData, because SetData takes CurChainPosition as its
                    // position argument.
                    Singleton<CharChainManager>.Instance.CurChainPosition = 0;

                    // 전체 클리어 여부 Msg 보내기.
                    if (Singleton<CharChainManager>.Instance.IsFullCompleted(msg.card_base_id))
                    {
                        // A second, separate record flags that every stage of this character's
                        // chain is done.
                        achievementClear = new AchievementClear();
                        achievementClear.bCharChainFullCompleted = true;
                        Singleton<MissionRewardManager>.Instance.MissionIdList.Add(achievementClear);
                    }
                }
            }

            // Profile SubScene refresh.
            if (SubSceneManager.Instance != null)
            {
                // Runs after every error-free chain message, including progress updates for a
                // mission that is not tracked.
                SubScene_Profile profileSubScene = ((SubScene_Profile)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PROFILE));

                if (profileSubScene != null)
                {
                    profileSubScene.UpdateProfileChainInfo();
                }
            }
        }
    }

    void OnRecv_SC_CharacterChainList(SC_CharacterChainList msg, int attachedInfoStartOffset)
    {
        // The manager is cleared and refilled, so the list replaces earlier completed-chain data
        // rather than adding to it.
        Singleton<CharChainManager>.Instance.Clear();
        int nTeamSize = CNetConverter.GetSize<BasicCompletedCharChain>();
        for (int i = 0; i < msg.complete_mission_cnt; i++)
        {
            BasicCompletedCharChain basicCompletedCharChain = CNetConverter.ByteArrayToObject<BasicCompletedCharChain>(m_RecvBuf, attachedInfoStartOffset + i * nTeamSize);

            Singleton<CharChainManager>.Instance.SetData(ref basicCompletedCharChain);
        }
    }

    void OnRecv_SC_MiniCollection(SC_MiniCollection msg)
    {
        if (msg.error_code == (ushort)eERR.NO_ERROR)
        {
            if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
            {
                // Mini-collection data is shown only if the card info popup is open and active;
                // otherwise it is discarded.
                CardInfoPopup.Instance.m_CharChainPopup.Open(msg);
            }
        }
    }

    void OnRecv_SC_QuietReward(SC_QuietReward msg)
    {
        // The return event's day (0: none), which the quiet daily popup shows.
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin = msg.turn;
    }

    void OnRecv_SC_Hope_Start(SC_Hope_Start msg)
    {
        // A negative match_id shows the season-end notice. Otherwise the battle rewards are reset
        // to five empty entries per array.
        if (msg.match_id < 0)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "", "ui_arena_season_clear_end", null, null, false);
        }
        else
        {
            Singleton<BattleInfo>.Instance.SetBattleRewardID(new byte[5]{ 0, 0, 0, 0, 0 }, new int[5]{ 0, 0, 0, 0, 0 },
                                                             new byte[5]{ 0, 0, 0, 0, 0 }, new byte[5] { 0, 0, 0, 0, 0 }, new byte[5] { 0, 0, 0, 0, 0 },
                                                             new byte[5] { 0, 0, 0, 0, 0 }, 0);
        }
    
        // Runs on both branches above, so the game-start call is made even after the season-end
        // notice.
        if (MenuMain.instance != null)
        {
            MenuMain.instance.teamformationView.OnGameStart();
        }
        else if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
        {
            // Outside the main menu, only the battle scene's play-again state is told that the
            // start succeeded.
            BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>().OnGameStartSuccess();
        }
    }

    void OnRecv_SC_Hope_Fail(SC_Hope_Fail msg)
    {
        Debug.Log(msg.err_code);

        // Only lobby matches reset MatchManager's pending send-fail state.
        if (msg.type == (int)eMatchType.LOBBY)
        {
            Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();
        }

        if (MsgBoxManager.Instance != null && msg.err_code == 100)
        {
            // With error 100 and a message box manager, the player must confirm a notice, which
            // then runs GoBackToColoExtScene.
            MsgBoxManager.Instance.MsgBoxNotice.Open(GoBackToColoExtScene, "ui_n_error_enter_title", "ui_trial_colosseum_start_fail", null, null, false);
        }
        else if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE && msg.type == (int)eMatchType.LOBBY && msg.err_code == 100)
        {
            BattleSceneManager.Instance.GetComponent<BattleState_StageEnd>().HopeFail(msg);
        }
        else if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
        {
            // Any other failure in the battle scene goes to the play-again state.
            BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>().OnGameStartFail(msg);
        }
    }

    void GoBackToColoExtScene()
    {
        if(MenuMain.instance != null)
        {
            MenuMain.instance.teamformationView.setCloseSafe();
            MenuMain.instance.subContentsMenuBg.SetActive(true);

            // CurGameList is registered for SC_HOPE_INFO before the requests are sent, so the
            // reply below reaches it.
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, MenuMain.instance.CurGameList);

            // 갱신 요청.
            CS_ColosseumInfo msg_ColosseumInfo = new CS_ColosseumInfo();
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg_ColosseumInfo);
            CS_Hope_Info msg_HopeInfo = new CS_Hope_Info();
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg_HopeInfo);

            // Reopens the extended colosseum game list after the formation view is closed.
            MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUMEXT);
        }
    }

    /// <summary>
    /// Same flow as the arena completion handler, but the whole message is stored as received and
    /// the friend count is updated from it.
    /// </summary>
    public void OnRecv_SC_Hope_Complete(SC_Hope_Complete msg)
    {
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        Singleton<ColosseumExtManager>.Instance.CompleteMsg = msg;
        Singleton<FriendListManager>.Instance.SetFriendCnt(msg.friend_cnt);

        if(!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() && MenuMain.instance != null && Singleton<MatchManager>.Instance.m_PlayStartContent == eCONTENT.NOTHING)
        {
            GameObject rewardUI = MenuMain.instance.CreateMainMatchRewardPopup();
            rewardUI.GetComponent<MainMatchRewardPopup>().SetMatchComplete(msg);
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(rewardUI, (int)MainDirectShowPopupManager.ePopupIndex.MATCH_REWARD);
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
        }
    }

    void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
    {
        Singleton<ColosseumExtManager>.Instance.SetColosseumInfo(msg);
    }

    void OnRecv_SC_System_Channel_Message(SC_System_Channel_Message msg, int attachedInfoStartOffset)
    {
        // get 0 reads one BasicItemInfo at the offset, and any other value reads one BasicCardEx.
        // Either way the record is forwarded to the chat server with the same nickname and fields.
        if(msg.get == 0) // 아이템 획득
        {
            CS_System_Channel_Message_Item systemChannel = new CS_System_Channel_Message_Item();
            // Copies the full nickname array length, so the outgoing nickname buffer must be at
            // least that long.
            CNetConverter.ByteCopy(msg.nickname, systemChannel.nickname, msg.nickname.Length);
            systemChannel.get = msg.get;
            systemChannel.get_type = msg.get_type;
            systemChannel.param = msg.param;
            systemChannel.item = CNetConverter.ByteArrayToObject<BasicItemInfo>(m_RecvBuf, attachedInfoStartOffset);
            SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(systemChannel);
        }
        else // 카드 획득
        {
            CS_System_Channel_Message_Card systemChannel = new CS_System_Channel_Message_Card();
            CNetConverter.ByteCopy(msg.nickname, systemChannel.nickname, msg.nickname.Length);
            systemChannel.get = msg.get;
            systemChannel.get_type = msg.get_type;
            systemChannel.param = msg.param;
            systemChannel.item = CNetConverter.ByteArrayToObject<BasicCardEx>(m_RecvBuf, attachedInfoStartOffset);
            SingletonBehaviour<ChatNetworkManager>.Instance.ReqSendMsg(systemChannel);
        }
    }

    void OnRecv_SC_AllEquipedSkinData(SC_AllEquipedSkinData msg, int attachedInfoStartOffset)
    {
        // All equipped-skin data is cleared and rebuilt from this message's records.
        Singleton<CharSkinManager>.Instance.Clear();
        int skinInfoSize = CNetConverter.GetSize<BasicEquipedSkinInfo>();
        for (int i = 0; i < msg.count; i++)
        {
            BasicEquipedSkinInfo skinInfoInOneItem = CNetConverter.ByteArrayToObject<BasicEquipedSkinInfo>(m_RecvBuf, attachedInfoStartOffset + i * skinInfoSize);
            Singleton<CharSkinManager>.Instance.AddInfo(ref skinInfoInOneItem);
        }
    }

    void OnRecv_SC_OpenSkin(SC_OpenSkin msg)
    {
        // Adds one opened skin without clearing, unlike the full reload above.
        Singleton<CharSkinManager>.Instance.AddInfo(ref msg.info);
    }

    void OnRecv_SC_SkinInfo(SC_SkinInfo msg)
    {
        Singleton<CharSkinManager>.Instance.OnRcvSkinInfo(msg);
    }

    void OnRecv_SC_BuySkin(SC_BuySkin msg)
    {
        Singleton<CharSkinManager>.Instance.OnRecvBuySkin(msg);
    }

    void OnRecv_SC_BuySkin_Package(SC_BuySkin_Package msg)
    {
        Singleton<CharSkinManager>.Instance.OnRecvBuySkinPackage(msg);
    }

    void OnRecv_SC_EquipSkin(SC_EquipSkin msg)
    {
        Singleton<CharSkinManager>.Instance.OnRecvEquipSkin(msg);
    }

    void OnRecv_SC_RecallInfo(SC_RecallInfo msg, int attachedInfoStartOffset)
    {
        // Recall info also refreshes the server-time offset before the recall list is rebuilt.
        SetServerTime(msg.year, msg.month, msg.day, msg.hour, msg.minute, msg.second);

        Singleton<RecallManager>.Instance.Clear();
        if (msg.count > 0)
        {
            int recallIdSize = CNetConverter.GetSize<BasicRecallInfo>();
            for (int i = 0; i < msg.count; i++)
            {
                BasicRecallInfo recallInfo = CNetConverter.ByteArrayToObject<BasicRecallInfo>(m_RecvBuf, attachedInfoStartOffset + i * recallIdSize);
                Singleton<RecallManager>.Instance.AddData(ref recallInfo);
            }
        }
    }

    void OnRecv_SC_New_RecallUpdate(SC_New_RecallUpdate msg, int attachedInfoStartOffset)
    {
        // The open recall box gets the result first, before the error code is checked.
        if (MenuMain.instance != null && MenuMain.instance.MsgBoxRecall != null && MenuMain.instance.MsgBoxRecall.gameObject.activeSelf)
        {
            MenuMain.instance.MsgBoxRecall.OnRecvRecallUpdate(msg);
        }

        if (msg.error_code == 0)
        {
            int shortRecallDataSize = CNetConverter.GetSize<ShortRecall_Info>();
            InvenCard cardData = null;
            for (int i = 0; i < msg.count; i++)
            {
                ShortRecall_Info recallData = CNetConverter.ByteArrayToObject<ShortRecall_Info>(m_RecvBuf, attachedInfoStartOffset + i * shortRecallDataSize);
                // Cards are matched by inventory serial ID, and serials not in the inventory are
                // skipped.
                cardData = Singleton<Inventory>.Instance.GetCard(recallData.inven_sid);

                if (cardData != null)
                {
                    // The card takes the recall's target ID and the message's creation date, and
                    // is marked new for the UI.
                    cardData.ID = recallData.target_id;
                    cardData.CreateDate = msg.create_date;

                    // 소환되어 ID가 변경되기 때문에 마스터에 귀속되어 있는 스페셜라이제이션 정보 초기화 (서버와 싱크)
                    cardData.ResetSpecializeLv();
                    cardData.Lv = cardData.Lv;

                    cardData.IsNew = true;
                }
            }
        }
    }

    void OnRecv_SC_Club_Recommend_List(SC_Club_Recommend_List msg, int attachedInfoStartOffset)
    {
        // Each BasicClubOther record is converted to a BasicClub. The list is built even when no
        // club panel exists to receive it.
        int basicClubOtherSize = CNetConverter.GetSize<BasicClubOther>();
        List<BasicClub> clubList = new List<BasicClub>();
        for (int i = 0; i < msg.count; ++i)
        {
            BasicClubOther clubOther = CNetConverter.ByteArrayToObject<BasicClubOther>(m_RecvBuf, attachedInfoStartOffset + i * basicClubOtherSize);
            clubList.Add(((BasicClubOther)clubOther).ToBasicClub());
        }

        if (ClubMainPanel.Instance != null)
            ClubMainPanel.Instance.OpenClubList(clubList);
    }

    void OnRecv_SC_Club_Join_List(SC_Club_Join_List msg, int attachedInfoStartOffset)
    {
        // Same parsing as the recommend list, but the result goes to the panel's joined-club list.
        int basicClubOtherSize = CNetConverter.GetSize<BasicClubOther>();
        List<BasicClub> clubList = new List<BasicClub>();
        for (int i = 0; i < msg.count; ++i)
        {
            BasicClubOther clubOther = CNetConverter.ByteArrayToObject<BasicClubOther>(m_RecvBuf, attachedInfoStartOffset + i * basicClubOtherSize);
            clubList.Add(((BasicClubOther)clubOther).ToBasicClub());
        }

        if (ClubMainPanel.Instance != null)
            ClubMainPanel.Instance.SetJoinClubList(clubList);
    }
}
