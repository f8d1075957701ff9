/*
 * Settles a finished battle and reports it to the server. Awake decides the stage result from both
 * sides' scores and picks which side gets the winner's match points and the MVP. For a PVP draw it
 * may turn the result into a win or a loss, and it then tears down the battle UI and cards. Start
 * runs after Awake in Unity's order. It sends one completion message, chosen by content and
 * chapter type, and registers this object for the reply. Each OnRecv handler deregisters its
 * command and opens a result popup, and the notice callbacks can send the player back to the main
 * scene.
 */
using UnityEngine;

public class BattleState_StageEnd : BattleState
{
	const float c_fShowTime = 1f;

	void Awake()
	{
		// Both contents are read again in Start; here their Score values decide WIN, DRAW or LOSE,
		// e.g. 3 against 2 gives WIN and 2 against 2 gives DRAW.
		CBattleGameContent UserContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
		CBattleGameContent RivalContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

		if (UserContent.Score > RivalContent.Score)
			BattlePlayManager.Instance.StageResult = eSTAGERESULT.WIN;
		else if (UserContent.Score == RivalContent.Score)
			BattlePlayManager.Instance.StageResult = eSTAGERESULT.DRAW;
		else
			BattlePlayManager.Instance.StageResult = eSTAGERESULT.LOSE;

		// isUserWin is kept apart from StageResult: it only picks which side receives the winner's
		// match points and the MVP, and a draw can still set it true below.
		bool isUserWin = UserContent.Score > RivalContent.Score ? true : false;

		// 승부가 나지 않았으면 콤보를 많이 한 쪽이 MVP가 되도록 함.
		if (!isUserWin && UserContent.Score == RivalContent.Score)
		{
			// Tie-break on a draw: the side whose highest-point card scores more is treated as
			// winner, and equal points favour the user, e.g. 40 against 40 sets isUserWin true
			// while 35 against 40 leaves it false.
			Card kUserCard = Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard();
			Card kRivalCard = Singleton<BattleInfo>.Instance.RivalPlayer.GetHighPointCard();

			if (kUserCard.Point >= kRivalCard.Point)
				isUserWin = true;
		}

		//Player Point 계산...
		BattlePlayManager.Instance.SetMatchPlayerPoint(UserContent, Singleton<BattleInfo>.Instance.UserPlayer, isUserWin);
		BattlePlayManager.Instance.SetTimePoint(UserContent);

		// The rival always gets the opposite flag, so exactly one side is treated as winner when
		// match points and the MVP are assigned.
		BattlePlayManager.Instance.SetMatchPlayerPoint(RivalContent, Singleton<BattleInfo>.Instance.RivalPlayer, !isUserWin);
		BattlePlayManager.Instance.SetTimePoint(RivalContent);
		
		//MVP Card 계산...
		BattlePlayManager.Instance.SetMVPCardAndPoint(isUserWin);

		// 리그 혹은 아레나 승부를 냈다.
		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && BattlePlayManager.Instance.StageResult == eSTAGERESULT.DRAW)
		{
			// 리그 혹은 아레나는 무승부일때 점수를 체크한다.
			if(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE ||
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA ||
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
			{
				// Only reached for a PVP draw in LEAGUE, ARENA or CLUB, and the totals are read
				// after the point setters above have run for both sides, e.g. 900 against 950
				// turns the draw into LOSE.
				int nUserScore = BattlePlayManager.Instance.GetMatchTotalPoint(UserContent);
				int nRivalScore = BattlePlayManager.Instance.GetMatchTotalPoint(RivalContent);

				if (nUserScore >= nRivalScore)
				{
					// 높거나 같을경우 승리
					BattlePlayManager.Instance.StageResult = eSTAGERESULT.WIN;
				}
				else
				{
					BattlePlayManager.Instance.StageResult = eSTAGERESULT.LOSE;
				}
			}
		}

		// This teardown runs in Awake, so the status, auto, menu, guide and card displays are
		// already gone before Start sends the result.
		BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.UserPlayer);
		BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.RivalPlayer);

		PopupPanelManager.Instance.DestroyAtStageEnd();
		
		BackBarPanelManager.Instance.ShowAuto(false);
		BackBarPanelManager.Instance.ShowMenu(false);

        BackBarPanelManager.Instance.ShowColoExtProgress(false);

		BattlePanelManager.Instance.ShowGKActiveGuardReserveInfo(false);	// 게임 종료 되면 GK 카드 이벤트팝업 전부 닫기

        PopupPanelManager.Instance.ShowGuideBtn(false);
        PopupPanelManager.Instance.ShowTeamInfoBtn(false);

        // 게임 끝나면 몽땅 제거
        CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer);
	}

    void Start()
    {
        // Called before any branch below stores a new completion message through
        // SaveFailMatchComplete.
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        CBattleGameContent UserContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
        CBattleGameContent RivalContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

        // Chain missions are checked only on a WIN; the friend card is passed as null when
        // BattleInfo has no Friend.
        if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
        {
            InvenCard FriendCard = Singleton<BattleInfo>.Instance.Friend != null ? Singleton<BattleInfo>.Instance.Friend.CardInfo : null;
            Singleton<CharChainManager>.Instance.CheckChainMission(Singleton<BattleInfo>.Instance.UserPlayer.m_CardList,
                                                                   FriendCard,
                                                                   Singleton<BattleInfo>.Instance.RivalPlayer.m_CardList);
        }

        // MVP 계산을 했으므로 
        User mvpUser = BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

        // 매치 완료 전송...
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
            Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
        {
            // Colosseum sends the raw Scores as point and lose_point, the total match point as
            // score, and the user's highest card point as first_score.
            CS_ColosseumComplete kMsg = new CS_ColosseumComplete();
            kMsg.match_id = Singleton<ColosseumManager>.Instance.BattleMatchId;
            kMsg.point = UserContent.Score;
            kMsg.lose_point = RivalContent.Score;
            kMsg.score = BattlePlayManager.Instance.GetMatchTotalPoint(UserContent);
            kMsg.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;
            // SelectedTeamIdx is shifted down by one, e.g. team 1 is sent as 0.
            kMsg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx-1);// 결과가 내려오면zero base index로 변경해서 사용한다.

            // Every branch except ALLSTAR stores its message under its own eFAILMATCH kind, then
            // registers this object for the matching reply command before the send.
            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.COLOSSEUM, kMsg);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, this);

        	SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

            // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
                Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            CS_Hope_Complete kMsg = new CS_Hope_Complete();
            kMsg.match_id = Singleton<ColosseumExtManager>.Instance.Match;
            kMsg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);// 결과가 내려오면zero base index로 변경해서 사용한다.

            // One entry per condition in TypeInstanceList, index for index: condition_value gets
            // the completion value and is_condition_info gets 1 on success, otherwise 0.
            for(int i = 0; i < Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count; ++i)
            {
                COLOSSEUMEXT_BASE kHopeType = Singleton<ColosseumExtManager>.Instance.TypeInstanceList[i];
                kMsg.condition_value[i] = kHopeType.GetCompleteValue();
				kMsg.is_condition_info[i] = kHopeType.IsSuccess() == true ? (byte)1 : (byte)0;
            }

            // The overall flag comes from IsCompleteMatch and not from the per-condition loop
            // above.
            kMsg.is_complete_condition = Singleton<ColosseumExtManager>.Instance.IsCompleteMatch() == true ? (byte)1 : (byte)0;
            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.COLOSSEUMEXT, kMsg);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

            // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
					Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
            CS_GalaxyMatchComplete kMsg = new CS_GalaxyMatchComplete();
            // WIN is encoded as 1 and every other result as 2; a league draw has already become
            // WIN or LOSE in Awake.
            kMsg.result = (byte)(BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN ? 1 : 2);
            kMsg.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
            kMsg.match_score = BattlePlayManager.Instance.GetMatchTotalPoint(UserContent);
            kMsg.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;

            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.PVPLEAGUE, kMsg);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, this);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

            // LastPlayedPartner is cleared in the league, arena and club branches.
            Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
            // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
					Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
		{
			// Uses the same 1 or 2 result encoding as the league branch, but the target comes from
			// PVPArenaManager instead of a slot lookup.
			CS_ArenaMatchComplete kMsg = new CS_ArenaMatchComplete();
			kMsg.target_sid = Singleton<PVPArenaManager>.Instance.ArenaMatchTargetSID;
            kMsg.match_score = BattlePlayManager.Instance.GetMatchTotalPoint(UserContent);
            kMsg.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;
		    kMsg.result = (byte)(BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN ? 1 : 2);

		    Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.PVPARENA, kMsg);

		    SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ARENA_MATCH_COMPLETE, this);
		    SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

		    Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
		    // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
		    Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
		}
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
                Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
        {
            // mvpUser, picked above from StageResult alone, is UserPlayer on WIN and RivalPlayer
            // otherwise, including DRAW; only this branch reads it.
            eSTAGERESULT eResult = BattlePlayManager.Instance.StageResult;

            CS_Club_Pvp_Match_Complete kMsg = new CS_Club_Pvp_Match_Complete();
            kMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
            kMsg.enemy_team_account_sid = Singleton<ClubManager>.Instance.TargetAccountId;
            // A club match reports a 1-0 outcome instead of scores: WIN sends point 1 and
            // lose_point 0, and any other result sends the reverse.
            kMsg.point = (eResult == eSTAGERESULT.WIN ? 1 : 0);
            kMsg.lose_point = (eResult == eSTAGERESULT.WIN ? 0 : 1);
            kMsg.my_team_account_sid = Singleton<ClubManager>.Instance.AllyAccountId;

            // On a win the ally team's cards are reported, otherwise the target team's; message
            // slot _i0 always matches slot _i0 of this array.
            InvenCard[] kCards = (eResult == eSTAGERESULT.WIN ? Singleton<ClubManager>.Instance.AllyTeam : Singleton<ClubManager>.Instance.TargetTeam);
            for(int _i0=0; _i0< kCards.Length; _i0++)
            {
                var kUserLiveCard = kCards[_i0];
                var isExtraCardInfo = InvenCard.IsExtraCardID(
                    kUserLiveCard.CharInfo.Ch_ID,
                    kUserLiveCard.CharInfo.Ch_Position,
                    kUserLiveCard.CharInfo.Ch_Element);

                for(int __i=0; __i< mvpUser.m_CardList.Count; __i++)
                {
                    Card kResultListCard = (Card)mvpUser.m_CardList[__i];
                    // A card matches by Handle unless it is an extra card, and also by character
                    // ID alone; the first match fills the slot with its HP rounded up, e.g. 12.3
                    // becomes 13, and a card with no match keeps whatever its slot held.
                    if ((!isExtraCardInfo && kUserLiveCard.Handle == kResultListCard.data.Handle) ||
                        kUserLiveCard.CharInfo.Ch_ID == kResultListCard.data.CharInfo.Ch_ID)
                    {
                        kMsg.reamin_hp[_i0] = (int)Mathf.Ceil(kResultListCard.HP);
                        kMsg.reamin_cooltime[_i0] = kResultListCard.SkillATB;
                        break;
                    }
                }
            }

            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.PVPCLUB, kMsg);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

            Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
            // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.ALLSTAR)
        {
            // The raid of the room the team view started (BattleInfo.AllStarRoomSID).
            CS_AllStarMatchComplete kMsg = new CS_AllStarMatchComplete();
            // AllStar sends the room and match IDs plus both Scores cast to byte, without a
            // SaveFailMatchComplete call or a PrevPlayedMatchType change.
            kMsg.room_sid = Singleton<BattleInfo>.Instance.AllStarRoomSID;
            kMsg.match_id = Singleton<BattleInfo>.Instance.BattleMatch.match_id;
            kMsg.point = (byte)UserContent.Score;
            kMsg.lose_point = (byte)RivalContent.Score;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);
        }
		else
		{
            //친구 관련된 리스트는 를 숨겨준다.(서버쪽에서 보내준 자신에 등록 리스트, 치구가 가져온 리스트)
            Singleton<FriendListManager>.Instance.Clear(true);

			// Fallback for every other content type; the friend lists are cleared first, and it is
			// the only branch that sets PrevPlayedMatchType to 1.
			CS_MatchComplete kMsg = new CS_MatchComplete();
			kMsg.match_id = Singleton<BattleInfo>.Instance.BattleMatch.match_id;
			kMsg.point = (byte)UserContent.Score;	
			kMsg.lose_point = (byte)RivalContent.Score;
			kMsg.score = (uint)BattlePlayManager.Instance.GetMatchTotalPoint(UserContent);
            kMsg.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;
            kMsg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);// 결과가 내려오면zero base index로 변경해서 사용한다.
            // ismvp is 1 when MVPUser, set by SetMVPCardAndPoint in Awake, is a Player;
            // isspeedgame is 1 when Round is below 12, e.g. round 11 gives 1 and round 12 gives 0.
            kMsg.ismvp = (BattlePlayManager.Instance.MVPUser is Player) ? (byte)1 : (byte)0;
            kMsg.isletha_finish = BattlePlayManager.Instance.UseSkill ? (byte)1 : (byte)0;
            kMsg.isspeedgame = BattlePlayManager.Instance.Round < 12 ? (byte)1 : (byte)0;

            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.MATCH, kMsg);

			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_COMPLETE, this);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);

            // 캐쉬 가격 정책 즉시 지불 시간 캐쉬 가격 결정을 위해
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 1;
		}

        // 결과팝업 처리되기 전에 공격 가능한 팝업이 있을까봐
        if (PopupPanelManager.Instance.CreatedObjectMenu && PopupPanelManager.Instance.IsShowMenuPopup() == true)
        {
            // Runs only when the menu object exists and is showing; the flag is cleared and the
            // popup hidden before its GameObject is destroyed.
            PopupPanelManager.Instance.CreatedObjectMenu = false;
            PopupPanelManager.Instance.ShowMenuPopup(false);
            GameObject.Destroy(PopupPanelManager.Instance.TransformMenu.gameObject);
        }

        // 결과 팝업 보여 주기 전에  eAUTO_AI_ONOFF_EVENT.BATTLE_STAGE_END 이벤트를 듣는 것이 없으므로
        // 오토 AI 설정을 자동 수동 최근으로 만들어줌.
        // 그래야 결과 팝업 확인 보여주고 나서 설정된 것을 그대로 전송해서  확인 누르기 전에 오토 AI  기능이 꺼지는 것을 막음 
        BattleAutoAIManager.Instance.SetEnableAutoAI();
        BattleAutoAIManager.Instance.SaveAutoAI();

        BattlePanelManager.Instance.HideMinimap();
        PopupPanelManager.Instance.ShowBattleCardInfoPopup(false);
        PopupPanelManager.Instance.HidePopupAtStageEnd();
    }

    void OnRecv_SC_MatchComplete(SC_MatchComplete msg)
    {
		// Each reply handler first deregisters its own command, then ends by opening a result
		// popup.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_COMPLETE, this);

		// 서버에서 확인용 match_id 값이 -1이면 부정행위로 간주하고!!!!
		if (msg.match_id == -1)
        {
            // The illegal-user notice opens, and the result popup is still shown right after it.
            ShowPopupIllegalUser();
        }

		//팝업을 띄운다
        PopupPanelManager.Instance.ShowResultPopup(true);
    }

    void OnRecv_SC_ColosseumComplete(SC_ColosseumComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, this);
        // The colosseum reply checks for -2, not the -1 that SC_MatchComplete checks.
        if (msg.match_id == -2)
        {
            ShowPopupIllegalUser();
        }

        PopupPanelManager.Instance.ShowResultPopup(true);
    }

    void OnRecv_SC_Hope_Complete(SC_Hope_Complete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_COMPLETE, this);
        // Stored on ColosseumExtManager before its own result popup opens, instead of the shared
        // ShowResultPopup.
        Singleton<ColosseumExtManager>.Instance.CompleteMsg = msg;      // ColosseumExt 결과 처리 완료를 대기하기 위해

        PopupPanelManager.Instance.ShowColoExtResultPopup(true);
    }

	/// <summary>
    /// 은하계 리그 매치 완료 수신
	/// </summary>
	void OnRecv_SC_GalaxyMatchComplete(SC_GalaxyMatchComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, this);
        // Only error_code 3 raises the illegal-user notice here; other codes go straight to the
        // result popup.
        if(msg.error_code == 3)
        {
			ShowPopupIllegalUser();
		}

        PopupPanelManager.Instance.ShowResultPopup(true);
	}

	/// <summary>
	/// 아레나 매치 완료 수신
	/// </summary>
	void OnRecv_SC_ArenaMatchComplete(SC_ArenaMatchComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ARENA_MATCH_COMPLETE, this);
		// Codes 1 and 2 open the same notice with different text keys and the IllegalUserOk
		// callback, and code 3 uses the shared notice; the result popup opens in every case.
		if (msg.error_code == 1)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(new System.Action(IllegalUserOk), "ui_pvp_arena_title", "ui_pvp_arena_wrong_result");
			if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
			{
				PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
			}
		}
		else if (msg.error_code == 2)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(new System.Action(IllegalUserOk), "ui_pvp_arena_title", "ui_pvp_arena_wrong_match");
			if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
			{
				PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
			}
		}
		else if (msg.error_code == 3)
		{
			ShowPopupIllegalUser();
		}

        PopupPanelManager.Instance.ShowResultPopup(true);
    }

    void OnRecv_SC_AllStarMatchComplete(SC_AllStarMatchComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE, this);

        PopupPanelManager.Instance.ShowResultPopup(true);
    }

    /// <summary>
    /// 클럽 비적전 매치 완료 수신
    /// </summary>
    void OnRecv_SC_Club_Pvp_Match_Complete(SC_Club_Pvp_Match_Complete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
        // The reply is kept on ClubManager before the popup opens.
        Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg = msg;

        PopupPanelManager.Instance.ShowResultPopup(true);
    }

    void ShowPopupIllegalUser()
    {
        // Shared by several reply handlers; the close button is hidden when one exists, so only
        // the button that runs IllegalUserOk remains.
        PopupPanelManager.Instance.MsgBoxNotice.Open(new System.Action(IllegalUserOk), "ui_unusual_score_title", "ui_unusual_score_content");

		if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
		{
			PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Same three steps as GoMainScene: load MAIN, reset all battle cards, then unload unused
    /// assets.
    /// </summary>
    void IllegalUserOk()
    {
        //로비씬으로 보냄
        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        Singleton<BattleInfo>.Instance.InitAllCards();
        Resources.UnloadUnusedAssets();
    }

    public void HopeFail(SC_Hope_Fail msg)
    {
		// Opens a notice whose callback sends CS_Hope_Info, and the reply in OnRecv_SC_Hope_Info
		// then returns to the main scene.
		PopupPanelManager.Instance.MsgBoxNotice.Open(new System.Action(SendNewHopeInfo), "ui_arena_season_end", "ui_trial_colosseum_season_start_fail");
		if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
		{
			PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
    }

    void SendNewHopeInfo()
    {
        CS_Hope_Info kMsg = new CS_Hope_Info();

        // Registered for SC_HOPE_INFO before the send; OnRecv_SC_Hope_Info deregisters it.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg, false);
    }

    void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
        //로비씬으로 보냄
        GoMainScene();
    }

    void GoMainScene()
    {
        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        Singleton<BattleInfo>.Instance.InitAllCards();
        Resources.UnloadUnusedAssets();
    }
}
