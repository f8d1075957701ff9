/*
 * Pause menu shown during a battle. On start it fills the ace skill slots for both sides and the
 * match weather, then lets the player resume or give up. Resuming destroys the popup. Giving up
 * sends a completion request shaped by the content and chapter type, with zeroed scores. Each
 * request registers this object for the matching reply. Each reply handler deregisters it,
 * sometimes chains one more info request the same way, and ends in LoadMainScene.
 */
using UnityEngine;

public class BattleMenuPopup : MonoBehaviour
{
    public Transform	m_ParentUser;
	public Transform	m_ParentRival;
	public MatchWeather m_MatchWeather;
    /// <summary>
    /// Second weather display, shown only when an extra weather is set.
    /// </summary>
    public MatchWeather m_MatchWeatherExt;

    public GameObject m_CheatObject;
    public GameObject m_CheatPopup;
    
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Start()
    {
		// Both parents need a child named LabelAce; Find returns null otherwise and the
		// GetComponent call throws.
		UILabel UserLabel = m_ParentUser.Find("LabelAce").GetComponent<UILabel>();
		UserLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_menu_ace_ally");
		UILabel RivalLabel = m_ParentRival.Find("LabelAce").GetComponent<UILabel>();
		RivalLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_menu_ace_enemy");

        User userPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

		// Only the user's side gets the friend. The rival call leaves Friend null, so the rival's
		// Ace1 slot is always hidden.
		SetAceSkillInfo(m_ParentUser, userPlayer, Singleton<BattleInfo>.Instance.Friend);
		SetAceSkillInfo(m_ParentRival, RivalPlayer);
		
		m_MatchWeather.SetWeather(Singleton<BattleInfo>.Instance.Weather, false, true, true);

		// NONE and MAX both count as no extra weather; SetWeather still runs on the hidden
		// display.
		bool bHasExtWeather = Singleton<BattleInfo>.Instance.WeatherExt != eWEATHER.NONE && Singleton<BattleInfo>.Instance.WeatherExt != eWEATHER.MAX;
		m_MatchWeatherExt.gameObject.SetActive(bHasExtWeather);
		m_MatchWeatherExt.SetWeather(Singleton<BattleInfo>.Instance.WeatherExt, false, true, true);

        // The cheat object is always hidden on start.
        m_CheatObject.SetActive(false);
	}

	/// <summary>
	/// Fills the Ace0 slot under Parent from the player's ace card and the Ace1 slot from the
	/// friend's card. Thumbnails are set before any skill check, so they are assigned even when the
	/// slot is then hidden.
	/// </summary>
	void SetAceSkillInfo(Transform Parent, User player, FriendInfo Friend = null)
	{
		Transform trAce0 = Parent.Find("Ace0");
		Card card = player.GetAceCard();
		UISprite AceSprite = trAce0.Find("SprThumb").GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(AceSprite, card.data, true, null);
		UILabel NameLabel = trAce0.Find("LabelName").GetComponent<UILabel>();
		UILabel DescLabel = trAce0.Find("LabelDesc").GetComponent<UILabel>();
		// A Player gets the description at its ace card's own level. Any other User is described
		// at level 1, with the skill taken from the ace card in PVP and otherwise looked up by the
		// match's match_player_ace_skill id.
		if (player is Player)
		{
			if (card.data.AceSkill != null)
			{
				NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(card.data.AceSkill.Sk_na_id_Symbol);
				DescLabel.text = card.data.AceSkill.GetDescStr(card.data.Lv, 1);
			}
			else
			{
				// When a skill exists, this branch leaves the slot's active state as it already
				// was; only a missing skill changes it.
				trAce0.gameObject.SetActive(false);
			}
		}
		else
		{
		    Skill skill = null;

            if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP)
            {
                skill = player.GetAceCard().data.AceSkill;
            }
            else
            {
                skill = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);
            }

		    if (skill != null)
            {
                NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol);
                DescLabel.text = skill.GetDescStr(1, 1);

                trAce0.gameObject.SetActive(true);
            }
			else
			{
				NameLabel.text = string.Empty;
				DescLabel.text = string.Empty;
				trAce0.gameObject.SetActive(false);
			}
		}

		trAce0 = Parent.Find("Ace1");
		// An ADVENTURER friend is treated like no friend, so the Ace1 slot is hidden.
		if (Friend != null && Friend.State != FriendInfo.FriendState.ADVENTURER)
		{
			trAce0.gameObject.SetActive(true);
			AceSprite = trAce0.Find("SprThumb").GetComponent<UISprite>();
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(AceSprite, Friend.CardInfo, true, null);
			NameLabel = trAce0.Find("LabelName").GetComponent<UILabel>();
			DescLabel = trAce0.Find("LabelDesc").GetComponent<UILabel>();
			if (Friend.CardInfo.AceSkill != null)
			{
				NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(Friend.CardInfo.AceSkill.Sk_na_id_Symbol);
				DescLabel.text = Friend.CardInfo.AceSkill.GetDescStr(Friend.CardInfo.Lv, 1);
			}
			else
			{
				trAce0.gameObject.SetActive(false);
			}
		}
		else
		{
			trAce0.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The popup is hidden, not destroyed, so the object registered as receiver still exists when
	/// the replies arrive.
	/// </summary>
	void StopBtnClick()
	{
		gameObject.SetActive(false);
		SendBattleStopResult();
    }

    /// <summary>
    /// Resume removes the popup for good and clears PopupPanelManager.TransformMenu; the back
    /// button takes this same path.
    /// </summary>
    void PlayBtnClick()
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
		PopupPanelManager.Instance.TransformMenu = null;
	}

    public void AppBackButtonClick()
    {
        PlayBtnClick();
    }

    #region 전투종료처리

    /// <summary>
    /// Picks one request by content and chapter type. The final else covers every other
    /// combination, including COLOSSEUM or PVP with other chapters. Every branch registers for its
    /// reply before sending and sets PrevPlayedMatchType: 2 for the colosseum and PVP branches, 1
    /// for the default.
    /// </summary>
    void SendBattleStopResult()
    {
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
            Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
        {
            CS_ColosseumComplete ReqData = new CS_ColosseumComplete();
            ReqData.match_id = Singleton<ColosseumManager>.Instance.BattleMatchId;
            ReqData.point = (int)0;
            ReqData.lose_point = (int)0;
            ReqData.score = (int)0;
            ReqData.first_score = (uint)0;
            // The request takes SelectedTeamIdx minus 1, so 1 is sent as 0; a value of 0 would
            // wrap to 255 in the unchecked byte cast.
            ReqData.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);

            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
                 Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            CS_Hope_Complete ReqData = new CS_Hope_Complete();
            ReqData.match_id = Singleton<ColosseumExtManager>.Instance.Match;
            ReqData.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);

            // Zeroes one condition entry per item in TypeInstanceList, so both arrays must hold at
            // least that many entries.
            for (int i = 0; i < Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count; ++i)
            {
                ReqData.condition_value[i] = 0;
                ReqData.is_condition_info[i] = 0;
            }

            ReqData.is_complete_condition = 0;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);

            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
                 Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
        {
            CS_GalaxyMatchComplete ReqData = new CS_GalaxyMatchComplete();
            ReqData.result = 2;
            ReqData.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
            ReqData.match_score = 0;
            ReqData.first_score = 0;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);

            // LastPlayedPartner is cleared in every PVP branch.
            Singleton<FriendListManager>.Instance.LastPlayedPartner = null;

            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
                 Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
        {
            CS_ArenaMatchComplete ReqData = new CS_ArenaMatchComplete();
            ReqData.target_sid = Singleton<PVPArenaManager>.Instance.ArenaMatchTargetSID;
            ReqData.match_score = 0;
            ReqData.first_score = 0;
            ReqData.result = 2;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ARENA_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);

            Singleton<FriendListManager>.Instance.LastPlayedPartner = null;

            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
                 Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
        {
            CS_Club_Pvp_Match_Complete ReqData = new CS_Club_Pvp_Match_Complete();
            ReqData.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
            ReqData.enemy_team_account_sid = Singleton<ClubManager>.Instance.TargetAccountId;
            ReqData.point = 0;
            // Club is the only branch that sends a nonzero lose_point.
            ReqData.lose_point = 1;
            ReqData.my_team_account_sid = Singleton<ClubManager>.Instance.AllyAccountId;

            User targetUser = Singleton<BattleInfo>.Instance.RivalPlayer;
            InvenCard[] targetCards = Singleton<ClubManager>.Instance.TargetTeam;

            // For each team card from ClubManager, this finds the rival's battle card. A non-extra
            // card matches on Handle, and any card also matches on Ch_ID, so extra cards match by
            // character id only. The first match gives its HP rounded up (12.3 becomes 13) and its
            // SkillATB. A team card with no match leaves its slots unset by this loop.
            for (int i = 0; i < targetCards.Length; ++i)
            {
                bool bExtraCard = InvenCard.IsExtraCardID(targetCards[i].CharInfo.Ch_ID, targetCards[i].CharInfo.Ch_Position, targetCards[i].CharInfo.Ch_Element);
                
                for (int j = 0; j < targetUser.m_CardList.Count; ++j)
                {
                    Card tCard = (Card)targetUser.m_CardList[j];

                    if (((!bExtraCard && targetCards[i].Handle == tCard.data.Handle) || targetCards[i].CharInfo.Ch_ID == tCard.data.CharInfo.Ch_ID))
                    {
                        ReqData.reamin_hp[i] = (int) Mathf.Ceil(tCard.HP);
                        ReqData.reamin_cooltime[i] = tCard.SkillATB;
                        break;
                    }
                }
            }

            // The request is handed to MatchManager under PVPCLUB before it is sent.
            Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.PVPCLUB, ReqData);

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);

            Singleton<FriendListManager>.Instance.LastPlayedPartner = null;

            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 2;
        }
        else
        {
            // Default request for all other content, with every score and flag zero.
            CS_MatchComplete ReqData = new CS_MatchComplete();
            ReqData.match_id = Singleton<BattleInfo>.Instance.BattleMatch.match_id;
            ReqData.point = 0;
            ReqData.lose_point = 0;
            ReqData.score = 0;
            ReqData.first_score = 0;
            ReqData.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
            ReqData.ismvp = 0;
            ReqData.isletha_finish = 0;
            ReqData.isspeedgame = 0;

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MATCH_COMPLETE, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);
            Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 1;
        }
    }

    /// <summary>
    /// The colosseum reply chains a colosseum info request, and only that info reply loads the main
    /// scene.
    /// </summary>
    void OnRecv_SC_ColosseumComplete(SC_ColosseumComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, this);
        CS_ColosseumInfo ReqData = new CS_ColosseumInfo();
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);
    }

    /// <summary>
    /// attachedInfoStartOffset is passed unchanged to SetColosseumInfo.
    /// </summary>
    void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);

        LoadMainScene();
    }

    /// <summary>
    /// The completion reply is stored on ColosseumExtManager before the info request is chained.
    /// </summary>
    void OnRecv_SC_Hope_Complete(SC_Hope_Complete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_COMPLETE, this);
        Singleton<ColosseumExtManager>.Instance.CompleteMsg = msg;
        CS_Hope_Info ReqData = new CS_Hope_Info();
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqData, false);
    }

    void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
        Singleton<ColosseumExtManager>.Instance.SetColosseumInfo(msg);

        LoadMainScene();
    }

    void OnRecv_SC_GalaxyMatchComplete(SC_GalaxyMatchComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, this);
        LoadMainScene();
    }

    void OnRecv_SC_ArenaMatchComplete(SC_ArenaMatchComplete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ARENA_MATCH_COMPLETE, this);
        LoadMainScene();
    }

    void OnRecv_SC_Club_Pvp_Match_Complete(SC_Club_Pvp_Match_Complete msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
        // The club reply is kept on ClubManager before the scene changes.
        Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg = msg;

        LoadMainScene();
    }

    void OnRecv_SC_MatchComplete(SC_MatchComplete RepData)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MATCH_COMPLETE, this);
        LoadMainScene();
    }

    /// <summary>
    /// Every reply path ends here: battle cards are reset, the main scene load starts, and unused
    /// assets are unloaded.
    /// </summary>
    void LoadMainScene()
    {
        Singleton<BattleInfo>.Instance.InitAllCards();
        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);

        Resources.UnloadUnusedAssets();
    }
    #endregion
}
