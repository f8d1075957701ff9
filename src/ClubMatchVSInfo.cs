/*
 * Runs the club-match versus screen. Open reads a Club_Pvp_MatchInfo and the ClubManager singleton
 * to fill names, remaining counts, weather, member rows and the power-difference buff. SetPlayers
 * splits the match players into my side and the enemy side, sorts them and picks each side's first
 * player, and most later steps read those two players. Each server request follows one pattern:
 * register this object (or another) for the reply command, send the request, and have the reply
 * handler deregister itself. Ally and target ace ids and account ids are copied into ClubManager
 * before a match starts, and the completion reply is stored there too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClubMatchVSInfo : MonoBehaviour
{
	public ClubGateEffect m_ClubGateEffect;

	public UILabel m_MyClubNameTitle;
	public UILabel m_EnemyClubNameTitle;	
	public UILabel m_MyClubRemain;	
	public UILabel m_EnemyClubRemain;

	public ClubMatchVSMemberInfo m_EnemyClub;
	public MatchWeather m_EnemyClubWeater;   
	public MatchWeather m_MatchWeatherInfoDetail;
	public TweenPosition TwPosWeatherDetail;
	public UILabel LabelWeatherEffect;
	public UILabel m_WeatherPrice;

	public ClubMatchVSMemberInfo m_MyClubMember;
	public ClubMatchVSMemberInfo m_EnemyClubMember;

	public ClubMatchOrderItem[] m_MyMemberOrder;
	public ClubMatchOrderItem[] m_EnemyMemberOrder;

	public GameObject m_WeatherBtn;

	public ClubWarDeckInfoView m_DeckView;

	public UILabel m_MyRevision;
	public UILabel m_EnemyRevision;

	public UISprite m_ActiveCool;
	public GameObject m_PrefabMsgBoxClubItemUse;
	public Transform m_MsgBoxClubItemUseParent;

	/// <summary>
	/// The match snapshot every Open step reads. It must be set through Open(info) before the
	/// parameterless Open runs. A successful weather change updates its weather and weather_cnt in
	/// place.
	/// </summary>
	Club_Pvp_MatchInfo m_MatchInfo;

	/// <summary>
	/// Rebuilt on each Open by SetPlayers. Index i lines up with the order-item arrays, so each
	/// list needs at least as many entries as its array.
	/// </summary>
	List<Club_Pvp_Matching_Player> m_MyPlayers;
	List<Club_Pvp_Matching_Player> m_EnemyPlayers;

	/// <summary>
	/// Set by SetPlayers to the first player with match_result 1 or 0. It is not cleared there, so
	/// if no player qualifies it keeps its earlier value. OnClickMatchOrder replaces my side's
	/// player with the row the user picks.
	/// </summary>
	Club_Pvp_Matching_Player m_MyFirstPlayer;
	Club_Pvp_Matching_Player m_EnemyFirstPlayer;

	ClubMatchOrderItem m_SelectedOrder;
	/// <summary>
	/// Holds the member between the user-info request and its reply, which carries no member of its
	/// own.
	/// </summary>
	Club_Pvp_Matching_Player m_PlayerForDeckView;
	MsgBoxClubItemUse m_MsgBoxClubItemUse;
	/// <summary>
	/// Localized match-situation text built in SetRemainPlayer and passed to whichever order row is
	/// selected.
	/// </summary>
	string m_Current;
	bool userwin;

	/// <summary>
	/// Registered with the back-button manager only while the view is active; OnDisable undoes it.
	/// </summary>
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void AppBackButtonClick()
	{
		// Requires the parent object to carry a ClubMatchContents component.
		transform.parent.GetComponent<ClubMatchContents>().Open();
	}

	public void Open(Club_Pvp_MatchInfo info)
	{
		m_MatchInfo = info;
		Open();
	}

	/// <summary>
	/// Call order matters: SetRemainPlayer fills m_Current before SetMemberOrder uses it,
	/// EnemyWeather is stored before SetWeather reads it, and SetPlayers picks the first players
	/// before the member panels and revision skill use them.
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);
		if (Singleton<ClubManager>.Instance.IsPreSeason)
		{
			m_ClubGateEffect.StartPre();
		}
		else
		{
			m_ClubGateEffect.StartNormal();
		}

		var mineClub = Singleton<ClubManager>.Instance.MyClub.Club;
		m_MyClubNameTitle.text = Util.GetStringTrimNull(mineClub.club_name, 0, 0);
		m_EnemyClubNameTitle.text = Util.GetStringTrimNull(m_MatchInfo.enemy_club_name, 0, 0);

		SetRemainPlayer();

		m_EnemyClub.SetData(m_MatchInfo, true);
		// SetWeather reads the weather back from ClubManager rather than from m_MatchInfo, so it
		// is stored here first.
		Singleton<ClubManager>.Instance.EnemyWeather = (eWEATHER)m_MatchInfo.weather;
		SetWeather();
		SetWeatherPrice();

		SetPlayers();

		m_MyClubMember.SetData(m_MatchInfo, m_MyFirstPlayer);
		m_EnemyClubMember.SetData(m_MatchInfo, m_EnemyFirstPlayer);

		SetMemberOrder();

		SetClubWarRevisionSkill(m_MyFirstPlayer.ability, m_EnemyFirstPlayer.ability);        
		// Only when my first player's match_result is 1 is the start info requested to set the
		// cooldown button; otherwise the button's parent is hidden.
		bool available = m_MyFirstPlayer.match_result == 1;
		if (available)
		{
			SendCurrentInfo();
		}
		m_ActiveCool.transform.parent.gameObject.SetActive(available);
	}

	void SetWeather()
	{
		m_EnemyClubWeater.SetWeather(Singleton<ClubManager>.Instance.EnemyWeather, false);
		// 정보
		m_MatchWeatherInfoDetail.SetWeather(Singleton<ClubManager>.Instance.EnemyWeather, true);
		LabelWeatherEffect.text = string.Empty;
		// If no skill exists for the weather's skill id, the effect label stays empty.
		Skill skillWeather = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(Singleton<ClubManager>.Instance.EnemyWeather));
		if (skillWeather != null)
		{
			LabelWeatherEffect.text = skillWeather.GetDescStr(1, 1);
		}
	}

	void SetWeatherPrice()
	{
		// int.Parse throws if the property text is not a number.
		int changeMax = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_weather_max_change"));
		// In pre-season the change cap does not apply and the price is 0.
		if (!Singleton<ClubManager>.Instance.IsPreSeason && m_MatchInfo.weather_cnt >= changeMax)
		{
			m_WeatherPrice.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_vs_weather_gold_fail_button");
			return;
		}

		m_WeatherPrice.text = UIUtil.ConvertToNumStrWithComma(GetWeatherChangePrice());
	}
	int GetWeatherChangePrice()
	{
		if (Singleton<ClubManager>.Instance.IsPreSeason)
		{
			return 0;
		}

		// The price grows with each change already made; with the property at 100 and weather_cnt
		// 2 it is (2 + 1) * 100 = 300.
		return ((m_MatchInfo.weather_cnt + 1) * int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_weather_change")));
    }

    void SetCooltimeBtn(bool isUsed)
    {
        // When true, the "on" sprite is shown and the parent's collider is turned off, so the
        // button ignores clicks.
        if (isUsed)
        {
            m_ActiveCool.spriteName = "club_item_cooltime_reset_on";
            m_ActiveCool.transform.parent.collider.enabled = false;
        }
        else 
        {
            m_ActiveCool.spriteName = "club_item_cooltime_reset_off";
            m_ActiveCool.transform.parent.collider.enabled = true;
        }
    }

	void SendCurrentInfo()
	{
		// The receiver is registered before sending so the reply is routed to
		// OnRecv_SC_Club_Pvp_Match_Start_Info.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO, this);

		Singleton<ClubManager>.Instance.AllyAceId = m_MyFirstPlayer.ace_player_id;
		Singleton<ClubManager>.Instance.TargetAceId = m_EnemyFirstPlayer.ace_player_id;

		CS_Club_Pvp_Match_Start_Info sendMsg = new CS_Club_Pvp_Match_Start_Info();
		sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		sendMsg.alliance_account_sid = m_MyFirstPlayer.account_sid;
		sendMsg.enemy_team_account_sid = m_EnemyFirstPlayer.account_sid;
		Singleton<ClubManager>.Instance.AllyAccountId = m_MyFirstPlayer.account_sid;
		Singleton<ClubManager>.Instance.TargetAccountId = m_EnemyFirstPlayer.account_sid;

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
	}

	void OnRecv_SC_Club_Pvp_Match_Start_Info(SC_Club_Pvp_Match_Start_Info msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO, this);

        // A negative first cooldown entry marks the item as used: -1 disables the button, 0
        // enables it.
        SetCooltimeBtn(msg.reamin_cooltime[0] < 0);
    }

    void SetMemberOrder()
	{
		// When my first player's match_result is 1, every row is passed false and none is
		// selected. Otherwise rows are interactive and my first player's row is highlighted.
		bool isWin = m_MyFirstPlayer.match_result == 1;
		for (int i = 0; i < m_MyMemberOrder.Length; i ++)
		{
			m_MyMemberOrder[i].SetData(m_MyPlayers[i], !isWin, this);
			if (m_MyPlayers[i].account_sid == m_MyFirstPlayer.account_sid && !isWin)
			{
				m_MyMemberOrder[i].SetSelected(true, m_Current);
				// OnClickMatchOrder later deselects this row without a null check, so a row must
				// be chosen here before the user can pick another.
				m_SelectedOrder = m_MyMemberOrder[i];
			}
			else
			{
				m_MyMemberOrder[i].SetSelected(false, null);
			}
		}

		for (int i = 0; i < m_EnemyMemberOrder.Length; i ++)
		{
			// Enemy rows are never interactive.
			m_EnemyMemberOrder[i].SetData(m_EnemyPlayers[i], false, this);
		}
	}

	void SetPlayers()
	{
		m_MyPlayers = new List<Club_Pvp_Matching_Player>();
		m_EnemyPlayers = new List<Club_Pvp_Matching_Player>();

		for (int i = 0; i < m_MatchInfo.match_player.Length; i++)
		{
			// Players with camp_sort 0 go to my side; every other value goes to the enemy side.
			if (m_MatchInfo.match_player[i].camp_sort == 0)
			{
				m_MyPlayers.Add(m_MatchInfo.match_player[i]);
			}
			else
			{
				m_EnemyPlayers.Add(m_MatchInfo.match_player[i]);
			}
		}

		// 내 소트
		m_MyPlayers.Sort(SortByMatchResult);

		// 상대꺼 소트
		m_EnemyPlayers.Sort(SortByVSOrder);


		// Because of the descending sort, any result-1 player comes before result-0 players. For
		// example, results [0, 1, 1] become [1, 1, 0], and the result-1 player with the lowest
		// vsorder is picked.
		for (int i = 0; i < m_MyPlayers.Count; i ++)
		{
			if (m_MyPlayers[i].match_result == 1 ||	// 졌으면서, 다음 경기가 남은 놈
				m_MyPlayers[i].match_result == 0)	// 관리외
			{
				m_MyFirstPlayer = m_MyPlayers[i];
				break;
			}
		}

		for (int i = 0; i < m_EnemyPlayers.Count; i ++)
		{
			if (m_EnemyPlayers[i].match_result == 1 ||	// 졌으면서, 다음 경기가 남은 놈
				m_EnemyPlayers[i].match_result == 0)	// 관리외
			{
				m_EnemyFirstPlayer = m_EnemyPlayers[i];
				break;
			}
		}
	}

	/// <summary>
	/// Returns -1 when a has the larger match_result, which puts larger results earlier, and falls
	/// back to vsorder on equal results.
	/// </summary>
	int SortByMatchResult(Club_Pvp_Matching_Player a, Club_Pvp_Matching_Player b)
	{
		if (a.match_result == b.match_result)
		{
			return SortByVSOrder(a, b);
		}

		if (a.match_result < b.match_result)
		{
			return 1;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Orders by ascending vsorder.
	/// </summary>
	int SortByVSOrder(Club_Pvp_Matching_Player a, Club_Pvp_Matching_Player b)
	{
		if (a.vsorder < b.vsorder)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

	void SetRemainPlayer()
	{
		int myRemainCnt = 0;
		int enemyRemainCnt = 0;

		for (int i = 0; i < m_MatchInfo.match_player.Length; i ++)
		{
			// Only match_result 0 or 1 counts as a player still remaining.
			if (m_MatchInfo.match_player[i].match_result == 0 ||
				m_MatchInfo.match_player[i].match_result == 1)
			{
				if (m_MatchInfo.match_player[i].camp_sort == 0)
				{
					myRemainCnt ++;
				}
				else
				{
					enemyRemainCnt ++;
				}
			}
		}

		string currentName = null;
		// The current match index is the number of order slots minus my remaining players. With 5
		// slots and 3 remaining, 5 - 3 = 2 selects the "3rd" key. A difference outside 0–4 leaves
		// the key null.
		switch (m_MyMemberOrder.Length - myRemainCnt)
		{
		case 0:
			{
				currentName = "ui_ch_game_situation_1st";
			}
			break;
		case 1:
			{
				currentName = "ui_ch_game_situation_2nd";
			}
			break;
		case 2:
			{
				currentName = "ui_ch_game_situation_3rd";
			}
			break;
		case 3:
			{
				currentName = "ui_ch_game_situation_4th";
			}
			break;
		case 4:
			{
				currentName = "ui_ch_game_situation_5th";
			}
			break;
		}
		m_Current = SingletonBehaviour<DBManager>.Instance.GetText(currentName);
		m_MyClubRemain.text = myRemainCnt.ToString();
		m_EnemyClubRemain.text = enemyRemainCnt.ToString();
	}

	void OnClickBattleStart()
	{
        // The reply to this start request is handled by the parent's GameListCLUB, not this view,
        // so that object is prepared and registered as the receiver.
        GameListCLUB gameList = transform.parent.GetComponent<ClubMatchContents>().m_GameListClub;
        gameList.SetGameList(null, eCHAPTER.CLUB, false);
        
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO, gameList);

		// Sends the same request as SendCurrentInfo, using whichever player the user last
		// selected.
		Singleton<ClubManager>.Instance.AllyAceId = m_MyFirstPlayer.ace_player_id;
		Singleton<ClubManager>.Instance.TargetAceId = m_EnemyFirstPlayer.ace_player_id;

		CS_Club_Pvp_Match_Start_Info sendMsg = new CS_Club_Pvp_Match_Start_Info();
		sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		sendMsg.alliance_account_sid = m_MyFirstPlayer.account_sid;
		sendMsg.enemy_team_account_sid = m_EnemyFirstPlayer.account_sid;
		Singleton<ClubManager>.Instance.AllyAccountId = m_MyFirstPlayer.account_sid;
		Singleton<ClubManager>.Instance.TargetAccountId = m_EnemyFirstPlayer.account_sid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);

		// Deactivating the view also triggers OnDisable, which removes the back-button
		// registration.
		gameObject.SetActive(false);
	}

	/// <summary>
    /// 자신의 router중에서 하나를 선택하면, 밖에서 1회 호출됨
    /// </summary>
    /// <param name="matchOrder"></param>
    public void OnClickMatchOrder(ClubMatchOrderItem matchOrder)
    {
        // Moves the highlight from the previous row to the clicked one, passing along the current
        // situation text.
        m_SelectedOrder.SetSelected(false, null);
		m_SelectedOrder = matchOrder;
		m_SelectedOrder.SetSelected(true, m_Current);

		// Changing the first player also changes the account sent on battle start and the ability
		// used for the power-difference buff.
		m_MyFirstPlayer = m_SelectedOrder.m_Member;
        m_MyClubMember.SetData(m_MatchInfo, m_MyFirstPlayer);
        SetClubWarRevisionSkill(m_MyFirstPlayer.ability, m_EnemyFirstPlayer.ability);
    }

	/// <summary>
	/// Stores the member and requests that player's deck; the reply arrives in
	/// OnRecv_SC_Club_Pvp_UserInfo.
	/// </summary>
	public void OnClickMatchOrderView(Club_Pvp_Matching_Player member)
	{
		m_PlayerForDeckView = member;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_USERINFO, this);
		CS_Club_Pvp_UserInfo sendMsg = new CS_Club_Pvp_UserInfo();
		sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		sendMsg.view_account_sid = member.account_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
	}

	void OnRecv_SC_Club_Pvp_UserInfo(SC_Club_Pvp_UserInfo msg, int attachedInfoStartOffset)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_USERINFO, this);

		// The reply is followed by msg.count Card_Pvp records laid end to end in RecvBuf. Record i
		// starts at offset + i * unitSize, so with a unitSize of 40, record 2 starts at offset +
		// 80.
		int unitSize = CNetConverter.GetSize<Card_Pvp>();
		List<Card_Pvp> deckList = new List<Card_Pvp>();
		for (int i = 0; i < msg.count; i++)
		{
			deckList.Add(
				CNetConverter.ByteArrayToObject<Card_Pvp>(
					SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * unitSize));
		}
		Debug.Log(deckList.Count);

		m_DeckView.SetData(m_MatchInfo, m_PlayerForDeckView, deckList);
	}
    
	void OnClickWeatherChangeBtn()
	{
		// Applies the same cap check as SetWeatherPrice, but shows a notice instead of sending
		// when the cap is reached.
		int changeMax = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_weather_max_change"));
		if (!Singleton<ClubManager>.Instance.IsPreSeason && m_MatchInfo.weather_cnt >= changeMax)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
				"ui_clubwar_vs_weather_gold_fail_title", "ui_clubwar_vs_weather_gold_max_fail", null, null);
			return;
		}

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_WEATHER, this);
		CS_Club_Pvp_Weather sendMsg = new CS_Club_Pvp_Weather();
		sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		// Sends the current weather type; the reply carries the new type.
		sendMsg.weather_type = m_MatchInfo.weather;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
	}

	void OnRecv_SC_Club_Pvp_Weather(SC_Club_Pvp_Weather msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_WEATHER, this);

		// Result 0 is success; results 2 and 3 get specific notices, and any other code is shown
		// as the notice title.
		if (msg.result == 0)
		{
			m_MatchInfo.weather = msg.weather_type;
			Singleton<ClubManager>.Instance.EnemyWeather = (eWEATHER)msg.weather_type;
			SetWeather();

			// Gold is taken from the server's remaining amount instead of being subtracted
			// locally.
			SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold = msg.remain_cost;
            StartCoroutine(EnableRefreshUI());

            // weather_cnt is incremented before SetWeatherPrice so the label shows the price of
            // the next change.
            m_MatchInfo.weather_cnt++;
			SetWeatherPrice();
		}
		else if (msg.result == 2)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
				"ui_clubwar_vs_weather_gold_fail_title", "ui_clubwar_vs_weather_gold_shortage_fail", null, null);
		}
		else if (msg.result == 3)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
				"ui_clubwar_vs_weather_gold_fail_title", "ui_clubwar_vs_weather_gold_max_fail", null, null);
		}
		else
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, msg.result.ToString(), string.Empty, null, null);
		}
	}

    IEnumerator EnableRefreshUI()
    {
        SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false);

        // Collects inactive children too, so every widget under the button is dimmed and restored.
        UIWidget[] conts = m_WeatherBtn.GetComponentsInChildren<UIWidget>(true);
        m_WeatherBtn.collider.enabled = false;
        foreach (UIWidget item in conts)
        {
            item.alpha = 0.5f;
        }

        // The button stays disabled for one frame plus 1.5 seconds before it is restored.
        yield return null;
        yield return new WaitForSeconds(1.5f);

        m_WeatherBtn.collider.enabled = true;
        foreach (UIWidget item in conts)
        {
            item.alpha = 1f;
        }
    }

    // 전력차이에 의한 버프
    public void SetClubWarRevisionSkill(int nUserCapacity, int nRivalCapacity)
    {
        // Both labels are hidden first, so at most one is shown afterwards.
        m_MyRevision.transform.parent.gameObject.SetActive(false);
        m_EnemyRevision.transform.parent.gameObject.SetActive(false);

        // 1000단위
        int nDiff = Mathf.Abs((nUserCapacity - nRivalCapacity) / 1000);
        int nMax = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_skill_max"));
        // The step count is capped by a DB property and passed to the skill text as its level.
        nDiff = Mathf.Min(nDiff, nMax);
        if (nDiff > 0)
        {           
            int nSkillId = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_skill"));
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillId);
            if (skill != null)
            {
                // The label of the side with the lower ability shows the buff.
                UILabel label = nUserCapacity < nRivalCapacity ? m_MyRevision : m_EnemyRevision;
                label.transform.parent.gameObject.SetActive(true);
                label.text = skill.GetDescStr(1, nDiff);
            }
        }
    }

    /// <summary>
    /// Creates the popup once, under the given parent with unit scale and zero local position, and
    /// reuses it on later calls.
    /// </summary>
    MsgBoxClubItemUse CreateMsgBoxClubItemUse()
    {
        if (m_MsgBoxClubItemUse == null)
        {
            GameObject go = Instantiate(m_PrefabMsgBoxClubItemUse) as GameObject;
            Transform trans = go.transform;
            trans.parent = m_MsgBoxClubItemUseParent;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            m_MsgBoxClubItemUse = go.GetComponent<MsgBoxClubItemUse>();
        }
        return m_MsgBoxClubItemUse;
    }
   
    void OnClickUseCooltimeItem()
    {
        // If the normal inventory has not been loaded, the item list is fetched first, and the
        // popup opens from the reply handler.
        if (Singleton<ClubItemInventory>.Instance.IsInitNormal == false)
        {
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_LIST, this);
            CS_Club_Item_List packet = new CS_Club_Item_List();
            packet.club_sid = Singleton<ClubManager>.Instance.GetClubSID();
            packet.master = false;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(packet);
        }
        else
        {
            OpenItemUse();
        }
    }

    void OnRecv_SC_Club_Item_List(SC_Club_Item_List msg, int attachedInfoStartOffset)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_LIST, this);
        int unitSize = CNetConverter.GetSize<Club_Item>();

        // Clears only the inventory half named by msg.master, then reads msg.count Club_Item
        // records placed end to end from the offset.
        Singleton<ClubItemInventory>.Instance.Clear(msg.master);
        for (int i = 0; i < msg.count; i++)
        {
            var item = CNetConverter.ByteArrayToObject<Club_Item>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * unitSize);
                    
            Singleton<ClubItemInventory>.Instance.SetClubItem(item);
        }

        // Marks the matching half of the inventory as loaded so later clicks skip the fetch.
        if (msg.master)
        {
            Singleton<ClubItemInventory>.Instance.IsInitMaster = true;
        }
        else
        {
            Singleton<ClubItemInventory>.Instance.IsInitNormal = true;
        }
            
        OpenItemUse();
    }

    void OpenItemUse()
    {
        var type = eClubWarItemType.COOLTIME;
        var item = SingletonBehaviour<DBManager>.Instance.GetClubWarItem((int)type);

        // Shows the cooldown item and the count the user owns; confirming the popup runs the
        // delegate that sends the use request.
        CreateMsgBoxClubItemUse().OpenItem(false,
            ClubItemInventory.GetSpriteName(type), ClubWarItemPopup.GetTypeTextID(item.ClubWar_Item_Type), item.ClubWar_Item_Text, ClubWarItemPopup.GetTypeContentID(type),
            Singleton<ClubItemInventory>.Instance.GetClubItemCnt(type),
            delegate
            {
                SendCooltimeItemUse();
            });
    }

    void SendCooltimeItemUse()
    {
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);

        var packet = new CS_Club_Item_Use();
        packet.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
        packet.item_id = (int)eClubWarItemType.COOLTIME;
        
        // The flag is reset before sending so the next click fetches the list again with updated
        // counts.
        Singleton<ClubItemInventory>.Instance.IsInitNormal = false;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(packet);
    }

    void OnRecv_SC_Club_Item_Use(SC_Club_Item_Use msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_ITEM_USE, this);
        if (msg.result == 0)
        {
            // On success the whole view is rebuilt with the same match info, which requests the
            // cooldown state again.
            Open(m_MatchInfo);
        }
        else
        {
            // Failure notices are shown only when the message box manager exists: 2 and 4 get
            // cooldown-specific keys, 3 a generic item failure, and any other code a database
            // error text.
            if (MsgBoxManager.Instance != null)
            {
                if (msg.result == 2)
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_cooltime_fail_title", "ui_clubwar_item_use_cooltime_first_fail");
                }
                else if (msg.result == 3)
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_clubwar_item_use_fail_content");
                }
                else if (msg.result == 4)
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_cooltime_fail_title", "ui_clubwar_item_use_cooltime_full_fail");
                }
                else
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_use_fail_title", "ui_forum_error_db_error");
                }
            }
        }
    }
	void OnClickWeatherDetail()
	{
		// The detail panel toggles only when its tween is fully at one end, so clicks during the
		// animation are ignored.
		if (TwPosWeatherDetail.tweenFactor >= 1.0f)
		{
			TwPosWeatherDetail.Play(false);
		}
		else if (TwPosWeatherDetail.tweenFactor <= 0.0f)
		{
			TwPosWeatherDetail.Play(true);
		}
	}

	void OnClickEnemyWin()
	{
	}

	void OnClickUserWin()
	{
	}

	void OnRecv_SC_Club_Pvp_Match_Start(SC_Club_Pvp_Match_Start msg)
	{
		// Builds the completion message from the account ids stored in ClubManager; userwin
		// decides which of point and lose_point is 1.
		CS_Club_Pvp_Match_Complete sendMsg = new CS_Club_Pvp_Match_Complete();
		sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		sendMsg.enemy_team_account_sid = Singleton<ClubManager>.Instance.TargetAccountId;
		sendMsg.point = userwin ? 1 : 0;
		sendMsg.lose_point = userwin ? 0 : 1;
		sendMsg.my_team_account_sid = Singleton<ClubManager>.Instance.AllyAccountId;
		// Every slot gets hp 1 and cooldown 0. The loop uses reamin_hp's length for both arrays,
		// so reamin_cooltime must be at least as long.
		for (int i = 0 ; i < sendMsg.reamin_hp.Length ; i++)
		{
			sendMsg.reamin_hp[i] = 1;
			sendMsg.reamin_cooltime[i] = 0;
		}

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
	}

	void OnRecv_SC_Club_Pvp_Match_Complete(SC_Club_Pvp_Match_Complete msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);

		// The reply is stored on ClubManager for other code to read; this view does nothing else
		// with it.
		Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg = msg;
	}
}
