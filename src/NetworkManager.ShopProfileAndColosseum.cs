/*
 * Handles server replies for shop purchases, card and item-box expansion, the monthly package,
 * profile, collection, tutorial, colosseum, sponsor missions and gacha pages, as partial methods
 * of the network manager. Each OnRecv handler takes a decoded message and writes its values into
 * shared singletons such as PlayerAssetManager, ColosseumManager, SponsorManager, or into
 * GachaScenePanel's static fields. It then refreshes the UI or opens a popup if that UI object
 * currently exists. Handlers that take attachedInfoStartOffset also read variable-length data from
 * the shared receive buffer m_RecvBuf, starting at that offset. Many UI steps sit behind Unity
 * null checks, so the same message can be handled differently in the main scene and in battle.
 */
using UnityEngine;
using System;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
  /// <summary>
  /// Shows a notice for the shop quest-match reply. Result 0 shows the completion text and, when
  /// chapter_id and match_id are both nonzero, records match_id in MatchManager's setQuestMatchs.
  /// Results 6, 4 and 7 each pick their own message key, and any other result shows nothing.
  /// </summary>
  private void OnRecv_SC_ShopMatch(SC_ShopMatch msg)
  {
    if (msg.result == 0)
    {
      MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_quest_complete_title", "ui_cashshop_quest_complete", null, null, false);
      if (msg.chapter_id != 0 && msg.match_id != 0)
        Singleton<MatchManager>.Instance.setQuestMatchs.Add(msg.match_id);
    }
    else if (msg.result == 6)
      MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_quest_complete_title", "ui_cashshop_quest_excess", null, null, false);
    else if (msg.result == 4)
      MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_quest_complete_title", "ui_cashshop_gold_fail", null, null, false);
    else if (msg.result == 7)
      MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_quest_complete_title", "ui_cashshop_quest_reject", null, null, false);
    // The store panel is refreshed for every result whenever the main menu exists, including
    // results that showed no message.
    if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
      MenuMain.instance.MsgBoxMainStore.RefreshContentsSafe();
  }

  /// <summary>
  /// Maps result to a message key: 0 is success with a sound, 1 is failure, 2 is shortage. Any
  /// other value leaves messageKey null and takes the non-shortage path below. After a shortage it
  /// offers a yes/no prompt; otherwise it shows a notice whose target depends on the loaded scene.
  /// </summary>
  private void OnRecv_SC_ShopST(SC_ShopST msg)
  {
    string titleKey = "ui_cashshop_st_title";
    string messageKey = null;
    bool shortage = false;
    switch (msg.result)
    {
      case 0:
        messageKey = "ui_cashshop_st_complete";
        CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
        break;
      case 1:
        messageKey = "ui_cashshop_st_fail";
        break;
      case 2:
        messageKey = "ui_cashshop_chrono_shortage";
        shortage = true;
        break;
    }
    if (shortage)
    {
      // The yes action reads MenuMain.instance when the user confirms, not when the box opens.
      if ((UnityEngine.Object) MsgBoxManager.Instance != (UnityEngine.Object) null)
      {
        MsgBoxManager.Instance.MsgBoxYN.Open((Action) (() => MenuMain.instance.OpenBuyCashPage()), titleKey, messageKey, (string) null, (string) null, false);
      }
      else
      {
        // With no MsgBoxManager and outside battle, a shortage produces no message at all.
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE)
          return;
        PopupPanelManager.Instance.MsgBoxNotice.Open((Action) null, "ui_transfer_chronostone_shortage_title", "ui_error_limitover_move_st", (string) null, (string) null, false);
      }
    }
    else
    {
      if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
      {
        // Whether BattleState_PlayAgain is attached to the battle scene manager decides whether
        // closing the notice sends a new match start request.
        BattleState_PlayAgain component = BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>();
        if ((UnityEngine.Object) component != (UnityEngine.Object) null)
        {
          // The Action is bound to this component instance, so SendMatchStartMsg runs on it when
          // the notice calls back.
          PopupPanelManager.Instance.MsgBoxNotice.Open(new Action(component.SendMatchStartMsg), titleKey, messageKey, (string) null, (string) null, false);
        }
        else
        {
          PopupPanelManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, messageKey, (string) null, (string) null, false);
          // SetSTBP runs right after the notice opens, not when it closes.
          PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>().SetSTBP();
        }
      }
      else
      {
        if (!((UnityEngine.Object) MsgBoxManager.Instance != (UnityEngine.Object) null))
          return;
        MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, messageKey, (string) null, (string) null, false);
      }
    }
  }

  /// <summary>
  /// Follows the same flow as OnRecv_SC_ShopST. Only the title and message keys differ, plus the
  /// battle shortage text, which uses the _bp key; the success sound key is the same.
  /// </summary>
  private void OnRecv_SC_ShopLP(SC_ShopLP msg)
  {
    string titleKey = "ui_cashshop_lp_title";
    string messageKey = null;
    bool shortage = false;
    switch (msg.result)
    {
      case 0:
        messageKey = "ui_cashshop_lp_complete";
        CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
        break;
      case 1:
        messageKey = "ui_cashshop_lp_fail";
        break;
      case 2:
        messageKey = "ui_cashshop_chrono_shortage";
        shortage = true;
        break;
    }
    if (shortage)
    {
      if ((UnityEngine.Object) MsgBoxManager.Instance != (UnityEngine.Object) null)
      {
        MsgBoxManager.Instance.MsgBoxYN.Open((Action) (() => MenuMain.instance.OpenBuyCashPage()), titleKey, messageKey, (string) null, (string) null, false);
      }
      else
      {
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE)
          return;
        PopupPanelManager.Instance.MsgBoxNotice.Open((Action) null, "ui_transfer_chronostone_shortage_title", "ui_error_limitover_move_bp", (string) null, (string) null, false);
      }
    }
    else
    {
      if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
      {
        BattleState_PlayAgain component = BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>();
        if ((UnityEngine.Object) component != (UnityEngine.Object) null)
        {
          PopupPanelManager.Instance.MsgBoxNotice.Open(new Action(component.SendMatchStartMsg), titleKey, messageKey, (string) null, (string) null, false);
        }
        else
        {
          PopupPanelManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, messageKey, (string) null, (string) null, false);
          PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>().SetSTBP();
        }
      }
      else
      {
        if (!((UnityEngine.Object) MsgBoxManager.Instance != (UnityEngine.Object) null))
          return;
        MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, messageKey, (string) null, (string) null, false);
      }
    }
  }

  /// <summary>
  /// Applies a card inventory expansion reply. On result 0 it saves the old MaxInven, stores the
  /// server limit, adds the difference to ExtendInven, sets cash, builds the message and refreshes
  /// the open UI. Result 1 shows a failure notice and returns early. Result 2 offers to buy more
  /// cash. Other results end in MsgBoxIncResult, which shows old and new capacities and the
  /// absolute card cap.
  /// </summary>
  private void OnRecv_SC_ShopExtendInven(SC_ShopExtendInven msg)
  {
    string titleKey = "ui_cashshop_inn_title";
    string message = null;
    bool shortage = false;
    int oldMaxInven = 0;
    switch (msg.result)
    {
      case 0:
        oldMaxInven = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven = (ushort) msg.limit;
        // The increase is the new server limit minus the capacity held before the update. For
        // example, an old MaxInven of 50 and a limit of 60 give increase = 10, which is added to
        // ExtendInven and shown in the message.
        int increase = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven - oldMaxInven;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ExtendInven += (ushort) increase;
        // remain_cost is written directly as the player's cash balance; nothing is subtracted
        // here.
        SingletonBehaviour<PlayerAssetManager>.Instance.Cash = msg.remain_cost;
        message = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_inn_complete"), increase);
        // If the lodge limit-over box is active, it is reopened, and that takes precedence over
        // the store refresh.
        if ((UnityEngine.Object) MsgBoxLodgeLimitOver.Instance != (UnityEngine.Object) null && MsgBoxLodgeLimitOver.Instance.gameObject.activeSelf)
          MsgBoxLodgeLimitOver.Instance.Open();
        else if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
          MenuMain.instance.MsgBoxMainStore.RefreshContentsSafe();
        CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
        break;
      case 1:
        MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, "ui_cashshop_inn_fail", (string) null, (string) null, false);
        return;
      case 2:
        shortage = true;
        break;
    }
    // A result other than 0, 1 or 2 reaches the result popup with oldMaxInven at 0 and no message
    // text.
    if (shortage)
      MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash(titleKey, "ui_cashshop_chrono_shortage");
    else
      MsgBoxManager.Instance.MsgBoxIncResult.Open((Action) null, "subMenu_shop_04", SingletonBehaviour<DBManager>.Instance.GetText(titleKey), message, oldMaxInven, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven, string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_inn_max"), (object) Singleton<Inventory>.Instance.AbsoluteMaxCardCnt));
  }

  /// <summary>
  /// Same steps as OnRecv_SC_ShopExtendInven, applied to the spirit-stone box. Only MaxItemInven
  /// and cash are updated; unlike the card inventory handler, no extension counter is incremented.
  /// Result 1 shows the over-limit notice and returns, and result 2 offers to buy cash. Any other
  /// result reaches the result popup with oldMaxItemInven at 0 and no message.
  /// </summary>
  private void OnRecv_SC_ShopExtendItemInven(SC_ShopExtendItemInven msg)
  {
    string titleKey = "ui_item_inven_title";
    string message = null;
    bool shortage = false;
    int oldMaxItemInven = 0;
    switch (msg.result)
    {
      case 0:
        oldMaxItemInven = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxItemInven;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxItemInven = (ushort) msg.limit;
        SingletonBehaviour<PlayerAssetManager>.Instance.Cash = msg.remain_cost;
        // The increase is taken after MaxItemInven is overwritten, so it relies on oldMaxItemInven
        // holding the old value. For example, 100 before and a limit of 120 show 20.
        message = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_item_inven_success"), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxItemInven - oldMaxItemInven);
        // An active spirit-stone limit-over box is reopened instead of refreshing the store panel.
        if ((UnityEngine.Object) MsgBoxSpiritStoneLimitOver.Instance != (UnityEngine.Object) null && MsgBoxSpiritStoneLimitOver.Instance.gameObject.activeSelf)
          MsgBoxSpiritStoneLimitOver.Instance.Open();
        else if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
          MenuMain.instance.MsgBoxMainStore.RefreshContentsSafe();
        CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
        break;
      case 1:
        MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, titleKey, "ui_item_inven_over", (string) null, (string) null, false);
        return;
      case 2:
        shortage = true;
        break;
    }
    if (shortage)
      MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash(titleKey, "ui_cashshop_chrono_shortage");
    else
      MsgBoxManager.Instance.MsgBoxIncResult.Open((Action) null, "stoneBox_extension", SingletonBehaviour<DBManager>.Instance.GetText(titleKey), message, oldMaxItemInven, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxItemInven, string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_item_inven_max"), (object) Singleton<SpiritStoneInventory>.Instance.AbsoluteMaxSpiritStoneCnt));
  }

  /// <summary>
  /// Error codes 0 and 4 are both handled as accepted. With 0, the end time is now plus remain_time
  /// seconds and the day index is buy_cnt minus one, so a first purchase (buy_cnt 1) gives day 0.
  /// With 4 the day index is set to -1. Then, only in the main menu, a CRY reward popup is shown
  /// and the package notice is refreshed. Any other code shows an error notice in the main menu.
  /// </summary>
  private void OnRecv_SC_WallJungEk(SC_WallJungEk msg)
  {
    if (msg.error_code == 0 || msg.error_code == 4)
    {
      if (msg.error_code == 0)
      {
        // remain_time is turned into an absolute local time when the message arrives, so later
        // checks against DateTime.Now count down from that moment.
        Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime = DateTime.Now.AddSeconds((double) msg.remain_time);
        Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay = (int) msg.buy_cnt - 1;
      }
      else
        Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay = -1;
      if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
        return;
      package package = SingletonBehaviour<DBManager>.Instance.GetPackage(13);
      // The bonus shown is CashPriceManager's price entry for the package's package_number1. If
      // the package or its price entry is missing, no reward popup appears, but the notice is
      // still refreshed.
      if (package != null)
      {
        BasicCash cashPriceInfo = Singleton<CashPriceManager>.Instance.GetCashPriceInfo(package.package_number1);
        if (cashPriceInfo != null)
          MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eMissionRewardType.CRY, (int) cashPriceInfo.bonus, (Action) null);
      }
      // The package notice is refreshed only when the main page is current.
      if (MenuMain.instance.CurPage != eMAINPAGE.MAIN)
        return;
      MenuMain.instance.ThirtyDaysPackageNotice.Refresh();
    }
    else
    {
      if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
        return;
      MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, "ui_crystal_month_package_error_title", "ui_crystal_month_package_error", (string) null, (string) null, false);
    }
  }

  private void OnRecv_SC_UpdateBuddyPoint(SC_UpdateBuddyPoint msg)
  {
    // Overwrites FP with the server's buddy_point total rather than adding to it.
    SingletonBehaviour<PlayerAssetManager>.Instance.FP = msg.buddy_point;
  }

  /// <summary>
  /// On success it stores the nickname. While LoginManager exists, it then calls ShowEvent(false)
  /// and re-enables the screen button. On failure it passes the result code to LoginManager's error
  /// box. Outside the login screen, neither case shows anything beyond the name update.
  /// </summary>
  private void OnRecv_SC_SetNickName(SC_SetNickName msg)
  {
    if (msg.result == 0)
    {
      SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName = msg.nickname;
      if (!((UnityEngine.Object) LoginManager.Instance != (UnityEngine.Object) null))
        return;
      SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowEvent(false);
      LoginManager.Instance.m_ScreenBtnObj.SetActive(true);
    }
    else
    {
      if (!((UnityEngine.Object) LoginManager.Instance != (UnityEngine.Object) null))
        return;
      LoginManager.Instance.OpenErrorBox((int) msg.result);
    }
  }

  private void OnRecv_SC_Review(SC_Review msg)
  {
  }

  private void OnRecv_SC_MemoUpdate(SC_MemoUpdate msg)
  {
    // Only a result of 0, with the main menu and its profile popup both present, triggers
    // MemoUpdate; anything else is ignored.
    if (msg.result != 0 || !((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null) || !((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null) || !((UnityEngine.Object) MenuMain.instance.ProfileInfoPopup != (UnityEngine.Object) null))
      return;
    MenuMain.instance.ProfileInfoPopup.MemoUpdate();
  }

  private void OnRecv_SC_Profile(SC_Profile msg)
  {
    if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
      return;
    // Opens the profile popup with the full info and the account sid taken from it. Outside the
    // main menu, nothing happens.
    MenuMain.instance.ProfileInfoPopup.OpenSafe(msg.info, msg.info.accountinfo.sid);
  }

  private void OnRecv_SC_Profile_Fail(SC_Profile_Fail msg)
  {
    // err_code 10000 in the main menu shows the localized profile error. Any other code, or 10000
    // outside the main menu, passes the formatted text "error profile : N" as the message key.
    if (msg.err_code == 10000 && (UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
      MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, string.Empty, "ui_n_error_profile", (string) null, (string) null, false);
    else
      MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, string.Empty, string.Format("error profile : {0}", (object) msg.err_code), (string) null, (string) null, false);
  }

  /// <summary>
  /// Rebuilds the collection list from scratch. Entries are fixed-size BasicCollection records
  /// packed back to back in m_RecvBuf. For example, with a record size of 8 and a start offset of
  /// 20, entry 2 is read at 20 + 2 * 8 = 36. After loading, the card info popup is notified if it
  /// exists; otherwise the main menu shows the collection and advances the tutorial if it waits on
  /// the COLLECTION trigger.
  /// </summary>
  private void OnRecv_SC_CollectionList(SC_CollectionList msg, int attachedInfoStartOffset)
  {
    // Clearing first means a count of 0 leaves the manager empty.
    Singleton<CollectionManager>.Instance.Clear();
    int size = CNetConverter.GetSize<BasicCollection>();
    for (int index = 0; index < (int) msg.count; ++index)
    {
      BasicCollection basicCollection = CNetConverter.ByteArrayToObject<BasicCollection>(this.m_RecvBuf, attachedInfoStartOffset + index * size, new int?());
      Singleton<CollectionManager>.Instance.AddInfo(basicCollection);
    }
    if ((UnityEngine.Object) CardInfoPopup.Instance != (UnityEngine.Object) null)
      CardInfoPopup.Instance.OnRecvCollectionInfo();
    else if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
    {
      MenuMain.instance.ShowCollection(true);
      if (!SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(eTUTORIAL_TRIGGER.COLLECTION))
        return;
      SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
    }
  }

  private void OnRecv_SC_CollectionReward(SC_CollectionReward msg)
  {
    // The local entry is marked rewarded by setting reward to 1; an unknown id skips that step but
    // the rest still runs.
    BasicCollection info = Singleton<CollectionManager>.Instance.GetInfo(msg.id);
    if (info != null)
      info.reward = 1;
    if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
      MsgBoxManager.Instance.MsgBoxReward.OpenCollectionReward(msg);
    // The collection panel is reopened with no element selected, and then any queued mission
    // reward popups are shown.
    MenuMain.instance.CollectionPanel.OpenPage(new eColElement?());
    Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
  }

  private void OnRecv_SC_CollectionReward_Fail(SC_CollectionReward_Fail msg)
  {
    // A failed collection reward is only logged; no UI is shown.
    Debug.Log((object) string.Format("SC_CollectionReward_Fail - result {0}", (object) msg.result));
  }

  private void OnRecv_SC_Tutorial(SC_Tutorial msg)
  {
    // Stores the tutorial progress value and trigger, whether or not a reward follows.
    SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Tutorial = (ushort) msg.value;
    SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Trigger = (eTUTORIAL_TRIGGER) msg.trigger;
    // A reward is shown only when both the type and the value are nonzero.
    if (msg.trigger_reward_type == (byte) 0 || msg.trigger_reward_value == 0)
      return;
    // Type 0 means no reward, so the type is shifted down by one: type 1 becomes
    // eMissionRewardType value 0.
    eMissionRewardType rewardType = (eMissionRewardType) (msg.trigger_reward_type - (byte) 1);
    if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
      MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(rewardType, (int) msg.trigger_reward_value, (Action) null);
  }

  private void OnRecv_SC_Display(SC_Display msg, int attachedInfoStartOffset)
  {
    if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
      return;
    // The notice and news strings lie one after another after the header. With an offset of 16 and
    // size_notice of 40, the news text starts at 56 and is size_news bytes long. The whole handler
    // does nothing outside the main menu.
    string noticeText = Util.GetStringTrimNull(this.m_RecvBuf, attachedInfoStartOffset, (int) msg.size_notice);
    string newsText = Util.GetStringTrimNull(this.m_RecvBuf, attachedInfoStartOffset + (int) msg.size_notice, (int) msg.size_news);
    MenuMain.instance.NoticeBubble.OnRecvDisplay(noticeText, newsText);
  }

  private void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
  {
    // ColosseumManager parses the message and the buffer data at the offset. high_match then goes
    // to each of the two achievement managers.
    Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
    SingletonBehaviour<GooglePlayManager>.Instance.CheckColosseumAchievement((int) msg.high_match);
    SingletonBehaviour<GameCenterManager>.Instance.CheckColosseumAchievement((int) msg.high_match);
  }

  private void OnRecv_SC_Colosseum_RemainCount(SC_Colosseum_RemainCount msg)
  {
    // The season end is stored as local time: now plus remain_second.
    Singleton<ColosseumManager>.Instance.EndSeason = DateTime.Now.AddSeconds((double) msg.remain_second);
  }

  /// <summary>
  /// A negative match_id after the int cast signals failure. In the main scene, failure results 1
  /// and 2 show notices and other results show nothing. Success stores the reward in BattleInfo and
  /// starts the game from team formation. In battle, failure and success go to whichever of
  /// BattleState_ColoNextMatch or BattleState_PlayAgainColosseum is attached, checked in that
  /// order. Other scenes ignore the message.
  /// </summary>
  private void OnRecv_SC_ColosseumStart(SC_ColosseumStart msg)
  {
    if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
    {
      if ((int) msg.match_id < 0)
      {
        if (msg.result == (byte) 1)
          MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, "ui_arena_main_title", "ui_arena_season_clear_end", (string) null, (string) null, false);
        else if (msg.result == (byte) 2)
          MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, "ui_arena_main_title", "ui_n_error_req_bp", (string) null, (string) null, false);
      }
      else
      {
        // Only slot 0 of each five-element reward array is filled, with type, card id, new-card
        // flag and level; every other slot is zero.
        Singleton<BattleInfo>.Instance.SetBattleRewardID(new byte[5] { (byte) msg.get_type, (byte) 0, (byte) 0, (byte) 0, (byte) 0 }, new int[5] { msg.get_card_id, 0, 0, 0, 0 }, new byte[5], new byte[5] { msg.isnewcard, (byte) 0, (byte) 0, (byte) 0, (byte) 0 }, new byte[5], new byte[5], msg.get_card_lv);
        MenuMain.instance.teamformationView.OnGameStart();
      }
    }
    else
    {
      if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE)
        return;
      if ((int) msg.match_id < 0)
      {
        // The two battle states are looked up on each use. If neither is attached, the failure is
        // dropped.
        if ((UnityEngine.Object) BattleSceneManager.Instance.GetComponent<BattleState_ColoNextMatch>() != (UnityEngine.Object) null)
          BattleSceneManager.Instance.GetComponent<BattleState_ColoNextMatch>().OnGameStartFail(msg);
        else if ((UnityEngine.Object) BattleSceneManager.Instance.GetComponent<BattleState_PlayAgainColosseum>() != (UnityEngine.Object) null)
          BattleSceneManager.Instance.GetComponent<BattleState_PlayAgainColosseum>().OnGameStartFail(msg);
      }
      else
      {
        Singleton<BattleInfo>.Instance.SetBattleRewardID(new byte[5] { (byte) msg.get_type, (byte) 0, (byte) 0, (byte) 0, (byte) 0 }, new int[5] { msg.get_card_id, 0, 0, 0, 0 }, new byte[5], new byte[5] { msg.isnewcard, (byte) 0, (byte) 0, (byte) 0, (byte) 0 }, new byte[5], new byte[5], msg.get_card_lv);
        if ((UnityEngine.Object) BattleSceneManager.Instance.GetComponent<BattleState_ColoNextMatch>() != (UnityEngine.Object) null)
          BattleSceneManager.Instance.GetComponent<BattleState_ColoNextMatch>().OnGameStartSuccess();
        else
          if ((UnityEngine.Object) BattleSceneManager.Instance.GetComponent<BattleState_PlayAgainColosseum>() != (UnityEngine.Object) null)
            BattleSceneManager.Instance.GetComponent<BattleState_PlayAgainColosseum>().OnGameStartSuccess();
      }
    }
  }

  private void OnRecv_SC_ColosseumComplete(SC_ColosseumComplete msg)
  {
    // InitSendFailCompleteMsg is called before the match_id check, so it runs even when match_id
    // is -1.
    Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();
    if (msg.match_id == -1)
      return;
    // A new object is built field by field instead of keeping msg. now_score and high_score go to
    // Score and HighScore and are not copied into it.
    Singleton<ColosseumManager>.Instance.CompleteMsg = new SC_ColosseumComplete();
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_type = msg.get_type;
    Singleton<ColosseumManager>.Instance.CompleteMsg.result = msg.result;
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id = msg.get_card_id;
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_clover = msg.get_card_clover;
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_lv = msg.get_card_lv;
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_exp = msg.get_exp;
    Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp = msg.get_player_exp;
    Singleton<ColosseumManager>.Instance.CompleteMsg.exp_plus = msg.exp_plus;
    Singleton<ColosseumManager>.Instance.CompleteMsg.isChamp = msg.isChamp;
    Singleton<ColosseumManager>.Instance.CompleteMsg.isnewcard = msg.isnewcard;
    Singleton<ColosseumManager>.Instance.CompleteMsg.match_id = msg.match_id;
    Singleton<ColosseumManager>.Instance.Score = (int) msg.now_score;
    Singleton<ColosseumManager>.Instance.HighScore = (int) msg.high_score;
    // The reward popup is skipped during a tutorial, outside the main menu, or when
    // m_PlayStartContent is anything other than NOTHING.
    if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() || !((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null) || Singleton<MatchManager>.Instance.m_PlayStartContent != eCONTENT.NOTHING)
      return;
    // The main menu creates the popup, and it is filled from msg before it is queued to
    // MainDirectShowPopupManager and played at once.
    GameObject mainMatchRewardPopup = MenuMain.instance.CreateMainMatchRewardPopup();
    mainMatchRewardPopup.GetComponent<MainMatchRewardPopup>().SetMatchComplete(msg);
    SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(mainMatchRewardPopup, 6);
    SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
  }

  private void OnRecv_SC_UpdateGachaTicket(SC_UpdateGachaTicket msg)
  {
    SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket = msg.ticket;
  }

  private void OnRecv_SC_Dup_Login(SC_Dup_Login msg)
  {
    // The duplicate-login popup is created from Resources and parented to the first active
    // UIAnchor, 290 units back along z at unit scale. If no anchor is active, the instance stays
    // with its prefab transform and no parent.
    GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/DupLoginPopup")) as GameObject;
    UIAnchor[] activeInScene = NGUITools.FindActive<UIAnchor>();
    if (activeInScene.Length == 0)
      return;
    gameObject.transform.parent = activeInScene[0].transform;
    gameObject.transform.localPosition = Vector3.back * 290f;
    gameObject.transform.localScale = Vector3.one;
  }

  private void OnRecv_SC_UpdateInvenCount(SC_UpdateInvenCount msg)
  {
    // Sets MaxInven only; ExtendInven is left unchanged here.
    SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven = (ushort) msg.inven;
  }

  /// <summary>
  /// Finds the chain mission with the matching id, copies status and after_value into it and passes
  /// it to SetCMission. The loop does not stop at the first match, so duplicate ids are each
  /// updated. Status 1 queues an AchievementClear with index 0 and marks a new reward in the main
  /// menu. Afterwards, if the sponsor sub-scene is loaded, its mission scroll is refreshed, and in
  /// the main menu the queued reward popups are shown.
  /// </summary>
  private void OnRecv_SC_UpdateChainMission(SC_UpdateChainMission msg)
  {
    for (int index = 0; index < Singleton<SponsorManager>.Instance.CMissionList.Count; ++index)
    {
      BasicChainMission cMission = Singleton<SponsorManager>.Instance.CMissionList[index];
      if ((int) cMission.mission_id == (int) msg.chain_mission_id)
      {
        cMission.status = msg.status;
        cMission.val = msg.after_value;
        Singleton<SponsorManager>.Instance.SetCMission(cMission);
        if (msg.status == (byte) 1)
        {
          AchievementClear achievementClear = new AchievementClear();
          achievementClear.MissionId = (int) msg.chain_mission_id;
          achievementClear.MissionIndex = 0;
          achievementClear.Evolution = 0;
          Singleton<MissionRewardManager>.Instance.MissionIdList.Add(achievementClear);
          if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
            MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
        }
      }
    }
    if (!((UnityEngine.Object) SubSceneManager.Instance != (UnityEngine.Object) null))
      return;
    // A null result from GetLoadedSubScene still passes the cast and ends the method at the check
    // below.
    SubScene_Sponsor subScene = (SubScene_Sponsor) SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.SPONSOR);
    if (!((UnityEngine.Object) subScene != (UnityEngine.Object) null))
      return;
    SponsorMissionPopup component = subScene.m_SponsorMissionUI.m_MissionPopup.GetComponent<SponsorMissionPopup>();
    component.UpdateScrollMissionItem();
    if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
      return;
    Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
  }

  /// <summary>
  /// Works like the chain mission handler, but each sponsor mission has per-slot arrays. Every
  /// slot's status is overwritten; its value is replaced only when apply_index is nonzero, and a
  /// clear is queued only when status is 1 and apply_index is nonzero. For example, status {1,1}
  /// with apply_index {0,1} updates both statuses but only val[1], and queues only MissionIndex 1.
  /// </summary>
  private void OnRecv_SC_UpdateSponsorMission(SC_UpdateSponsorMission msg)
  {
    SubScene_Sponsor subScene = (SubScene_Sponsor) null;
    if ((UnityEngine.Object) SubSceneManager.Instance != (UnityEngine.Object) null)
      subScene = (SubScene_Sponsor) SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.SPONSOR);
    for (int index = 0; index < Singleton<SponsorManager>.Instance.SMissionList.Count; ++index)
    {
      BasicSponsorMission sMission = Singleton<SponsorManager>.Instance.SMissionList[index];
      if ((int) sMission.sponsor_id == (int) msg.sponsor_mission_id)
      {
        // Every index of msg.status is also used in apply_index, after_value and sMission's
        // arrays, so each of them needs at least that many elements.
        for (int status_index = 0; status_index < msg.status.Length; ++status_index)
        {
          sMission.status[status_index] = msg.status[status_index];
          if (msg.apply_index[status_index] > (byte) 0)
            sMission.val[status_index] = msg.after_value[status_index];
          // SetSMission is called once per slot, and the mission already carries every earlier
          // slot's update when it is called.
          Singleton<SponsorManager>.Instance.SetSMission(sMission);
          if (msg.status[status_index] == (byte) 1 && msg.apply_index[status_index] > (byte) 0)
          {
            AchievementClear achievementClear = new AchievementClear();
            achievementClear.MissionId = (int) msg.sponsor_mission_id;
            achievementClear.MissionIndex = status_index;
            achievementClear.Evolution = 0;
            Singleton<MissionRewardManager>.Instance.MissionIdList.Add(achievementClear);
            if ((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null)
              MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
          }
          if ((UnityEngine.Object) subScene != (UnityEngine.Object) null)
          {
            SponsorMissionPopup component = subScene.m_SponsorMissionUI.m_MissionPopup.GetComponent<SponsorMissionPopup>();
            // The loaded sponsor popup receives each slot's stored status and value as soon as
            // they are applied, before the final scroll refresh.
            component.UpdateMissionItemData(msg.sponsor_mission_id, sMission.status[status_index], sMission.val[status_index], status_index);
          }
        }
      }
    }
    if (!((UnityEngine.Object) subScene != (UnityEngine.Object) null))
      return;
    SponsorMissionPopup missionPopup = subScene.m_SponsorMissionUI.m_MissionPopup.GetComponent<SponsorMissionPopup>();
    missionPopup.UpdateScrollMissionItem();
    if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
      return;
    Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
  }

  private void OnRecv_SC_UpdateGachaSavedPoint(SC_UpdateGachaSavedPoint msg)
  {
    // The saved gacha point is stored as DimensionStone.
    SingletonBehaviour<PlayerAssetManager>.Instance.DimensionStone = msg.point;
  }

  private void OnRecv_SC_Disconnect(SC_Disconnect msg)
  {
    // Any server disconnect message opens the quit box with the ui_server_close text.
    AppBackButtonManager.Instance.OpenQuitMsgBox("ui_server_close");
  }

  private void OnRecv_SC_Tutorial_Reset(SC_Tutorial_Reset msg)
  {
    // Returns to the login scene first, then re-initializes this network manager.
    SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
    this.Initialize();
  }

  private void OnRecv_SC_UpdateFriendCount(SC_UpdateFriendCount msg)
  {
    SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend = (ushort) msg.fri;
  }

  private void OnRecv_SC_Gacha_Page(SC_Gacha_Page msg)
  {
    // Stores the gacha page state in GachaScenePanel's static fields, which are set before the
    // sub-scene is loaded below. Remaining-second values become absolute local times by adding
    // them to DateTime.Now, while the _max values are kept as term lengths in seconds.
    GachaScenePanel.DrawListInfo = SingletonBehaviour<DBManager>.Instance.GetDrawList(msg.index);
    GachaScenePanel.EventDrawListBoxIndex = msg.event_tab_type;
    GachaScenePanel.ColorDrawListBoxIndex = msg.color_tab_type;
    GachaScenePanel.EventEndTime = DateTime.Now.AddSeconds((double) msg.event_tab_remain_second);
    GachaScenePanel.ColorEndTime = DateTime.Now.AddSeconds((double) msg.color_tab_remain_second);
    GachaScenePanel.EventTermSec = (uint) msg.event_tab_remain_second_max;
    GachaScenePanel.ColorTermSec = (uint) msg.color_tab_remain_second_max;
    GachaScenePanel.FreeGachaTime = DateTime.Now.AddSeconds((double) msg.premium_free_remain_second);
    GachaScenePanel.FreeFriendGachaTime = DateTime.Now.AddSeconds((double) msg.buddypoint_free_remain_second);
    // Rates arrive scaled by 1000, so a lv5 value of 15 becomes 0.015.
    GachaScenePanel.EventPercent5Star = (float) msg.event_tab_lv5 / 1000f;
    GachaScenePanel.EventPercent4Star = (float) msg.event_tab_lv4 / 1000f;
    GachaScenePanel.ColorPercent5Star = (float) msg.color_tab_lv5 / 1000f;
    GachaScenePanel.ColorPercent4Star = (float) msg.color_tab_lv4 / 1000f;
    GachaScenePanel.Mileage = msg.mile;
    // In the main menu, the gacha sub-scene is loaded if no panel instance exists; otherwise the
    // existing panel refreshes from the statics.
    if (!((UnityEngine.Object) MenuMain.instance != (UnityEngine.Object) null))
      return;
    if ((UnityEngine.Object) GachaScenePanel.Instance == (UnityEngine.Object) null)
      SubSceneManager.Instance.LoadSubScene(eSUBSCENE.GACHA, MenuMain.instance.AnchorTrans, (Action<SubScene>) null, ((Component) MenuMain.instance.MainSceneRootTrans).gameObject);
    else
      GachaScenePanel.Instance.RefrshData();
  }

  private void OnRecv_SC_Gacha_Cooltime_Update(SC_Gacha_Cooltime_Update msg)
  {
    // Only the two free-draw timers are updated; the rest of the page state is untouched.
    GachaScenePanel.FreeGachaTime = DateTime.Now.AddSeconds((double) msg.premium_free_remain_second);
    GachaScenePanel.FreeFriendGachaTime = DateTime.Now.AddSeconds((double) msg.buddypoint_free_remain_second);
  }

  private void OnRecv_SC_RegisterSupport(SC_RegisterSupport msg)
  {
    string s = string.Empty;
    if (msg.error_code == 1)
      s = string.Empty;
    if (string.IsNullOrEmpty(s))
      return;
    MsgBoxManager.Instance.MsgBoxNotice.Open((Action) null, string.Empty, s, (string) null, (string) null, false);
  }

  private void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg)
  {
    Debug.Log((object) "NetworkManaer SC_GalaxyInfo");
    // Stores the league info in PVPLeagueManager. If the PVP sub-scene is loaded it is told to
    // redraw; otherwise the handler only logs.
    Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo(msg);
    if (!((UnityEngine.Object) SubSceneManager.Instance != (UnityEngine.Object) null))
      return;
    SubScene loadedSubScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
    if ((UnityEngine.Object) loadedSubScene != (UnityEngine.Object) null)
    {
      SubScene_PVP subScenePvp = (SubScene_PVP) loadedSubScene;
      subScenePvp.UpdatePVPLeagueInfo();
    }
    else
      Debug.Log((object) "Unloaded PVP Scene");
  }
}
