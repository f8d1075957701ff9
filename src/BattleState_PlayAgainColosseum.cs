/*
 * Replays an arena match against a rival built from the match definition, with a virtual helper
 * card in place of a friend. Awake registers for the colosseum-info reply and sends the request.
 * The reply handler stores the info, deregisters, looks up the CMatch and calls
 * SetPlayAgainColosseum. That method builds the virtual friend, rebuilds the player cards,
 * generates the rival cards from match slots, runs the cost and BP checks, records the match id
 * and sends CS_ColosseumStart. On success, a coroutine waits for the background asset bundle
 * before re-entering the battle's background-init state; failures show a notice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 경기 다시하기
/// 아레나에서 다시하기 진입시의 클래스
/// </summary>
public class BattleState_PlayAgainColosseum : BattleState
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    // Member Variable
    private FriendInfo      Friend = null;
    /// <summary>
    /// Assigned when the colosseum info arrives; SetFriend and the BP check read it, so it must be
    /// set before SetPlayAgainColosseum runs.
    /// </summary>
    protected CMatch        CMatchData = null;

    //////////////////////////////////////////////////////////////////////////////////////////////////
    // Awake, Destroy
    protected virtual void Awake()
	{
		BackGroundPanelManager.Instance.LoadBackgroundTexture();

        CS_ColosseumInfo ColosseumInfoMsg = new CS_ColosseumInfo();

        // Message Callback 함수 등록
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        // Registration comes before the send, so the reply has a receiver when it arrives.
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ColosseumInfoMsg);
    }

    /// <summary>
    /// 콜로세움 정보에 대한 응답
    /// </summary>
    private void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
    {
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
        // Deregistered after the first reply, so a later SC_COLOSSEUM_INFO does not rerun the
        // replay setup.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);

        // The as-cast yields null if the looked-up match is not a CMatch; the result becomes
        // BattleInfo's match for the rest of the setup.
        CMatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match) as CMatch;
        Singleton<BattleInfo>.Instance.BattleMatch = CMatchData;

        SetPlayAgainColosseum();
    }

    /// <summary>
    /// 콜로세움 다시하기
    /// </summary>
    protected void SetPlayAgainColosseum()
    {
        // Must run before ResetPlayerCards, which places Friend.CardInfo into the helper slot.
        SetFriend();

        Singleton<BattleInfo>.Instance.Friend                               = this.Friend;
        Singleton<BattleInfo>.Instance.m_eHelpCard                          = eHELPCARD.FRIEND;
        // BattleInfo records ALREADY_FRIEND here, while the FriendInfo itself is created as
        // VIRTUAL_NORMAL.
        Singleton<BattleInfo>.Instance.m_eFriendState                       = FriendInfo.FriendState.ALREADY_FRIEND;

        ResetPlayerCards();
        // Rival cards come from the match definition, not from the previous rival player's cards.
        SetMatchRivalCards(Singleton<BattleInfo>.Instance.BattleMatch);

        Match BattleMatch                   = Singleton<BattleInfo>.Instance.BattleMatch;
        Chapter BattleChapter               = Singleton<BattleInfo>.Instance.BattleChapter;
        TeamFormation TeamData              = Singleton<TeamFormationManager>.Instance.GetFormation(Singleton<BattleInfo>.Instance.SelectedTeamIdx);
        eCONTENT  ContentType               = Singleton<BattleInfo>.Instance.m_eContentType;
        eCHAPTER ChapterType                = Singleton<BattleInfo>.Instance.m_eChapterType;
        eWEATHER WeatherType                = Singleton<BattleInfo>.Instance.Weather;
        eWEATHER WeatherExtType             = Singleton<BattleInfo>.Instance.WeatherExt;
        string Background                   = Singleton<BattleInfo>.Instance.Background;
        Singleton<BattleInfo>.Instance.SetMatchData(ContentType, ChapterType, BattleChapter, BattleMatch, WeatherType, Background, WeatherExtType);

        // 코스트
        if (!Singleton<MatchManager>.Instance.IsVaildTeamCost(ContentType, TeamData))
        {
            // 비용 초과
            PopupPanelManager.Instance.MsgBoxNotice.Open(LoadMainScene, "ui_n_error_cost_fail_title", "ui_n_error_cost_fail");
            return;
        }

        // BP is checked only for COLOSSEUM content in the COLOSSEUM chapter.
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
        {
            if (Singleton<MatchManager>.Instance.GetConsumeBP(this.CMatchData.match_req_bp) > PlayerAssetManager.Instance.AssetInfo.Spirit)
            {
                PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");
                return;
            }
        }

        // The match played now is the one the complete reports and the clear popup names (the team
        // preview set it for the run's first match only).
        Singleton<ColosseumManager>.Instance.BattleMatchId = this.CMatchData.match_id;
        SendColosseumStartMsg();
    }

    /// <summary>
    /// Friend 셋팅(기존 friend를 대체하기 위한..)
    /// </summary>
    void SetFriend()
    {
        // Skill levels default to {1,0,0,0}; a positive match_skill_lv fills all four slots, e.g.
        // 3 gives {3,3,3,3}.
        byte[] skillLvList = { 1, 0, 0, 0 };
        if (CMatchData != null && CMatchData.match_skill_lv > 0)
        {
            for (int i = 0; i < skillLvList.Length; ++i)
            {
                skillLvList[i] = (byte)CMatchData.match_skill_lv;
            }
        }

        // The helper is an InvenCard with id 0, built from match_hero at match_hero_lv with the
        // remaining stats zero, and marked VIRTUAL_NORMAL.
        Friend = new FriendInfo(new InvenCard(0L, CMatchData.match_hero, (ushort)CMatchData.match_hero_lv, 0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (byte)0, skillLvList, (long[])null, (byte)0, (byte)0, (ushort)0, 0, 0L, false)
             , FriendInfo.FriendState.VIRTUAL_NORMAL);
    }

    /// <summary>
    /// Rebuilds each player card from its old data, flags and positions, and swaps the virtual
    /// friend's card into the FRIEND helper slot before recalculating stats.
    /// </summary>
    void ResetPlayerCards()
    {
        ArrayList PlayerCardList = new ArrayList();
        User PlayerData = Singleton<BattleInfo>.Instance.UserPlayer;

        int playerCardCount = PlayerData.m_CardList.Count;
        for (int i = 0; i < playerCardCount; ++i)
        {
            Card PlayerCard = (Card)PlayerData.m_CardList[i];
            Card NewPlayerCard = new Card();

            NewPlayerCard.data = PlayerCard.data;
            if (PlayerCard.isAce) NewPlayerCard.isAce = true;
            if (PlayerCard.eHelpCard == eHELPCARD.FRIEND)
            {
                NewPlayerCard.data = Friend.CardInfo;
                NewPlayerCard.eHelpCard = eHELPCARD.FRIEND;
            }
            if (PlayerCard.IsGK) NewPlayerCard.IsGK = true;

            NewPlayerCard.eFormationPos = PlayerCard.eFormationPos;
            NewPlayerCard.eSkillEffPos = PlayerCard.eSkillEffPos;

            NewPlayerCard.data.CalcGameStats();
            PlayerCardList.Add(NewPlayerCard);
        }

        Singleton<BattleInfo>.Instance.SetPlayerCards(PlayerCardList, PlayerData.m_Formation);
    }


    void SetMatchRivalCards(Match MatchData)
    {
        // Sixteen slots read as four rows of four: forwards, midfielders, defenders, then the
        // goalkeeper followed by three zero padding slots. A zero hero id marks an empty slot.
        int[] MatchHeroList = {
        MatchData.match_player_f1, MatchData.match_player_f2, MatchData.match_player_f3, MatchData.match_player_f4,
        MatchData.match_player_m1, MatchData.match_player_m2, MatchData.match_player_m3, MatchData.match_player_m4,
        MatchData.match_player_d1, MatchData.match_player_d2, MatchData.match_player_d3, MatchData.match_player_d4,
        MatchData.match_player_g, 0, 0, 0 };

		int[] MatchHeroLvList = {
		MatchData.match_player_f1_lv, MatchData.match_player_f2_lv, MatchData.match_player_f3_lv, MatchData.match_player_f4_lv,
		MatchData.match_player_m1_lv, MatchData.match_player_m2_lv, MatchData.match_player_m3_lv, MatchData.match_player_m4_lv,
		MatchData.match_player_d1_lv, MatchData.match_player_d2_lv, MatchData.match_player_d3_lv, MatchData.match_player_d4_lv,
		MatchData.match_player_g_lv, 0, 0, 0 };

		// In CHAMPION mode every level, including the padding slots, is replaced by ChampMatchLv;
		// padding slots are skipped later anyway.
		if(Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
		{
			for(int i = 0 ; i < MatchHeroLvList.Length ; ++i)
			{
				MatchHeroLvList[i] = (int)Singleton<ColosseumManager>.Instance.ChampMatchLv;
			}
		}

        // Counts the filled slots per row, so row 3 is 1 when a goalkeeper is set, e.g. three
        // forwards, four midfielders, three defenders and a goalkeeper give {3,4,3,1}.
        int[] ForwardCountList = new int[4];
        for (int iY = 0; iY < 4; ++iY)
        {
            for (int iX = 0; iX < 4; ++iX)
            {
                if (MatchHeroList[iY * 4 + iX] != 0)
                {
					++ForwardCountList[iY];
                }
            }
        }

        // A working copy that the loop below counts down. Its length of 11 leaves spare zero
        // entries after the four real rows.
        int[] ForwardCountListCopy = new int[11];
        ForwardCountList.CopyTo(ForwardCountListCopy, 0);

        FormationType FormationData;
        // Four forwards selects f334, otherwise four midfielders selects f343, otherwise f433;
        // with {3,4,3,1} this gives f343.
        if (ForwardCountList[0] == 4)		{ FormationData = FormationType.f334; }
        else if (ForwardCountList[1] == 4)	{ FormationData = FormationType.f343; }
        else								{ FormationData = FormationType.f433; }

        byte[] skillLvList = { 1, 0, 0, 0 };
        if (MatchData != null && MatchData.match_skill_lv > 0)
        {
            for (int i = 0; i < skillLvList.Length; ++i)
            {
                skillLvList[i] = (byte)MatchData.match_skill_lv;
            }
        }

        ArrayList RivalCardList = new ArrayList();
        User RivalData = Singleton<BattleInfo>.Instance.RivalPlayer;

        // 듀미 카드 생성
        int nCardOffcet = 0;
        for (int i = 0; i < MatchHeroList.Length; ++i)
        {
            if (MatchHeroList[i] == 0) continue;

            Card DumiCard = new Card();
			// Each rival card gets a fresh handle from HandleGenerator and owner NONE.
			InvenCard InvenData = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), MatchHeroList[i], (ushort)MatchHeroLvList[i], 0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (byte)0, skillLvList, (long[])null, (byte)0, (byte)0, (ushort)0, 0, 0L, false);
			InvenData.CardOwner = eINVENCARD_OWN.NONE;
			DumiCard.data = InvenData;
            // Ace and goalkeeper flags are matched by hero id, so any card whose id equals
            // match_player_ace or match_player_g gets the flag.
            if (MatchData.match_player_ace == MatchHeroList[i]) DumiCard.isAce = true;
            if (MatchData.match_player_g == MatchHeroList[i]) DumiCard.IsGK = true;

            // With {3,4,3,1}: three forwards bring row 0 to 0; the first midfielder drives it to
            // -1, so the offset moves to 1 and row 1 drops to 3. The goalkeeper ends up at offset
            // 3.
            --ForwardCountListCopy[nCardOffcet];
            if (ForwardCountListCopy[nCardOffcet] < 0)
            {
                nCardOffcet++;
                --ForwardCountListCopy[nCardOffcet];
            }

            DumiCard.eFormationPos = (eBATTLEPLAY_POSITION)nCardOffcet;
            DumiCard.eSkillEffPos = (eSKILL_EFF_POS)nCardOffcet;
            // An offset equal to eSKILL_EFF_POS.MAX falls back to DF for the skill effect
            // position.
            if (DumiCard.eSkillEffPos == eSKILL_EFF_POS.MAX) DumiCard.eSkillEffPos = eSKILL_EFF_POS.DF;

            RivalCardList.Add(DumiCard);
        }

        Singleton<BattleInfo>.Instance.SetRivalCards(RivalCardList, FormationData);
    }

    /// <summary>
    /// Opened from the BP-failure notice; closing the shop returns to the main scene.
    /// </summary>
    void MsgBoxShopBP()
    {
		PopupPanelManager.Instance.MsgBoxShop.OpenBuyOther(eShopCategory.BP, 1);
		PopupPanelManager.Instance.MsgBoxShop.SetActionCloseBtnClick(LoadMainScene);
    }

	// 서버 메시지

    public void SendColosseumStartMsg()
	{
		CS_ColosseumStart msg = new CS_ColosseumStart();
        // friend_sid stays 0; the helper is the virtual card built in SetFriend.
        msg.friend_sid = 0;

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}


	/// <summary>
	/// Does not restart the battle immediately; it waits for the background asset first.
	/// </summary>
	public void OnGameStartSuccess()
	{
        // 이미지 다운로드 중
        StartCoroutine(WaitLoadBackgroundAsset());
    }

    /// <summary>
    /// Waits one frame, then checks once per frame until the asset bundle for BattleInfo's
    /// background is returned non-null; the loop has no other exit.
    /// </summary>
    IEnumerator WaitLoadBackgroundAsset()
    {
        yield return null;

        while (true)
        {
            string FileName = Singleton<ResourceManager>.Instance.GetBattleBackgroundName(Singleton<BattleInfo>.Instance.Background);
            AssetBundleBase BackgroundAsset = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundle(FileName);
            if (BackgroundAsset == null)
            { } 
            else
                break;

            yield return null;
        }

        ReloadBattleScene();
    }

    /// <summary>
    /// Result 1 shows a season-end notice with no callback, result 2 leads to the BP shop, and any
    /// other value shows nothing.
    /// </summary>
    public void OnGameStartFail(SC_ColosseumStart ColosseumStartMsg)
    {
        // 친선전이 끝난 경우
        if (ColosseumStartMsg.result == 1)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_arena_main_title", "ui_arena_season_clear_end");
        }
        // BP가 부족한 경우
        else if (ColosseumStartMsg.result == 2)
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");
        }
    }

	/// <summary>
	/// Destroys the clear popup and hides the match forum tag, then reactivates the battle panels
	/// and moves the scene to STATE_INITBACKGROUND.
	/// </summary>
	void ReloadBattleScene()
	{
        PopupPanelManager.Instance.DestroyClearPopup();
        PopupPanelManager.Instance.m_MatchForumTag.SetActive(false);

		BackBarPanelManager.Instance.gameObject.SetActive(true);
		BackGroundPanelManager.Instance.gameObject.SetActive(true);
		BattlePanelManager.Instance.gameObject.SetActive(true);
		CardPanelManager.Instance.gameObject.SetActive(true);
		CommandPanelManager.Instance.gameObject.SetActive(true);

		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_INITBACKGROUND);
	}

	/// <summary>
	/// Clears all cards in BattleInfo and unloads unused assets before loading the main scene.
	/// </summary>
	void LoadMainScene()
	{
		Singleton<BattleInfo>.Instance.InitAllCards();
		Resources.UnloadUnusedAssets();
        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
    }
}
