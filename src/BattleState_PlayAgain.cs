/*
 * Rebuilds and restarts the same match with a newly chosen helper friend. Awake requests the
 * friend list, and when it arrives the friend subscene opens in selection mode. A click on a
 * friend lands in FriendItemClick, which rewrites the shared BattleInfo singleton (friend, helper
 * card, rebuilt player and rival cards, match data), runs the cost, entry, stamina and BP checks
 * in that order, and sends a start request. The server reply comes back through
 * OnGameStartSuccess, which reactivates the battle panels and restarts the battle state, or
 * through an OnGameStartFail overload that shows a notice. Most failure paths and the friend
 * panel's exit action end in LoadMainScene.
 */
using UnityEngine;
using System.Collections;

public class BattleState_PlayAgain : BattleState
{
	/// <summary>
	/// Set by FriendItemClick from the clicked list item; a null click ends the flow before any of
	/// these fields is used.
	/// </summary>
	MenuFriendListItem	SelectFriendListItem = null;
	/// <summary>
	/// Supplies friend_sid to SendMatchStartMsg, so it must be set before the start message is
	/// built.
	/// </summary>
	FriendInfo			SelectFriendInfo = null;
	/// <summary>
	/// Built once per selection and placed into the helper slot by ResetPlayerCards.
	/// </summary>
	InvenCard			FriendInvenCard = null;

	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Awake, Destroy

	void Awake()
	{
		// Starts the friend-list request; the rest of the setup continues from its completion
		// callback.
		LoadFriendList();

		BackGroundPanelManager.Instance.LoadBackgroundTexture();
	}


	// 함수

	void LoadFriendList()
	{
		PopupPanelManager.Instance.HideClearPopupInfo();
        Singleton<FriendListManager>.Instance.Clear(true);

        // True only for COLOSSEUM content in the COLOSSEUMEXT chapter; the same pair of checks
        // later selects the BP check and the CS_Hope_Start message.
        bool isTrial = (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT);
        // LoadFriendSubscene is passed as the completion callback, so the subscene loads only
        // after the list request returns.
        Singleton<FriendListManager>.Instance.ReqFriendList( true, LoadFriendSubscene, isTrial);
	}

	void LoadFriendSubscene()
	{
		// OpenFunc is assigned before loading so the panel opens in SELECTION mode as soon as the
		// subscene is ready.
		SubScene_Friend.OpenFunc = delegate( FriendListPanel p )
		{
            p.Open(true, FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
		};

		// The subscene is parented under the popup panel's transform, and FriendLoadComplete runs
		// when loading finishes.
		SubSceneManager.Instance.LoadSubScene( eSUBSCENE.FRIEND, PopupPanelManager.Instance.transform, FriendLoadComplete );
	}

	void FriendLoadComplete(SubScene SubSceneData)
	{
		// The explicit cast throws if the loaded subscene is some other SubScene type; a null
		// subscene passes through and is caught by the check below.
		SubScene_Friend Script_SubSceneData = (SubScene_Friend)SubSceneData;

		if ( Script_SubSceneData != null && Script_SubSceneData.m_FriendListPanel != null )
		{
			// Leaving the friend list without choosing anyone returns to the main scene through
			// this action.
			Script_SubSceneData.m_FriendListPanel.ActionBattlePlayAgainExit = LoadMainScene;
		}
	}



	// 클릭

	public void FriendItemClick(MenuFriendListItem FriendItem)
	{
		BackGroundPanelManager.Instance.LoadBackgroundTexture();

		SelectFriendListItem = FriendItem;
		// A null item is handled as leaving the screen rather than as a selection.
		if (SelectFriendListItem == null)
		{
			LoadMainScene();
			return;
		}

		SelectFriendInfo	= SelectFriendListItem.FriendInfo;
		FriendInvenCard		= new InvenCard(SelectFriendListItem.CardInfo, true);
		Singleton<BattleInfo>.Instance.Friend				= SelectFriendInfo;
		Singleton<BattleInfo>.Instance.m_eHelpCard			= eHELPCARD.FRIEND;
		Singleton<BattleInfo>.Instance.m_eFriendState		= SelectFriendInfo.State;
		// LastPlayedPartner keeps the friend only for ADVENTURER or ALREADY_FRIEND states; any
		// other state clears it to null.
		Singleton<FriendListManager>.Instance.LastPlayedPartner = (SelectFriendInfo.State == FriendInfo.FriendState.ADVENTURER || SelectFriendInfo.State == FriendInfo.FriendState.ALREADY_FRIEND) ? SelectFriendInfo : null;

		// Card lists are rebuilt before the checks below, so a failed check still leaves
		// BattleInfo holding the new cards until LoadMainScene calls InitAllCards.
		ResetPlayerCards();
		ResetRivalCards();

		// The current match settings are read back out of BattleInfo and passed straight to
		// SetMatchData, reapplying the same match, chapter, weather and background for the
		// rematch.
		Match BattleMatch				= Singleton<BattleInfo>.Instance.BattleMatch;
		Chapter BattleChapter				= Singleton<BattleInfo>.Instance.BattleChapter;
		TeamFormation TeamData				= Singleton<TeamFormationManager>.Instance.GetFormation(Singleton<BattleInfo>.Instance.SelectedTeamIdx);
		eCONTENT  ContentType				= Singleton<BattleInfo>.Instance.m_eContentType;
		eCHAPTER ChapterType				= Singleton<BattleInfo>.Instance.m_eChapterType;
        eWEATHER WeatherType                = Singleton<BattleInfo>.Instance.Weather;
        eWEATHER WeatherExtType             = Singleton<BattleInfo>.Instance.WeatherExt;
		string Background					= Singleton<BattleInfo>.Instance.Background;
		Singleton<BattleInfo>.Instance.SetMatchData(ContentType, ChapterType, BattleChapter, BattleMatch, WeatherType, Background, WeatherExtType);

		// 코스트
		if ( !Singleton<MatchManager>.Instance.IsVaildTeamCost(ContentType, TeamData) )
		{
			// 비용 초과
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_cost_fail_title", "ui_n_error_cost_fail");
			return;
		}

		// Special
		if ((ContentType == eCONTENT.SPECIAL) && (ChapterType == eCHAPTER.SPECIAL))
		{
			// 입장 조건
			if(!Singleton<MatchManager>.Instance.IsValidEnterRestrictMatch(BattleMatch, Singleton<BattleInfo>.Instance.UserPlayer.m_CardList, LoadMainScene))
			{
				return;
			}

			// 기간이 있는
			SChapter SChapterData = Singleton<BattleInfo>.Instance.BattleChapter as SChapter;
			// Nullable result; when no special-match info exists, the remaining-count check below
			// is skipped.
			BasicSpecialMatch? MatchData = Singleton<MatchManager>.Instance.GetSpecialMatchInfo(BattleMatch.match_id);

			// Entry count is checked only for QUEST or LIMIT chapters, or for any chapter whose
			// reset count is above zero.
			if ((SChapterData.chapter_type == eSPECIALCHAPTER.QUEST) ||
				(SChapterData.chapter_type == eSPECIALCHAPTER.LIMIT) ||
				(SChapterData.chapter_reset_count > 0))
			{
				// 잔여 횟수
				if(MatchData != null)
				{
					// 입장 횟수 확인
					if(!Singleton<MatchManager>.Instance.IsValidEnterLimitMatch(MatchData.Value.remain_count))
					{
                        PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_match_space_limit_title", "ui_match_space_limit");
						return;
					}
				}
			}
		}

		// GetConsumeST turns the match's required ST into the actual cost. When the cost exceeds
		// current stamina, the notice leads to the ST shop instead of the main scene.
		if(Singleton<MatchManager>.Instance.GetConsumeST(BattleMatch.match_req_st) > PlayerAssetManager.Instance.AssetInfo.Stamina)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopST, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
			return;
		}

        // 경기 참가 시 필요한 BP수치를 차감 시키기 위한 Match 체크
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            // Only trial arena matches also spend BP, and they compare the BP cost against the
            // Spirit asset.
            C2Match Match = BattleMatch as C2Match;
            if (Singleton<MatchManager>.Instance.GetConsumeBP(Match.match_req_bp) > PlayerAssetManager.Instance.AssetInfo.Spirit)
            {
                PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");
                return;
            }
        }


        // Tested on chapter type alone. IsValidEnterMatch returns 0 when entry is allowed; any
        // other value picks the message key by its number, e.g. a result of 2 gives
        // ui_trial_colosseum_limit_formation_friend_2, and that notice gets no callback, unlike
        // the other failures.
        if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            Card FullBackCard = null;
            eC2MATCHTYPE resultType = Singleton<ColosseumExtManager>.Instance.IsValidEnterMatch(ref FullBackCard);
            switch ((int)resultType)
            {
            case 0:
                break;
            default:
                {
                    PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_match_enter_limit_fail_title", string.Format("ui_trial_colosseum_limit_formation_friend_{0}", (int)resultType));
                    return;
                }
            }
        }

		// Reached only when every check above has passed.
		SendMatchStartMsg();
	}

	/// <summary>
	/// Opened from the stamina-failure notice; closing the shop returns to the main scene instead
	/// of retrying the start.
	/// </summary>
	void MsgBoxShopST()
	{
		PopupPanelManager.Instance.MsgBoxShop.OpenBuyOther(eShopCategory.ST, 1);
		PopupPanelManager.Instance.MsgBoxShop.SetActionCloseBtnClick(LoadMainScene);
	}

    void MsgBoxShopBP()
    {
		PopupPanelManager.Instance.MsgBoxShop.OpenBuyOther(eShopCategory.BP, 1);
		PopupPanelManager.Instance.MsgBoxShop.SetActionCloseBtnClick(LoadMainScene);
    }

	// 서버 메시지

	public void SendMatchStartMsg()
	{
		// The friend subscene is unloaded before the request goes out, so the reply handlers run
		// without it.
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.FRIEND, true);

        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			// The trial arena sends CS_Hope_Start; all other content sends CS_MatchStart with the
			// same three fields.
			CS_Hope_Start MatchStartMsg = new CS_Hope_Start();
			MatchStartMsg.match_id			= Singleton<BattleInfo>.Instance.BattleMatch.match_id;
            MatchStartMsg.friend_sid        = SelectFriendInfo.SID;

			// 서버 config.h File 에서 MAX_TEAM_FORMATION을 0, 1, 2로 지정한 값을 맞춰주기 위해 1을 뺀다.
			MatchStartMsg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(MatchStartMsg);
		}
		else
		{
			CS_MatchStart MatchStartMsg = new CS_MatchStart();
			MatchStartMsg.match_id			= Singleton<BattleInfo>.Instance.BattleMatch.match_id;
			MatchStartMsg.friend_sid		= SelectFriendInfo.SID;
			
			// 서버 config.h File 에서 MAX_TEAM_FORMATION을 0, 1, 2로 지정한 값을 맞춰주기 위해 1을 뺀다.
			MatchStartMsg.team_id			= (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(MatchStartMsg);
		}
	}

	public void OnGameStartSuccess()
	{
		// Called on a successful start reply; no further checks run before the battle restarts.
		ReloadBattleScene();
	}

	public void OnGameStartFail(SC_MatchStartFail MatchStartFailMsg)
	{
        // Reason codes 0 to 3 each open a notice that returns to the main scene; any other code
        // opens no new notice, and the close-button step below still runs.
        if (MatchStartFailMsg.reason == 0)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_enter_title", "ui_n_error_enter");
        }
        else if (MatchStartFailMsg.reason == 1)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
        }
        else if (MatchStartFailMsg.reason == 2)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_enter_title", "ui_n_error_enter_Smatch");
        }
        else if (MatchStartFailMsg.reason == 3)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_enter_title", "ui_result_again_limitover");
        }

		// Runs whether or not a notice was opened above; the null check covers a notice that has
		// no close button.
		if (PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
			PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
	}

    public void OnGameStartFail(SC_Hope_Fail msg)
    {
        // Only err_code 100 opens a notice; other codes still reach the close-button step.
        if (msg.err_code == 100)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_enter_title", "ui_trial_colosseum_start_fail");
        }

        if (PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
            PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
    }

	/// <summary>
	/// Each player card is rebuilt as a new Card from the old card's data, keeping the ace and
	/// goalkeeper flags and both positions. The card marked as the FRIEND helper gets
	/// FriendInvenCard instead. Stats are recalculated per card, and the list goes back into
	/// BattleInfo with the player's existing formation.
	/// </summary>
	void ResetPlayerCards()
	{
		ArrayList PlayerCardList			= new ArrayList();
		User PlayerData						= Singleton<BattleInfo>.Instance.UserPlayer;

		int playerCardCount					= PlayerData.m_CardList.Count;
		for (int i = 0; i < playerCardCount; ++i)
		{
            Card PlayerCard						= (Card)PlayerData.m_CardList[i];
			Card NewPlayerCard					= new Card();

			NewPlayerCard.data					= PlayerCard.data;
			if (PlayerCard.isAce)				NewPlayerCard.isAce = true;
			if (PlayerCard.eHelpCard == eHELPCARD.FRIEND)
			{
				NewPlayerCard.data				= FriendInvenCard;
				NewPlayerCard.eHelpCard			= eHELPCARD.FRIEND;
			}
			if (PlayerCard.IsGK)				NewPlayerCard.IsGK = true;

			NewPlayerCard.eFormationPos			= PlayerCard.eFormationPos;
			NewPlayerCard.eSkillEffPos			= PlayerCard.eSkillEffPos;

			NewPlayerCard.data.CalcGameStats();
			PlayerCardList.Add(NewPlayerCard);
		}

		Singleton<BattleInfo>.Instance.SetPlayerCards(PlayerCardList, PlayerData.m_Formation);
	}

	/// <summary>
	/// Same rebuild as ResetPlayerCards for the rival, without a helper-card swap.
	/// </summary>
	void ResetRivalCards()
	{
		ArrayList RivalCardList				= new ArrayList();
		User RivalData						= Singleton<BattleInfo>.Instance.RivalPlayer;

		int rivalCardCount					= RivalData.m_CardList.Count;
		for (int i = 0; i < rivalCardCount; ++i)
		{
            Card RivalCard = (Card)RivalData.m_CardList[i];
			Card NewRivalCard					= new Card();

			NewRivalCard.data					= RivalCard.data;
			if (RivalCard.isAce)				NewRivalCard.isAce = true;
			if (RivalCard.IsGK)					NewRivalCard.IsGK = true;

			NewRivalCard.eFormationPos			= RivalCard.eFormationPos;
			NewRivalCard.eSkillEffPos			= RivalCard.eSkillEffPos;

			NewRivalCard.data.CalcGameStats();
			RivalCardList.Add(NewRivalCard);
		}

		Singleton<BattleInfo>.Instance.SetRivalCards(RivalCardList, RivalData.m_Formation);
	}

	/// <summary>
	/// Reactivates the five battle panel managers and moves the battle scene to
	/// STATE_INITBACKGROUND, restarting the battle from its background step.
	/// </summary>
	void ReloadBattleScene()
	{
		BackBarPanelManager.Instance.gameObject.SetActive(true);
		BackGroundPanelManager.Instance.gameObject.SetActive(true);
		BattlePanelManager.Instance.gameObject.SetActive(true);
		CardPanelManager.Instance.gameObject.SetActive(true);
		CommandPanelManager.Instance.gameObject.SetActive(true);

		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_INITBACKGROUND);
	}

    /// <summary>
    /// Clears all cards in BattleInfo and unloads unused assets before loading the main scene;
    /// every failure path that has a callback ends here.
    /// </summary>
    void LoadMainScene()
	{
		Singleton<BattleInfo>.Instance.InitAllCards();
		Resources.UnloadUnusedAssets();
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
	}
}
