/*
 * Handles server replies for friends, passive resets, all-star teams, the default card,
 * transfer-market and event-scout buys, mail, and the cash shop and in-app purchases. Each handler
 * takes a decoded message, and some also take an offset into the shared receive buffer m_RecvBuf
 * where fixed-size records follow back-to-back. Handlers update player state held by manager
 * singletons such as PlayerAssetManager, CashPriceManager and FriendListManager, or open message
 * boxes by text key. Most UI work is guarded by a non-null MenuMain.instance, so it is skipped
 * outside the main menu while state updates still happen. A few handlers send a follow-up request
 * through ReqSendMsg to refresh related data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// @file NetworkManager.cs
/// @brief 서버와의 데이터통신을 관리하는 매니저
/// </summary>
public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
	/// <summary>
	/// Builds the friend-plus-recommend list from msg.count BasicFriendInfo records read from
	/// m_RecvBuf and passes it to FriendListManager with true, where OnRecv_SC_Friend passes false.
	/// Record i is read at attachedInfoStartOffset + i * unitSize, so with a record size of S the
	/// third record starts at offset + 2S. While the normal tutorial runs, one extra local entry is
	/// added first, so the list holds count + 1 items.
	/// </summary>
	private void OnRecv_SC_FriendAndRecommend(SC_FriendAndRecommend msg, int attachedInfoStartOffset)
	{
		List<FriendInfo> friendInfoList = new List<FriendInfo>();

		// 튜토리얼 진행중인 경우에는 추천 영준 추가해줌
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			// The tutorial entry is made on the client rather than received. It has friend_sid 0,
			// a nickname from the text table and this manager's own Country, and it sits at index
			// 0 ahead of every server record.
			BasicRecommendFriendInfo unitInfo = new BasicRecommendFriendInfo();
			unitInfo.card_id = 90108;
			unitInfo.card_lv = 1;
			unitInfo.friend_lv = 1;
			unitInfo.friend_nickname = Util.GetBytes(SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_dumy_character"));
			unitInfo.friend_sid = 0;
			unitInfo.skill_lv = 1;
			unitInfo.country = Util.GetBytes(SingletonBehaviour<NetworkManager>.Instance.Country);
			friendInfoList.Add(new FriendInfo(unitInfo));
		}

		// The stride must match the server's record layout exactly. If it differs, every record
		// after the first is read from the wrong bytes.
		int unitSize = CNetConverter.GetSize<BasicFriendInfo>();

		for (int i = 0; i < msg.count; i++)
		{
			BasicFriendInfo unitInfo = CNetConverter.ByteArrayToObject<BasicFriendInfo>(m_RecvBuf, attachedInfoStartOffset + i * unitSize);
			friendInfoList.Add(new FriendInfo(unitInfo));
		}

		FriendListManager.Instance.OnResponse(friendInfoList, true);
	}

	/// <summary>
	/// Reads msg.my_friend_count records with the same stride rule as the recommend handler and
	/// passes the list with false. The two achievement checks come after OnResponse, so
	/// GetFriendCnt is read only after the new list has been handed over.
	/// </summary>
	private void OnRecv_SC_Friend(SC_Friend msg, int attachedInfoStartOffset)
	{
		List<FriendInfo> friendInfoList = new List<FriendInfo>();
		int unitSize = CNetConverter.GetSize<BasicFriendInfo>();

		for (int i = 0; i < msg.my_friend_count; i++)
		{
			BasicFriendInfo unitInfo = CNetConverter.ByteArrayToObject<BasicFriendInfo>(m_RecvBuf, attachedInfoStartOffset + i * unitSize);
			friendInfoList.Add(new FriendInfo(unitInfo));
		}

		FriendListManager.Instance.OnResponse(friendInfoList, false);
		SingletonBehaviour<GooglePlayManager>.Instance.CheckFriendAchievement(FriendListManager.Instance.GetFriendCnt());
		SingletonBehaviour<GameCenterManager>.Instance.CheckFriendAchievement(FriendListManager.Instance.GetFriendCnt());
	}

	/// <summary>
	/// Only result 0 with a visible friend panel refreshes anything. It re-requests the friend list
	/// and, in the callback, reopens the panel at the state and sub-state it had when the callback
	/// runs. Results 1 to 4 show a notice under the friend title. Result 0 with the panel hidden,
	/// any other code, or no main menu does nothing.
	/// </summary>
	private void OnRecv_SC_FriendResponse(SC_FriendResponse msg)
	{
		if (msg.result == 0 && MenuMain.instance != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf == true)
		{
			// The panel reference is captured before the request, so the callback reopens this
			// same panel object once the list arrives.
			FriendListPanel panel = MenuMain.instance.FriendListPanel;
			FriendListManager.Instance.ReqFriendList(false, delegate () {
				FriendListPanelExt.OpenSafe(panel, true, panel.CurState, panel.CurSubState);
			});
		}
		else if (msg.result == 1 && MenuMain.instance != null)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "Fail");
		}
		else if (msg.result == 2 && MenuMain.instance != null)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_server_error");
		}
		else if (msg.result == 3 && MenuMain.instance != null)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_error");
		}
		else if (msg.result == 4 && MenuMain.instance != null)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_list_error");
		}
	}

	/// <summary>
	/// The message fields are not read. Any delete reply reloads the friend list and reopens the
	/// panel, but only when the panel exists and is visible.
	/// </summary>
	private void OnRecv_SC_FriendDelete(SC_FriendDelete msg)
	{
		if (MenuMain.instance != null && MenuMain.instance.FriendListPanel != null &&
			MenuMain.instance.FriendListPanel.gameObject.activeSelf == true)
		{
			FriendListPanel panel = MenuMain.instance.FriendListPanel;
			FriendListManager.Instance.ReqFriendList(false, delegate () {
				panel.Open(true, panel.CurState, panel.CurSubState);
			});
		}
	}

	/// <summary>
	/// Every code is logged first, and code 0 then returns with no UI. Error text is shown only
	/// while CardInfoPopup is active. An unlisted code leaves title null, so nothing is shown for
	/// it.
	/// </summary>
	private void OnRecv_SC_UpdatePassive(SC_UpdatePassive msg)
	{
		Debug.Log(string.Format("SC_UpdatePassive error code - {0}", msg.error_code));
		if (msg.error_code == 0) return;

		if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf == true)
		{
			string title = null;
			string content = null;
			switch (msg.error_code)
			{
				case 1: // 이미 제자리 찾기한 패시브
					title = "ui_n_error_exist_title";
					content = "ui_n_error_exist";
					break;
				case 2: // 집에 데려온 카드의 경우는 복원 X.
					title = "ui_ch_specialization_reset_error_title";
					content = "ui_ch_specialization_reset_error";
					break;
				case 3: // 재화 부족
					CardInfoPopup.Instance.m_SpecializePopup.OpenMsgBoxNoticeShortageGold();
					// Code 3 returns here, so the title and content check below never runs for it.
					return; // OpenMsgBoxNotice()에서 콜백을 통해 MsgBox 처리하므로 return해줌
			}

			if (title != null && content != null)
			{
				CardInfoPopup.Instance.m_SpecializePopup.m_MsgBoxNotice.Open(null, title, content);
			}
		}
	}

	private void OnRecv_SC_MyAllStar(SC_MyAllStar msg)
	{
		// The whole message is forwarded to MatchManager, which owns all-star state.
		Singleton<MatchManager>.Instance.OnRev_SC_MyAllStar(msg);
	}

	/// <summary>
	/// MatchManager handles the new team before any UI work. After that, the team formation view is
	/// closed and the game list is refreshed, but only when the current list is the all-star list.
	/// For any other list type the cast gives null and the refresh is skipped.
	/// </summary>
	private void OnRecv_SC_AllStarCreate(SC_AllStarCreate msg)
	{
		Singleton<MatchManager>.Instance.OnRecv_SC_AllStarCreate(msg);

		MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);

		GameListALLSTAR gameListAllStar = MenuMain.instance.CurGameList as GameListALLSTAR;
		if (gameListAllStar != null)
			gameListAllStar.RefreshGameListInfo();
	}

	private void OnRecv_SC_DefaultCard(SC_DefaultCard msg)
	{
		// The default card index is stored whatever msg.result says, before the tutorial branch
		// looks at the result.
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)msg.index;

		// During the normal tutorial SetDefaultCard always runs. UNKNOWN_CARD_ERROR additionally
		// clears the normal tutorial, and other failure codes add nothing.
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

			if (msg.result != (int)DefaultCardAck.SUCCESS)
			{
				if (msg.result == (int)DefaultCardAck.UNKNOWN_CARD_ERROR)
				{
					SingletonBehaviour<TutorialManager>.Instance.ClearTutorialNormal();
				}
			}
		}

		if (MenuMain.instance != null)
		{
			// The main hero sprite is redrawn from the value just stored in AssetInfo.DefaultCard.
			MenuMain.instance.SetMainHeroinSprite();
		}
	}

	private void OnRecv_SC_UpdateGP(SC_UpdateGP msg)
	{
		// The server value replaces the local GP outright, with no delta applied.
		SingletonBehaviour<PlayerAssetManager>.Instance.GP = msg.GP;
	}

	/// <summary>
	/// Success is silent. COST_NOT_ENOUGH opens the shortage notice wired to the yes/no box, and
	/// every other code opens the generic reset-failed notice. With no main menu the reply is
	/// ignored.
	/// </summary>
	private void OnRecv_SC_TransferReload(SC_TransferReload msg)
	{
		if (MenuMain.instance != null)
		{
			if (msg.result == (int)TransferReloadAck.SUCCESS) return;
			string title = null;
			string content = null;
			if (msg.result == (int)TransferReloadAck.COST_NOT_ENOUGH)
			{
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageCashNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_transfer_chronostone_shortage_reset_title", "ui_transfer_chronostone_shortage_reset");
			}
			else
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_transfer_reset_fail_title", "ui_transfer_reset_fail");
			}
		}
	}

	/// <summary>
	/// On success, type 0 shows the bought card and type 1 shows a spirit stone. The mission reward
	/// popup runs for every successful type, including values other than 0 and 1. On failure,
	/// COST_SHORTAGE has its own keys and any other code falls back to the generic recruit-failed
	/// notice.
	/// </summary>
	private void OnRecv_SC_TransferBuy(SC_TransferBuy msg)
	{
		if (MenuMain.instance != null)
		{
			if (msg.result == (int)TransferBuyAck.SUCCESS)
			{
				if (MenuMain.instance != null)
				{
					if (msg.type == 0)
					{
						// A display-only InvenCard is built from card_id and clover, with the
						// other fields zeroed. isnewcard == 1 marks it as new, and the appear
						// sound calls back into the popup to add its speech bubble.
						MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, msg.card_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, msg.clover, 0, 0, false), msg.isnewcard == 1, true, null, false, false, true, false, true);
						CSoundManager.Instance.PlayAppearSound(msg.card_id, true, MsgBoxManager.Instance.CardInfoPopup.CreateCardInfoSpeechBubble);
					}
					else if (msg.type == 1 && MenuMain.instance.TransferMarketPanel != null)
					{
						// The stone is looked up in the inventory by card_sid. If it is not there,
						// a placeholder SpiritStone(0, card_id, 1) is shown instead, so the popup
						// always gets an object.
						SpiritStone spiritStone = Singleton<SpiritStoneInventory>.Instance.GetSpiritStone(msg.card_sid);
						if (spiritStone == null)
						{
							spiritStone = new SpiritStone(0, msg.card_id, 1);
						}
						MenuMain.instance.TransferMarketPanel.m_StonePopup.OpenStoneInfo(spiritStone);
					}

					Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
				}
			}
			else
			{
				string title = null;
				string content = null;
				if (msg.result == (int)TransferBuyAck.COST_SHORTAGE)
				{
					title = "ui_transfer_gp_shortage_title";
					content = "ui_transfer_gp_shortage";
				}
				else
				{
					title = "ui_transfer_recruit_fail_title";
					content = "ui_transfer_recruit_fail";
				}
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, content);
			}
		}
	}

	private void OnRecv_SC_Transfer_Hold(SC_Transfer_Hold msg)
	{
		// On failure the code is logged, and only CRYSTAL_SHORTAGE and ALLSTAR_SEASON_END show a
		// notice. Every failure returns before Cash is touched.
		if (msg.result != (int)TransferHoldAck.SUCCESS)
		{
			Debug.Log(string.Format("Error Code - {0}", msg.result));
			if (msg.result == (int)TransferHoldAck.CRYSTAL_SHORTAGE)
			{
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageCashNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_transfer_chronostone_shortage_title", "ui_transfer_hold_not_enough");
			}

			if (msg.result == (int)TransferHoldAck.ALLSTAR_SEASON_END)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_arena_season_end", "ui_transfer_hold_season_end");
			}
			return;
		}

		// The spent amount is the local Cash minus the server's remain_cost. For example, 500
		// local and 350 remaining shows 150. This must run before the line below overwrites Cash,
		// and no notice appears when the difference is zero or negative.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.Cash > msg.remain_cost)
		{
			MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "ui_transfer_hold_title",
			string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_hold_result"), SingletonBehaviour<PlayerAssetManager>.Instance.Cash - msg.remain_cost));
		}

		// Cash is set from the server's value, and the transfer market is then requested again so
		// its view matches the new state.
		SingletonBehaviour<PlayerAssetManager>.Instance.Cash = msg.remain_cost;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_TransferMarket());
	}

	/// <summary>
	/// Follows the same success path as the type 0 branch of OnRecv_SC_TransferBuy: card popup,
	/// appear sound and mission rewards. Failures map CRYSTAL_SHORTAGE and SEASON_END to their own
	/// keys and everything else to the generic recruit-failed notice.
	/// </summary>
	private void OnRecv_SC_BuyEventScout(SC_BuyEventScout msg)
	{
		if (MenuMain.instance != null)
		{
			if (msg.result == (int)BuyEventScoutAck.SUCCESS)
			{
				if (MenuMain.instance != null)
				{
					MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, msg.card_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, msg.clover, 0, 0, false), msg.isnewcard == 1, true, null, false, false, true, false, true);
					CSoundManager.Instance.PlayAppearSound(msg.card_id, true, MsgBoxManager.Instance.CardInfoPopup.CreateCardInfoSpeechBubble);
					Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
				}
			}
			else
			{
				string title = null;
				string content = null;
				if (msg.result == (int)BuyEventScoutAck.CRYSTAL_SHORTAGE)
				{
					title = "ui_transfer_event_shortage_title";
					content = "ui_transfer_event_shortage";
				}
				else if (msg.result == (int)BuyEventScoutAck.SEASON_END)
				{
					title = "ui_transfer_event_season_end_title";
					content = "ui_transfer_event_season_end";
				}
				else
				{
					title = "ui_transfer_recruit_fail_title";
					content = "ui_transfer_recruit_fail";
				}
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, content);
			}
		}
	}

	private void OnRecv_SC_BuyEventScout2(SC_BuyEventScout2 msg)
	{
		// The event info request is sent first, for every result and even with no main menu, so
		// the event data is refreshed after both success and failure.
		ReqSendMsg(new CS_EventScout2Info());

		if (MenuMain.instance != null)
		{
			if (msg.result == (int)BuyEventScout2Ack.SUCCESS)
			{
				// Both notices check MsgBoxManager.Instance for null before opening, unlike most
				// handlers in this class.
				if (MsgBoxManager.Instance != null)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_event_premium_complete_title", "ui_event_scout_buy_popup_complete_content");
				}
			}
			else
			{
				string title = null;
				string content = null;

				if (msg.result == (int)BuyEventScout2Ack.CASH_SHORTAGE)
				{
					title = "ui_transfer_event_shortage_title";
					content = "ui_event_scout_shortage";
				}
				else if (msg.result == (int)BuyEventScout2Ack.SEASON_END)
				{
					title = "ui_event_scout_season_end_title";
					content = "ui_event_scout_season_end";
				}
				else
				{
					title = "ui_event_scout_buy_fail_title";
					content = "ui_event_scout_buy_fail";
				}

				if (MsgBoxManager.Instance != null)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, content);
				}
			}
		}
	}

	/// <summary>
	/// Result 0 is silent, result 1 opens the shortage notice tied to the yes/no box, and every
	/// other nonzero code opens the slot-failed notice.
	/// </summary>
	private void OnRecv_SC_TransferSlotPlus(SC_TransferSlotPlus msg)
	{
		if (MenuMain.instance != null)
		{
			if (msg.result == 0) return;
			string title = null;
			string content = null;

			if (msg.result == 1)
			{
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageCashNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_transfer_chronostone_shortage_title", "ui_transfer_chronostone_shortage_slot");
			}
			else
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_transfer_slot_fail_title", "ui_transfer_slot_fail");
			}
		}
	}

	private void OnRecv_SC_UpdateCost(SC_UpdateCost msg)
	{
		// The server cost replaces the stored AssetInfo.Cost directly.
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost = msg.cost;
	}

	/// <summary>
	/// Four MailResultAck values map to notice keys. Any other result leaves title null, so no box
	/// is opened.
	/// </summary>
	private void OnRecv_SC_MailWrite(SC_MailWrite msg)
	{
		if (MenuMain.instance != null)
		{
			string title = null;
			string content = null;

			switch (msg.result)
			{
				case (int)MailResultAck.MAIL_SEND_COMPLETE:
					title = "ui_mail_send_complete_title";
					content = "ui_mail_send_complete";
					break;
				case (int)MailResultAck.MAIL_SEND_FAIL:
					title = "ui_mail_mail_send_error_title";
					content = "ui_mail_mail_send_error";
					break;
				case (int)MailResultAck.MAIL_DELETE_FAIL:
					title = "ui_mail_mail_delete_error_title";
					content = "ui_mail_mail_delete_error";
					break;
				case (int)MailResultAck.MAIL_STORAGE_FULL:
					title = "ui_mail_mail_storage_error_title";
					content = "ui_mail_mail_storage_error";
					break;
			}

			if (title != null && content != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, content);
			}
		}
	}

	private void OnRecv_SC_MailCount(SC_MailCount msg)
	{
		// The server count replaces the local new-mail count. No increment is applied.
		MailManager.Instance.NewMailCount = msg.count;
	}

	private void OnRecv_SC_FriendRequestCount(SC_FriendRequestCount msg)
	{
		FriendListManager.Instance.FriendReqCnt = msg.count;
	}

	/// <summary>
	/// Runs only while the friend panel is visible. title and content start on the fallback keys,
	/// so a result outside 0 to 6 still shows the server-error notice. Case 0 replaces both keys,
	/// and cases 1 to 6 replace only content. The panel is reopened at its current state after the
	/// notice opens.
	/// </summary>
	private void OnRecv_SC_FriendRequest(SC_FriendRequest msg)
	{
		if (MenuMain.instance != null && MenuMain.instance.FriendListPanel != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf == true)
		{
			string title = "ui_friend_friend";
			string content = "ui_friend_server_error";

			switch (msg.result)
			{
				case 0: title = "ui_friend_requestnotice2";
					content = "ui_friend_requestnotice3";
					break; // 성공
				case 1: content = "Fail";
					break; // 실패
				case 2: content = "ui_friend_overlap_error";
					break; // 중복
				case 3: content = "ui_friend_full_error";
					break; // Full
				case 4: content = "ui_friend_full_my_list_error";
					break; // 상대방이 Full
				case 5: content = "ui_friend_full_apply_error";
					break; // 나의 신청목록 Full
				case 6: content = "ch_chat_friend_apply_overlap";
					break; // 친구와 동일
			}
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, content);
			FriendListPanel panel = MenuMain.instance.FriendListPanel;
			panel.Open(true, panel.CurState, panel.CurSubState);
		}
	}

	/// <summary>
	/// Rebuilds the shop price table from scratch, because Clear runs before anything else.
	/// msg.package, msg.remain_time and msg.package_remain_buy_cnt are parallel arrays read at the
	/// same index, and an id of 0 is skipped. Each id goes to the first branch it matches. A
	/// release package with no remaining buys fails the first test and is checked against the later
	/// branches. Monthly and daily keep only their first match, while the other kinds are
	/// overwritten by later duplicates.
	/// </summary>
	private void OnRecv_SC_CashList(SC_CashList msg, int attachedInfoStartOffset)
	{
		Singleton<CashPriceManager>.Instance.Clear();
		int package = 0;
		bool checkMonthlyPackage = false;
		bool checkDailyPackage = false;

		for (int i = 0; i < msg.package.Length; i++)
		{
			package = msg.package[i];

			if (package == 0)
				continue;

			if (MsgBoxReleasePackage.IsReleasePackage(package) && msg.package_remain_buy_cnt[i] > 0)
			{
				Singleton<CashPriceManager>.Instance.ReleasePackageID = package;
				// End times come from the local clock plus the server's remaining seconds. A
				// remain_time of 3600 gives an end one hour after this reply is handled.
				Singleton<CashPriceManager>.Instance.ReleasePackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				Singleton<CashPriceManager>.Instance.ReleasePackageRemainCnt = msg.package_remain_buy_cnt[i];
			}
			else if (package == 12) // package 1year package
			{
				Singleton<CashPriceManager>.Instance.OneYearPackageID = package;
				Singleton<CashPriceManager>.Instance.OneYearPackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt = msg.package_remain_buy_cnt[i];
			}
			else if (checkMonthlyPackage == false && MsgBoxMonthlyPackage.IsMonthlyPackage(package)) // monthly package
			{
				Singleton<CashPriceManager>.Instance.MonthlyPackageID = package;
				Singleton<CashPriceManager>.Instance.MonthlyPackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				Singleton<CashPriceManager>.Instance.MonthlyPackageRemainCnt = msg.package_remain_buy_cnt[i];
				checkMonthlyPackage = true;
			}
			else if (package == 1) // package 1 bonus package
			{
				Singleton<CashPriceManager>.Instance.BonusPackageID = package;
				Singleton<CashPriceManager>.Instance.BonusPackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt = msg.package_remain_buy_cnt[i];
			}
			else if (package == (int)PackageID.PACKAGE_30DAYS_PACKAGE) // package 30days package
			{
				Singleton<CashPriceManager>.Instance.ThirtyDaysPackageID = package;
				Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				// For the 30-day package the buy count is stored as a day value one lower. A count
				// of 5 is stored as 4.
				Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay = msg.package_remain_buy_cnt[i] - 1;
			}
			else if (checkDailyPackage == false && Singleton<OptionManager>.Instance.IsReviewServer == false && MsgBoxDailyPackage.IsDailyPackage(package)) // daily package
			{
				Singleton<CashPriceManager>.Instance.DailyPackageID = package;
				Singleton<CashPriceManager>.Instance.DailyPackageEndTime = DateTime.Now.AddSeconds(msg.remain_time[i]);
				Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt = msg.package_remain_buy_cnt[i];
				checkDailyPackage = true;
			}
		}

		// 리뷰서버일 때는 서버에서 받은 패키지 값을 모두 설정함.
		if (Singleton<OptionManager>.Instance.IsReviewServer)
		{
			// The second pass records the first index of each of the three package ids. The == -1
			// checks ignore later duplicates, and an id that never appears leaves its index at -1,
			// so its block below is skipped.
			int indexPackage10 = -1;
			int indexPackage11 = -1;
			int indexPackage15 = -1;
			for (int i = 0; i < msg.package.Length; i++)
			{
				if (msg.package[i] == (int)PackageID.PACKAGE_SUPERB && indexPackage10 == -1)
					indexPackage10 = i;
				else if (msg.package[i] == (int)PackageID.PACKAGE_LEGEND && indexPackage11 == -1)
					indexPackage11 = i;
				else if (msg.package[i] == (int)PackageID.PACKAGE_POWERUP && indexPackage15 == -1)
					indexPackage15 = i;
			}

			if (indexPackage10 != -1)
			{
				Singleton<CashPriceManager>.Instance.SuperbPackageID_ForReview = msg.package[indexPackage10];
				Singleton<CashPriceManager>.Instance.SuperbPackageEndTime_ForReview = DateTime.Now.AddSeconds(msg.remain_time[indexPackage10]);
				Singleton<CashPriceManager>.Instance.SuperbPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[indexPackage10];
			}

			if (indexPackage11 != -1)
			{
				Singleton<CashPriceManager>.Instance.LegendPackageID_ForReview = msg.package[indexPackage11];
				Singleton<CashPriceManager>.Instance.LegendPackageEndTime_ForReview = DateTime.Now.AddSeconds(msg.remain_time[indexPackage11]);
				Singleton<CashPriceManager>.Instance.LegendPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[indexPackage11];
			}

			if (indexPackage15 != -1)
			{
				Singleton<CashPriceManager>.Instance.PowerupPackageID_ForReview = msg.package[indexPackage15];
				Singleton<CashPriceManager>.Instance.PowerupPackageEndTime_ForReview = DateTime.Now.AddSeconds(msg.remain_time[indexPackage15]);
				Singleton<CashPriceManager>.Instance.PowerupPackageRemainCnt_ForReview = msg.package_remain_buy_cnt[indexPackage15];
			}
		}

		// The BasicCash records follow the header in m_RecvBuf at the same offset-plus-stride
		// layout as the friend records, and each one is added through PutInData.
		int unitSize = CNetConverter.GetSize<BasicCash>();

		for (int i = 0; i < msg.count; i++)
		{
			BasicCash unitInfo = CNetConverter.ByteArrayToObject<BasicCash>(m_RecvBuf, attachedInfoStartOffset + i * unitSize);
			Singleton<CashPriceManager>.Instance.PutInData(unitInfo);
		}

		// The first-buy flag is true only for the exact value 1. Any other value clears it.
		Singleton<CashPriceManager>.Instance.IsBonusPackageFirstPurchase = msg.bonus_package_first_buy == 1;
	}

	/// <summary>
	/// Error code 0 passes the transaction id and type to the in-app purchase manager. Code 3 has
	/// its own notice, and every other nonzero code uses the guest purchase-fail notice. Failures
	/// are logged even when no notice can be shown.
	/// </summary>
	private void OnRecv_SC_PurchaseTransaction(SC_PurchaseTransaction msg)
	{
		if (msg.error_code == 0)
		{
			SingletonBehaviour<C2SInAppPurchaseManager>.Instance.OnRecvTransaction(msg.transaction_id, msg.type);
		}
		else
		{
            if (MenuMain.instance != null)
            {
                if ( msg.error_code == 3 )
                    MsgBoxManager.Instance.MsgBoxNotice.OpenPurchaseFail("ui_ch_skin_notice", "ui_crystal_zh_cn_error");
                else
                    MsgBoxManager.Instance.MsgBoxNotice.OpenPurchaseFail("login_guest_purchase_fail_tiltle", "login_guest_purchase_fail");
			}

			Debug.Log(string.Format("SC_PurchaseTransaction error code - {0}", msg.error_code));
		}
	}

	private void OnRecv_SC_PurchaseUnknown(SC_PurchaseUnknown msg)
	{
		// Confirmation is deferred until the purchase manager reports it is initialized. The
		// lambda captures msg.transaction_id so the later call uses this reply's id.
		SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(
			() => ConfrimRecvPurchaseUnknown(msg.transaction_id)
		);
	}

	private void ConfrimRecvPurchaseUnknown(byte[] transaction_id)
	{
		// The unknown transaction is confirmed by sending the buy-item message for the same id.
		SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SendSelectedBuyItemMsg(transaction_id);
	}

	/// <summary>
	/// The reply to this request arrives as SC_Beginner_Info and is handled by
	/// OnRecv_SC_Beginner_Info below.
	/// </summary>
	public void ReqBeginnerPackageInfo()
	{
		ReqSendMsg(new CS_Beginner_Info());
	}

	private void OnRecv_SC_Beginner_Info(SC_Beginner_Info msg)
	{
		// The beginner package block from the reply is passed by reference to CashPriceManager.
		Singleton<CashPriceManager>.Instance.SetBeginnerPackageInfo(ref msg.begin_package);
	}

	/// <summary>
	/// Looks up the purchased entry by msg.id. isPackageCash is true only when an entry exists and
	/// has a nonzero crystal_package_id. On SUCCESS the purchase type is checked in a fixed order:
	/// bonus, monthly, one-year, release, daily, 30-day, then the normal and beginner items.
	/// SHORTAGE shows a failure notice, and any other result does nothing.
	/// </summary>
	private void OnRecv_SC_ShopBuyStone(SC_ShopBuyStone msg)
	{
		crystal purchaseCash = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(msg.id);
		bool isPackageCash = purchaseCash != null && purchaseCash.crystal_package_id != 0;

		if (msg.result == (int)ShopBuyStoneAck.SUCCESS)
		{
			CSoundManager.Instance.PlaySound("snd_cashshop_st");
			if (isPackageCash && MenuMain.instance != null)
			{
				MenuMain.instance.PackageNotice.StopAndReqInfo(true);
			}

			if (purchaseCash.IsBonusPackage)
			{
				// The bonus remaining count is decremented locally and the new value is given to
				// the bonus box. If UpdateRemainCntSafe returns true, a general notice opens whose
				// close callback opens MsgBoxFP. Otherwise the notice opens inside the bonus box
				// itself.
				Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt--;
				if (MenuMain.instance != null)
				{
					if (MsgBoxBonusPackageExt.UpdateRemainCntSafe(MenuMain.instance.MsgBoxBonusPackage, Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt))
					{
						MsgBoxManager.Instance.MsgBoxNotice.Open(delegate
						{
							MsgBoxManager.Instance.MsgBoxFP.Open();
						}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
					}
					else
					{
						MenuMain.instance.MsgBoxBonusPackage.m_MsgboxNotice.Open(null, "ui_event_premium_complete_title", "ui_event_premium_complete");
					}
				}

				BasicCash cash = Singleton<CashPriceManager>.Instance.GetCashPriceInfo(msg.id);
				// A first_buy flag on the price entry means this purchase used up the
				// first-purchase offer, so the flag is cleared for later shop views.
				if (cash != null && cash.first_buy != 0)
				{
					Singleton<CashPriceManager>.Instance.IsBonusPackageFirstPurchase = false;
				}
			}
			else if (purchaseCash.IsMonthlyPackage)
			{
				// Monthly, one-year and release buys zero their remaining count. The one-year
				// notice opens without checking MenuMain, and the release notice opens only when
				// the release box is missing or hidden.
				Singleton<CashPriceManager>.Instance.MonthlyPackageRemainCnt = 0;
				if (MenuMain.instance != null)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(delegate
					{
						MsgBoxManager.Instance.MsgBoxFP.Open();
					}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
				}
			}
			else if (purchaseCash.Is1YearPackage)
			{
				Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt = 0;
				MsgBoxManager.Instance.MsgBoxNotice.Open(delegate
				{
					MsgBoxManager.Instance.MsgBoxFP.Open();
				}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
			}
			else if (purchaseCash.IsReleasePackage)
			{
				Singleton<CashPriceManager>.Instance.ReleasePackageRemainCnt = 0;
				if (MenuMain.instance != null)
				{
					if (MenuMain.instance.MsgBoxReleasePackage == null || MenuMain.instance.MsgBoxReleasePackage.gameObject.activeSelf == false)
					{
						MsgBoxManager.Instance.MsgBoxNotice.Open(delegate 
						{
							MsgBoxManager.Instance.MsgBoxFP.Open();
						}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
					}
				}
			}
			else if (purchaseCash.IsDailyPackage)
			{
				if(Singleton<OptionManager>.Instance.IsReviewServer)
				{
					// On the review server the daily package moves to the next id. If the DB has
					// no package for that id, the id and count are cleared. Otherwise one buy is
					// allowed, ending 24 hours from now. For example, id 7 becomes 8, and if 8 is
					// absent the id becomes 0.
					++Singleton<CashPriceManager>.Instance.DailyPackageID;
					if (SingletonBehaviour<DBManager>.Instance.GetPackage(Singleton<CashPriceManager>.Instance.DailyPackageID) == null)
					{
						Singleton<CashPriceManager>.Instance.DailyPackageID = 0;
						Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt = 0;
					}
					else
					{
						Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt = 1;
						Singleton<CashPriceManager>.Instance.DailyPackageEndTime = DateTime.Now.AddHours(24);
					}
				}
				else
				{
					// Outside the review server the daily package id is cleared.
					Singleton<CashPriceManager>.Instance.DailyPackageID = 0;
				}
				if (MenuMain.instance != null)
				{
					// On the review server with a next daily id, the notice's callback reopens the
					// daily box for that new id and end time. With no next id a plain notice is
					// shown. PackageNotice is refreshed in both cases.
					if(Singleton<OptionManager>.Instance.IsReviewServer)
					{
						if (Singleton<CashPriceManager>.Instance.DailyPackageID != 0)
						{
							MsgBoxManager.Instance.MsgBoxNotice.Open(delegate
							{
								MsgBoxDailyackageExt.OpenSafe(MenuMain.instance.MsgBoxDailyPackage, Singleton<CashPriceManager>.Instance.DailyPackageID, Singleton<CashPriceManager>.Instance.DailyPackageEndTime);
							}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
						}
						else
						{
							MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_event_premium_complete_title", "ui_event_premium_complete");
						}
						MenuMain.instance.PackageNotice.Refresh();
					}
					else
					{
						MsgBoxManager.Instance.MsgBoxNotice.Open(delegate 
						{
							MsgBoxManager.Instance.MsgBoxFP.Open();
						}, "ui_event_premium_complete_title", "ui_event_premium_complete", null, null, true);
					}
				}
			}
			else if (purchaseCash.Is30DaysPackage)
			{
				if (MenuMain.instance != null)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_crystal_month_package_complete_title", "ui_crystal_month_package_complete");
				}
				// The 30-day day value is reset whether or not the main menu exists, while the
				// notice needs the menu.
				Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay = 0;
			}
			else if (MenuMain.instance != null)
			{
				// Normal crystal and beginner purchases are handled only inside the main menu. The
				// beginner purchase reapplies the begin_package sent with this reply.
				if (purchaseCash.IsNormalCashItem)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_chrono_title", "ui_cashshop_chrono_complete");
					MsgBoxMainStoreExt.UpdateLebiBalanceSafe(MenuMain.instance.MsgBoxMainStore);
				}
				else if (purchaseCash.IsBeginnerPackage)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_novicebox_package_buy", "ui_event_premium_complete");
					Singleton<CashPriceManager>.Instance.SetBeginnerPackageInfo(ref msg.begin_package);
				}
			}

			// 묶음 크리스탈(타임패키지) 구매인 경우 상점 재정렬 해줌
			if (isPackageCash && MenuMain.instance != null)
			{
				MsgBoxMainStoreExt.RefreshContentsSafe(MenuMain.instance.MsgBoxMainStore);
			}

			// The selected item is cleared only on success, so after SHORTAGE or any other result
			// the selection stays in place.
			SingletonBehaviour<C2SInAppPurchaseManager>.Instance.ClearSelectedItemInfo();
		}
		else if (msg.result == (int)ShopBuyStoneAck.SHORTAGE)
		{
			if (MenuMain.instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_chrono_title", "ui_cashshop_chrono_fail");
			}
		}
	}

	private void OnRecv_SC_BuyGold(SC_BuyGold msg)
	{
		// Result 0 shows the completion notice and plays the shop sound. Results 1 and 2 open
		// notices under the same title with different content, and other results show nothing.
		if (msg.result == 0)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", "ui_cashshop_chrono_complete");
			CSoundManager.Instance.PlaySound("snd_cashshop_st");
		}
		else if (msg.result == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", string.Empty);
		}
		else if (msg.result == 2)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", "ui_cashshop_gold_buy_error");
		}
	}
}
