/*
 * Handles server replies about matches, cards, currencies, stamina and sponsor or chain missions,
 * and sends a few small requests. Each OnRecv handler copies message fields into shared singletons
 * such as MatchManager, SponsorManager, PlayerAssetManager and Inventory, then refreshes whichever
 * screen is open, usually only when MenuMain.instance exists. List handlers read fixed-size
 * records from m_RecvBuf starting at attachedInfoStartOffset and rebuild their collections from
 * scratch. A throttle in m_NextTmReqMainPageMsgs limits how often the main-page requests go out,
 * and any incoming message outside a fixed list clears it. Failure handlers turn numeric codes
 * into notice boxes keyed by localisation strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{

	private void OnRecv_SC_MatchStart(SC_MatchStart RepData)
	{
		// Indexes 0 to 4 are read directly, so reward_card_id must hold at least five entries or
		// this log line throws before any state is stored.
		Debug.Log(string.Format("MatchStart reward_card is 0:{0}, 1:{1}, 2:{2}, 3:{3}, 4:{4}", RepData.reward_card_id[0], RepData.reward_card_id[1], RepData.reward_card_id[2], RepData.reward_card_id[3], RepData.reward_card_id[4]));

		// Reward data is stored before the UI is told the game started, so the start handlers
		// below can read it. The sixth argument is a fresh zeroed five-byte array, not a message
		// field.
		Singleton<BattleInfo>.Instance.SetBattleRewardID(RepData.reward_type,
			                                             RepData.reward_card_id,
			                                             RepData.reward_plus,
			                                             RepData.isnewcard,
			                                             RepData.reward_gettype,
			                                             new byte[5],
			                                             RepData.reward_card_lv);

		// The menu scene takes priority. Outside the menu, only the battle scene reacts, through
		// its play-again state; in any other scene the reward is stored but nothing is notified.
		if (MenuMain.instance != null)
		{
			MenuMain.instance.teamformationView.OnGameStartSafe();
		}
		else if (LoadSceneManager.Instance.eLoadScene == eSCENE.BATTLE)
		{
			BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>().OnGameStartSuccess();
		}
	}

	private void OnRecv_SC_AllStarMatchStart(SC_AllStarMatchStart msg)
	{
		// Only the first reward card and its level are kept. The card array becomes {id, 0, 0, 0,
		// 0} and every byte array passed is zeroed.
		Singleton<BattleInfo>.Instance.SetBattleRewardID(new byte[5],
														 new int[]{ msg.reward_card_id[0], 0, 0, 0, 0 },
														 new byte[5],
														 new byte[5],
														 new byte[5],
														 new byte[5],
														 msg.reward_card_lv[0]);

		// Unlike the normal match start, this handler does not check MenuMain.instance for null
		// first.
		MenuMain.instance.teamformationView.OnGameStart();
	}

	private void OnRecv_SC_Enchant(SC_Enchant msg, int attachedInfoStartOffset)
	{
		if (EnchantTap.Instance != null)
		{
			EnchantTap.Instance.OnRecvEnchant(msg);
		}
	}

	private void OnRecv_SC_EnchantFail(SC_EnchantFail msg)
	{
		// Only codes 4 and 7 open a notice; any other code is ignored without feedback.
		switch (msg.what_the_fuck)
		{
			case 4 :
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_trade_title", "ui_trade_error", null, null);
				break;
			case 7 :
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_trade_title", "ui_trade_impossible", null, null);
				break;
		}
	}

	private void OnRecv_SC_UpdateCardExp(SC_UpdateCardExp msg)
	{
		InvenCard card = Inventory.Instance.GetCard(msg.card_handle);

		if (card != null)
		{
			// The level is narrowed to ushort before it is stored. A handle with no card in the
			// inventory is skipped.
			card.Lv = (ushort)msg.current_level;
			card.Exp = msg.current_exp;
		}
	}

	private void OnRecv_SC_SellCard(SC_SellCard msg, int attachedInfoStartOffset)
	{
		if (SellTap.Instance != null)
		{
			SellTap.Instance.OnRecvSell();
		}
	}

	private void OnRecv_SC_Evolution(SC_Evolution msg, int attachedInfoStartOffset)
	{
		if (EvolutionPopupBehaviour.Instance != null)
		{
			EvolutionPopupBehaviour.Instance.OnRecvEvolution(msg);

			// The achievement popup is queued only when the popup screen exists, the result is a
			// new card and that character's Ch_Base_Gp is above zero.
			if (msg.isnewcard == 1 && SingletonBehaviour<DBManager>.Instance.GetCharacter(msg.replaced_card.iId).Ch_Base_Gp > 0)
			{
				// An entry with MissionId 0, MissionIndex 0 and Evolution 1 is how this evolution
				// notice is queued alongside real mission rewards.
				AchievementClear notice = new AchievementClear();
				notice.MissionId = 0;
				notice.MissionIndex = 0;
				notice.Evolution = 1;
				MissionRewardManager.Instance.MissionIdList.Add(notice);
				MissionRewardManager.Instance.ShowMissionRewardPopup();
			}
		}
	}

	private void OnRecv_SC_EvolutionFail(SC_EvolutionFail msg)
	{
		Debug.Log(msg.fail_reason);

		// The code is logged for every failure, but only code 7 is shown to the player.
		if (msg.fail_reason == 7)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_awakening_error_title", "ui_pvp_awakening_error", null, null);
		}
	}

	private void OnRecv_SC_UpdateMoney(SC_UpdateMoney RepData)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.Gold = RepData.gold;
		// The message's stone value is what becomes the player's Cash.
		SingletonBehaviour<PlayerAssetManager>.Instance.Cash = RepData.stone;

		Debug.Log(String.Format("OnRecv_SC_UpdateMoney Gold = {0}", RepData.gold));
	}

	private void OnRecv_SC_UpdateManager(SC_UpdateManager updateManagerMsg)
	{
		// The updated manager is passed by ref into ManagementManager before the management
		// screen, if open, is told to refresh, so the screen reads the new data.
		Singleton<ManagementManager>.Instance.FromServerData(ref updateManagerMsg.updated_manager);

		if (ManagementMain.Instance != null)
		{
			ManagementMain.Instance.OnRecvChangeManagerMsg();
		}
	}

	public void ReqManagerInfo()
	{
		CS_ManagerInfo m = new CS_ManagerInfo();
		ReqSendMsg(m, false);
	}

	private void OnRecv_SC_UseSkill(SC_UseSkill useSkillMsg)
	{
		Singleton<ManagementManager>.Instance.UpdateSlot(useSkillMsg.card_handle, useSkillMsg.remain_cooltime);

		if (MenuMain.instance != null)
		{
			// The reward popup is triggered only while the main menu exists; the cooldown update
			// above happens in every scene.
			MissionRewardManager.Instance.ShowMissionRewardPopup();
		}
	}

	private void OnRecv_SC_UseSkillFail(SC_UseSkillFail useSkillFailMsg)
	{
		// ManagementMain.Instance is used without a null check.
		ManagementMain.Instance.OnUseSkillFailed(useSkillFailMsg.fail_reason);
	}

	private void OnRecv_SC_UpdateSTSP(SC_UpdateSTSP updateStSpMsg)
	{
		Debug.Log("OnRecv_SC_UpdateSTSP");

		// The increment display in the top bar is removed only outside battle and only while the
		// main menu exists.
		if (LoadSceneManager.Instance.eLoadScene != eSCENE.BATTLE && MenuMain.instance != null)
		{
			MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().DestroyIncUserInfo();
		}

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina = updateStSpMsg.max_stamina;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina = updateStSpMsg.stamina;

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit = updateStSpMsg.max_spirit;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit = updateStSpMsg.spirit;

		// Spirit is written both to AssetInfo.Spirit and to BP, and stamina to both
		// AssetInfo.Stamina and ST, so readers of either field see the same value.
		SingletonBehaviour<PlayerAssetManager>.Instance.BP = updateStSpMsg.spirit;
		SingletonBehaviour<PlayerAssetManager>.Instance.ST = updateStSpMsg.stamina;

		SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = updateStSpMsg.stamimna_remain_next_refill_time;
		SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = updateStSpMsg.spirit_remain_next_refill_time;
	}

	/// <summary>
	/// Same body as OnRecv_SC_UpdateSTSP; both messages update the same fields, so a change to one
	/// handler usually needs the same change here.
	/// </summary>
	private void OnRecv_SC_RequestSTSP(SC_RequestSTSP requestSTSPMsg)
	{
		Debug.Log("OnRecv_SC_RequestSTSP");

		if (LoadSceneManager.Instance.eLoadScene != eSCENE.BATTLE && MenuMain.instance != null)
		{
			MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().DestroyIncUserInfo();
		}

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina = requestSTSPMsg.max_stamina;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina = requestSTSPMsg.stamina;

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit = requestSTSPMsg.max_spirit;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit = requestSTSPMsg.spirit;

		SingletonBehaviour<PlayerAssetManager>.Instance.BP = requestSTSPMsg.spirit;
		SingletonBehaviour<PlayerAssetManager>.Instance.ST = requestSTSPMsg.stamina;

		SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = requestSTSPMsg.stamimna_remain_next_refill_time;
		SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = requestSTSPMsg.spirit_remain_next_refill_time;
	}

	public void ReqRefreshSpecialMatch()
	{
		CS_RefreshSpecialMatch msg = new CS_RefreshSpecialMatch();
		ReqSendMsg(msg, false);
	}

	public void ReqAllStarList()
	{
		CS_AllStarList msg = new CS_AllStarList();
		ReqSendMsg(msg, false);
	}

	public void ReqClubRank()
	{
		CS_Club_Pvp_Before_Rank msg = new CS_Club_Pvp_Before_Rank();
		// type is fixed at 1 for this request.
		msg.type = 1;
		ReqSendMsg(msg, false);
	}

	/// <summary>
	/// A null argument asks the throttle whether the main-page cooldown has passed; true sends
	/// regardless, false sends nothing. Boss and event mileage are always requested together. This
	/// method does not restart the cooldown.
	/// </summary>
	public void ReqBossPoint(bool? bCompleteCoolTm = null)
	{
		if (bCompleteCoolTm == null)
		{
			bCompleteCoolTm = IsTmReqMainPageMsgs();
		}

		if (bCompleteCoolTm.Value)
		{
			ReqSendMsg(new CS_RequestBossMileage(), false);
			ReqSendMsg(new CS_RequestEventMileage(), false);
		}
	}

	/// <summary>
	/// Follows the same throttle rule as ReqBossPoint. It differs from ReqAllEventDate only in the
	/// list_num it sends.
	/// </summary>
	public void ReqCrystalSaleEventDate(bool? bCompleteCoolTm = null)
	{
		if (bCompleteCoolTm == null)
		{
			bCompleteCoolTm = IsTmReqMainPageMsgs();
		}

		if (bCompleteCoolTm.Value)
		{
			var pkt = new CS_ServerDate();
			pkt.list_num = 102;
			ReqSendMsg(pkt, false);
		}
	}

	public void ReqAllEventDate(bool? bCompleteCoolTm = null)
	{
		if (bCompleteCoolTm == null)
		{
			bCompleteCoolTm = IsTmReqMainPageMsgs();
		}

		if (bCompleteCoolTm.Value)
		{
			var pkt = new CS_ServerDate();
			pkt.list_num = 0;
			ReqSendMsg(pkt, false);
		}
	}

	// 이 함수가 메인 페이지 패킷은 60초에 한 번만 서버에 요청하도록 하게 하는 역할을 한다
	public void ResetTmReqMainPageMsgs()
	{
		// Example: called at time T, IsTmReqMainPageMsgs returns false until T plus 60 seconds
		// unless ClearTmReqMainPageMsgs resets the value earlier.
		m_NextTmReqMainPageMsgs = DateTime.Now.AddSeconds(60);
	}

	/// <summary>
	/// With no argument the throttle is always cleared. With a command, the listed main-page
	/// replies and pings leave it running; any other command clears it, so the next main-page
	/// request can go out at once.
	/// </summary>
	private void ClearTmReqMainPageMsgs(MSG_COMMAND? recvMsgCmd = null)
	{
		if (recvMsgCmd != null)
		{
			switch (recvMsgCmd.Value)
			{
				case MSG_COMMAND.SC_DEFAULT_PACKAGE:
				case MSG_COMMAND.SC_SERVERDATE:
				case MSG_COMMAND.SC_DISPLAY:
				case MSG_COMMAND.SC_BEGINNER_INFO:
				case MSG_COMMAND.SC_UPDATE_BOSSMILEAGE:
				case MSG_COMMAND.SC_UPDATE_EVENT_MILEAGE:
				case MSG_COMMAND.SC_CLUB_PVP_BEFORE_RANK:	// 메인 클럽 랭커 표시 갱신
				case MSG_COMMAND.SC_PING:
					return;
			}
		}

		m_NextTmReqMainPageMsgs = null;
	}

	/// <summary>
	/// A null time counts as expired, so before the first reset, or after a clear, requests are
	/// allowed.
	/// </summary>
	public bool IsTmReqMainPageMsgs()
	{
		if (m_NextTmReqMainPageMsgs == null)
		{
			return true;
		}

		if (m_NextTmReqMainPageMsgs <= DateTime.Now)
		{
			return true;
		}

		return false;
	}

	private void OnRecv_SC_MatchStartFail(SC_MatchStartFail RepMatchStartFailMsg)
	{
		Debug.Log("OnRecv_SC_MatchStartFail");

		// When a message box manager exists the failure is shown as a notice; only when it does
		// not, and the scene is battle, does the play-again state handle it.
		if (MsgBoxManager.Instance != null)
		{
			MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		
			if (RepMatchStartFailMsg.reason == 0)
			{
				msgBox.Open(null, "ui_n_error_enter_title", "ui_n_error_enter");
			}
			else if (RepMatchStartFailMsg.reason == 1)
			{
				msgBox.Open(null, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
			}
			else if (RepMatchStartFailMsg.reason == 2)
			{
				// Reason 2 is the only case that hands ReqRefreshSpecialMatch to the box as its
				// callback. Reasons above 3 show nothing.
				msgBox.Open(ReqRefreshSpecialMatch, "ui_n_error_enter_title", "ui_n_error_enter_Smatch");
			}
			else if (RepMatchStartFailMsg.reason == 3)
			{
				msgBox.Open(null, "ui_n_error_enter_title", "ui_result_again_limitover");
			}
		}
		else if (LoadSceneManager.Instance.eLoadScene == eSCENE.BATTLE)
		{
			BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>().OnGameStartFail(RepMatchStartFailMsg);
		}
	}

	private void OnRecv_SC_AllStarMatchStartFail(SC_AllStarMatchStartFail msg)
	{
		Debug.Log("OnRecv_SC_AllStarMatchStartFail");

		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		// The codes here do not match OnRecv_SC_MatchStartFail: code 1 opens the keys that reason
		// 1 uses there, code 2 those of reason 0, and code 3 those of reason 2. Code 0 shows
		// nothing.
		if (msg.error_code == 1)
		{
			msgBox.Open(null, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
		}
		else if (msg.error_code == 2)
		{
			msgBox.Open(null, "ui_n_error_enter_title", "ui_n_error_enter");
		}
		else if (msg.error_code == 3)
		{
			msgBox.Open(ReqRefreshSpecialMatch, "ui_n_error_enter_title", "ui_n_error_enter_Smatch");
		}
	}

	private void OnRecv_SC_MissionReward(SC_MissionReward RepMissionRewardMsg)
	{
		Debug.Log("OnRecv_SC_MissonReward");

		BasicMatch? match = MatchManager.Instance.GetMatchInfo(RepMissionRewardMsg.match_id);
		// reward_type 0 means no reward. Other values map to eMissionRewardType by subtracting
		// one, so reward_type 1 becomes enum value 0.
		if (match != null && RepMissionRewardMsg.reward_type != 0/*none*/)
		{
			eMissionRewardType eRewardType = (eMissionRewardType)(RepMissionRewardMsg.reward_type - 1);

			if (MenuMain.instance != null)
			{
				MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eRewardType, RepMissionRewardMsg.reward_value);
			}
		}

		// The new-reward marker is refreshed whenever the menu exists, even if the match was not
		// found or there was no reward.
		if (MenuMain.instance != null)
		{
			MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
		}
	}

	private void OnRecv_SC_MissionRewardFail(SC_MissionRewardFail RepMissionRewardFailMsg)
	{
		Debug.Log("OnRecv_SC_MissonReward");

		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;

		// Codes 0 to 3 map to error_0001 through error_0004; other codes show nothing.
		if (RepMissionRewardFailMsg.fail_reason == 0)
		{
			msgBox.Open(null, string.Empty, "error_0001");
		}
		else if (RepMissionRewardFailMsg.fail_reason == 1)
		{
			msgBox.Open(null, string.Empty, "error_0002");
		}
		else if (RepMissionRewardFailMsg.fail_reason == 2)
		{
			msgBox.Open(null, string.Empty, "error_0003");
		}
		else if (RepMissionRewardFailMsg.fail_reason == 3)
		{
			msgBox.Open(null, string.Empty, "error_0004");
		}
	}

	private void OnRecv_SC_SpecialMatch(SC_SpecialMatch msg)
	{
		Debug.Log("Recv SC_SpecialMatch");

		// A closed match is removed. Dictionary.Remove returns false rather than throwing when the
		// id is absent.
		if (msg.updated_match.isOpen == false)
		{
			MatchManager.Instance.dicSpecialMatch.Remove(msg.updated_match.match.MatchId);
			return;
		}

		BasicMatch? match = MatchManager.Instance.GetMatchInfo(msg.updated_match.match.MatchId);
		if (match == null)	// 새로 열린 매치
		{
			MatchManager.Instance.dicSpecialMatch.Add(msg.updated_match.match.MatchId, msg.updated_match);
		}
		else
		{
			// BasicSpecialMatch is a value type, so alreadyMatch is a copy; the Remove and Add
			// below write the changed copy back. Fields not copied here keep their stored values.
			BasicSpecialMatch? updateMatch = MatchManager.Instance.GetSpecialMatchInfo(msg.updated_match.match.MatchId);
			if (updateMatch != null)
			{
				var alreadyMatch = updateMatch.Value;
				alreadyMatch.match.MatchStatus = msg.updated_match.match.MatchStatus;
				alreadyMatch.remain_count = msg.updated_match.remain_count;
				alreadyMatch.iLose_Cnt = msg.updated_match.iLose_Cnt;

				alreadyMatch.match.sMission.MissionId = msg.updated_match.match.sMission.MissionId;
				CNetConverter.ArrayMemCopy(msg.updated_match.match.sMission.MissionStatus, alreadyMatch.match.sMission.MissionStatus);
				CNetConverter.ArrayMemCopy(msg.updated_match.match.sMission.Value, alreadyMatch.match.sMission.Value);

				MatchManager.Instance.dicSpecialMatch.Remove(alreadyMatch.match.MatchId);
				MatchManager.Instance.dicSpecialMatch.Add(alreadyMatch.match.MatchId, alreadyMatch);
			}
		}
	}

	private void OnRecv_SC_AllSpecialMatch(SC_AllSpecialMatch msg, int attachedInfoStartOffset)
	{
		Debug.Log("Recv SC_AllSpecialMatch");

		int nQuestCount = MatchManager.Instance.GetQuestCount;

		// All three collections are emptied before the rebuild, so only matches in this message
		// remain. The quest count is read first so the change can be detected afterwards.
		MatchManager.Instance.dicSpecialMatch.Clear();
		MatchManager.Instance.dicChapterEndTimes.Clear();
		MatchManager.Instance.setQuestMatchs.Clear();

		int size = CNetConverter.GetSize<BasicSpecialMatch>();
		for (int i = 0; i < msg.match_count; ++i)
		{
			// Record i starts at attachedInfoStartOffset + i * size. For example, with a size of
			// 40, the third record (i = 2) starts 80 bytes after the offset.
			BasicSpecialMatch match = CNetConverter.ByteArrayToObject<BasicSpecialMatch>(m_RecvBuf, attachedInfoStartOffset + i * size);

			if (match.isOpen)
			{
				// MatchIds in one message must be distinct, since Dictionary.Add throws on a
				// repeated key.
				MatchManager.Instance.dicSpecialMatch.Add(match.match.MatchId, match);

				// 남은 시간은 챕터별로 적용됨.
				SMatch sMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(match.match.MatchId) as SMatch;
				if (sMatch != null)
				{
					SChapter sChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(sMatch.chapter_id, eCONTENT.SPECIAL, eSTORYMODE.NORMAL) as SChapter;
					if (sChapter != null &&
						sChapter.chapter_type == eSPECIALCHAPTER.QUEST)
					{
						// Quest-chapter matches are only collected in setQuestMatchs and never set
						// a chapter end time.
						MatchManager.Instance.setQuestMatchs.Add(match.match.MatchId);
					}
					else if (!MatchManager.Instance.dicChapterEndTimes.ContainsKey(sMatch.chapter_id))
					{
						MatchManager.Instance.dicChapterEndTimes.Add(sMatch.chapter_id, DateTime.Now.AddMinutes(match.remain_time));
					}
				}
			}
		}

		int nAfterQuestCount = MatchManager.Instance.GetQuestCount;
		// The new-quest notice fires only when quests go from none to some, not when the count
		// merely grows.
		if (nQuestCount == 0 && nAfterQuestCount > 0)
		{
			MatchManager.Instance.SetShowNewQuest(nAfterQuestCount);
		}

		if (MatchManager.Instance.OnRecvSpecialMatchFunc != null)
		{
			// The callback is copied and cleared before it runs, so it fires once, and a callback
			// that registers a new one keeps it.
			Action onRecvTemp = MatchManager.Instance.OnRecvSpecialMatchFunc;
			MatchManager.Instance.OnRecvSpecialMatchFunc = null;
			onRecvTemp();
		}
		else if (MenuMain.instance != null &&
				 MenuMain.instance.CurPage == eMAINPAGE.BATTLE)
		{
			// On the battle page with no content selected, the special list is opened; if the
			// special list is already shown, it is only refreshed.
			if (MenuMain.instance.eGameContent == eCONTENT.NOTHING)
			{
				MenuMain.instance.SetGameList(eCONTENT.SPECIAL);
			}
			else if(MenuMain.instance.eGameContent == eCONTENT.SPECIAL)
			{
				GameListSPECIAL gameList = MenuMain.instance.CurGameList as GameListSPECIAL;
				if(gameList != null)
				{
					gameList.OnRefreshChapter();				
				}
			}
		}
	}
	
	private void OnRecv_SC_AllStarList(SC_AllStarList msg, int attachedInfoStartOffset)
	{
		// The room dictionary is rebuilt from this message only; rooms from an earlier list do not
		// survive.
		MatchManager.Instance.dicAllStarRoomInfo.Clear();

		int size = CNetConverter.GetSize<BasicAllStarRoomInfo>();
		for (int i = 0; i < msg.count; ++i)
		{
			BasicAllStarRoomInfo roomInfo = CNetConverter.ByteArrayToObject<BasicAllStarRoomInfo>(m_RecvBuf, attachedInfoStartOffset + i * size);

			// Rooms with room_status 1 and my_join_status 0 are left out of the dictionary.
			if(roomInfo.room_status == 1 &&
			   roomInfo.my_join_status == 0)
			{
				continue;
			}

			// room_sid values must be distinct within one message, since Dictionary.Add throws on
			// a repeated key.
			MatchManager.Instance.dicAllStarRoomInfo.Add(roomInfo.room_sid, roomInfo);
		}
				
		if (MenuMain.instance != null &&
			MenuMain.instance.CurPage == eMAINPAGE.BATTLE)
		{
			if (MenuMain.instance.eGameContent == eCONTENT.NOTHING)
			{
				MenuMain.instance.SetGameList(eCONTENT.ALLSTAR);
			}
			else if (MenuMain.instance.eGameContent == eCONTENT.ALLSTAR)
			{
				GameListALLSTAR gameList = MenuMain.instance.CurGameList as GameListALLSTAR;
				if (gameList != null)
				{
					gameList.OnRefreshRoom();
				}
			}
		}
	}

	/*
		SponsorMission 
	*/
	private void OnRecv_SC_SponsorList(SC_SponsorList msg, int attachedInfoStartOffset)
	{
		// The list is rebuilt with exactly two entries, daily first and season second.
		SponsorManager.Instance.SMissionList.Clear();
		SponsorManager.Instance.SMissionList.Add(msg.daily);
		SponsorManager.Instance.SMissionList.Add(msg.season);  

		// The end time is derived from remaining seconds: 3600 gives now plus one hour.
		SponsorManager.Instance.SeasonEndTime = System.DateTime.Now.AddSeconds(msg.season_remain_second);
		SponsorManager.Instance.SeasonTermSec = (uint)msg.season_total_second;

		// The popup shows only when requested, with the main menu present and no normal tutorial
		// running; the request flag is cleared after showing, so the popup appears once per
		// request.
		if( MenuMain.instance != null &&
			!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) &&
			SponsorManager.Instance.m_bReqShowPopup)
		{
			MenuMain.instance.ShowSponsorMissionPopup(true);
			SponsorManager.Instance.m_bReqShowPopup = false;
		}
	}

	private void OnRecv_SC_SponsorChange(SC_SponsorChange msg)
	{
		foreach(var tmp in SponsorManager.Instance.SMissionList)
		{
			if(tmp.sponsor_id == msg.using_sponsor.sponsor_id)
			{
				// Only the status and val arrays are copied from the message. Every list entry
				// with a matching sponsor_id is pushed back through SetSMission.
				CNetConverter.ArrayMemCopy(msg.using_sponsor.status, tmp.status);
				CNetConverter.ArrayMemCopy(msg.using_sponsor.val, tmp.val);

				SponsorManager.Instance.SetSMission(tmp);
			}	
		}

		if(MenuMain.instance != null)
		{
			MenuMain.instance.SponsorMissionObjectUI.SelectSponsorChange();
			MenuMain.instance.SponsorMissionObjectUI.ChangePopupShow(false);
		}
	}
	
	private void OnRecv_SC_SponsorChangeFail(SC_SponsorChangeFail msg)
	{
		// Outside the main menu, failures are not shown at all.
		if(MenuMain.instance == null)
		{
			return;
		}

		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		
		if(msg.error_code == 0)
		{		
			msgBox.Open(null, "ui_sp_error_sponsor_change_title2", "ui_sp_error_sponsor_change2");
		}
		else if(msg.error_code == 1)
		{
			msgBox.Open(null, "ui_sp_error_sponsor_change_title2", "Error_code_1");
		}
		else if(msg.error_code == 2)
		{
			msgBox.Open(null, "ui_sp_error_sponsor_change_title2", "3");
		}
	}

	private void OnRecv_SC_SponsorAdd(SC_SponsorAdd msg)
	{
		// Code 0 shows nothing, and codes other than 1 and 2 show nothing either.
		if(msg.return_code == 0)
		{
			return;
		}

		if(MenuMain.instance == null)
		{
			return;
		}

		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		
		if(msg.return_code == 1)
		{
			msgBox.Open(null, string.Empty, "error_0005");
		}
		else if(msg.return_code == 2)
		{
			msgBox.Open(null, string.Empty, "error_0006");
		}
	}

	private void OnRecv_SC_SponsorMissionReward(SC_SponsorMissionReward msg)
	{
		BasicSponsorMission? tmpSponsor = SponsorManager.Instance.GetSMission(msg.sponsor_id);
		if(tmpSponsor != null)
		{
			BasicSponsorMission newSponsor = new BasicSponsorMission();
			newSponsor = tmpSponsor.Value;
			// Marks slot msg.index with status 2, the value the other reward handlers also set. An
			// index outside the status array throws.
			newSponsor.status[msg.index] = 2;

			SponsorManager.Instance.SetSMission(newSponsor);

			// Same mapping as mission rewards: reward_type minus one gives the enum value.
			eMissionRewardType eRewardType = (eMissionRewardType)(msg.reward_type - 1);

			if(MenuMain.instance != null)
			{
				MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
				MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eRewardType, msg.reward_value);

				MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
			}
		}
	}

	private void OnRecv_SC_SponsorMissionRewardFail(SC_SponsorMissionRewardFail msg)
	{
		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		
		// Codes 1 to 3 reuse the mission reward texts; code 0 has its own key.
		if(msg.fail_reason == 0)
		{
			msgBox.Open(null, string.Empty, "error_0007");
		}
		else if(msg.fail_reason == 1)
		{
			msgBox.Open(null, string.Empty, "error_0002");
		}
		else if(msg.fail_reason == 2)
		{
			msgBox.Open(null, string.Empty, "error_0003");
		}
		else if(msg.fail_reason == 3)
		{
			msgBox.Open(null, string.Empty, "error_0004");
		}
	}

	private void OnRecv_SC_SponsorMissionRewardAll(SC_SponsorMissionRewardAll msg)
	{
		BasicSponsorMission? currSponsor = SponsorManager.Instance.GetSMission(msg.sponsor_id);
		if (currSponsor != null)
		{
			BasicSponsorMission newSponsor = currSponsor.Value;

			// Each non-zero reward_type marks its slot, stores the sponsor again and opens a
			// reward box, so N rewards open N boxes. status and reward_value must be at least as
			// long as reward_type.
			for (int i = 0; i < msg.reward_type.Length; ++i)
			{
				if (msg.reward_type[i] != 0) // 보상 있음.
				{
					newSponsor.status[i] = 2;

					SponsorManager.Instance.SetSMission(newSponsor);

					eMissionRewardType eRewardType = (eMissionRewardType)(msg.reward_type[i] - 1);

					if (MenuMain.instance != null)
					{
						MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
						MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eRewardType, msg.reward_value[i]);

						MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
					}
				}
			}
		}
	}

	private void OnRecv_SC_MissionRewardAll(SC_MissionRewardAll msg)
	{
		if (MenuMain.instance != null)
		{
			// Both arrays are passed whole, so the list popup receives zero entries as well.
			// Nothing happens outside the menu.
			MsgBoxManager.Instance.MsgBoxReward.OpenMissionRewardList(msg.reward_type, msg.reward_value);

			MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
		} 
	}

	/*
		ChainMission 
	*/

	private void OnRecv_SC_ChainMissionList(SC_ChainMissionList msg, int attachedInfoStartOffset)
	{
		// The list is rebuilt from the attached records, then sorted once by
		// SponsorManager.SortByComplete.
		SponsorManager.Instance.CMissionList.Clear();

		int size = CNetConverter.GetSize<BasicChainMission>();
		for (int i = 0; i < msg.chain_mission_count; ++i)
		{
			BasicChainMission cMission = CNetConverter.ByteArrayToObject<BasicChainMission>(m_RecvBuf, attachedInfoStartOffset + i * size);
			SponsorManager.Instance.CMissionList.Add(cMission);
		}

		SponsorManager.Instance.CMissionList.Sort(SponsorManager.SortByComplete);

		// The sponsor list is requested only after the chain missions are stored, so both lists
		// are loaded in that order.
		CS_SponsorList msg2 = new CS_SponsorList();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg2, false);

		//튜토리얼 않끝났고, 이름 넣어야 하는 상황일 경우 이름부터 넣게..
		if (LoginManager.Instance != null)
		{
			// An empty nickname sends the player to name entry; otherwise the event display is
			// shown. Neither happens without a LoginManager.
			if (string.IsNullOrEmpty(SingletonBehaviour<PlayerAssetManager>.Instance.NickName))
				LoginManager.Instance.OpenInputBox();
			else
				SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowEvent();
		}

	}


	private void OnRecv_SC_AddChainMission(SC_AddChainMission msg)
	{
		// The added mission is appended without re-sorting, so the list order may no longer follow
		// SortByComplete until the next sort.
		SponsorManager.Instance.CMissionList.Add(msg.added_mission);
	}

	private void OnRecv_SC_ClearChainMission(SC_ClearChainMission msg)
	{
		// The popup is refreshed only while the main menu exists.
		SponsorManager.Instance.SetCMission(msg.cleared_mission);
		if(MenuMain.instance != null)
			MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
	}

	private void OnRecv_SC_ChainMissionReward(SC_ChainMissionReward msg)
	{
		BasicChainMission? tmpMission = SponsorManager.Instance.GetCMission(msg.chain_mission_id);
		if(tmpMission != null)
		{
			BasicChainMission newMission = new BasicChainMission();
			newMission = tmpMission.Value;
			// Status 2 marks the rewarded mission; the list is re-sorted after storing it so its
			// position reflects the new status.
			newMission.status = 2;

			SponsorManager.Instance.SetCMission(newMission);
			SponsorManager.Instance.CMissionList.Sort(SponsorManager.SortByComplete);

			if(MenuMain.instance != null)
			{
				// The same reward_type minus one mapping as the other reward handlers.
				eMissionRewardType eRewardType = (eMissionRewardType)(msg.reward_type - 1);
				if(MenuMain.instance != null)
				{
					MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
					MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eRewardType, msg.reward_value);

					MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
				}
			}
		}
	}

	private void OnRecv_SC_ChainMissionRewardFail(SC_ChainMissionRewardFail msg)
	{
		if(MenuMain.instance == null)
		{
			return;
		}

		MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
		
		// Codes 0 to 2 map to error_0001, error_0003 and error_0004; other codes show nothing.
		if(msg.error_code == 0)
		{
			msgBox.Open(null, string.Empty, "error_0001");
		}
		else if(msg.error_code == 1)
		{
			msgBox.Open(null, string.Empty, "error_0003");
		}
		else if(msg.error_code == 2)
		{
			msgBox.Open(null, string.Empty, "error_0004");
		}
	}
}
