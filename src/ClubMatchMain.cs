/*
 * Drives the club match screen: season state, club weather and notice, the match button, the
 * season-reward button and a paged ranking list with a member tab and a club tab. Each Open
 * overload stores the rank array and either the member list or the match info, then Show refreshes
 * every section. Rank pages are drawn from local lists when those hold enough entries; otherwise a
 * request is sent, and the matching OnRecv handler fills the list and redraws through
 * UpdateRankPage. CurPage, TabPage and CurMaxList are shared by all paging methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubMatchMain : MonoBehaviour
{
	/// <summary>
	/// Members handed to the first Open overload; passed on to member select when the battle button
	/// is pressed before a match exists.
	/// </summary>
	private List<ClubMatchMemberData> m_PVPMembers;

	/// <summary>
	/// Default page cap for the club tab: GetTotalRankCount assumes rank items times 20 entries
	/// until it meets an entry with club_sid 0.
	/// </summary>
	private const int c_nMaxPage = 20;

	public ClubGateEffect m_ClubGateEffect;
	public ClubInfoBehaviour m_MyClubNotice;
	public ClubNoticePopup m_ClubNoticePopup;
	public ClubRankItem[] m_ClubRankItem;
	public UILabel m_LabelPageCur;
	public UILabel m_LabelPageTotal;
	public UIButton m_LeftPageBtn;
	public UIButton m_RightPageBtn;

	public TweenAlphaGroup BtnPrevSeasonRewardTw;

	public MatchWeather m_ClubWeather;
	
	public ClubInfoBehaviour m_ClubInfo;
	public ClubMatchVSMemberInfo m_MyMemberInfo;
	public ClubMatchVSMemberInfo m_EnemyMemberInfo;

	public GameObject m_MatchAble;
	public GameObject m_MatchClose;
	public GameObject m_MatchIng;

	public UICheckbox m_ClubRanking;
	public UICheckbox m_ClubMemRanking;

	public ClubballRefill m_ClubballRefill;
	public GameObject m_SSeason;
	public GameObject m_PSeason;
	public UISlider m_SliderTime;
	public UILabel m_SliderTimeLabel;

	private Club_Pvp_MatchInfo m_PVPMatchInfo;

	private int CurPage;
	private int TabPage;
	/// <summary>
	/// Entry count last seen for the active tab; the tab handlers set it to -1 so the member tab
	/// fetches afresh.
	/// </summary>
	private int CurMaxList;
	private eWEATHER m_eWeather;
	private bool m_MatchingDone = false;
	private DateTime m_CooltimeFreeEnd;

	private List<ClubPvpMemRank> m_CurrentClubMemRank = new List<ClubPvpMemRank>();
	private List<ClubPvp_Rank> m_CurrentClubRank = new List<ClubPvp_Rank>();

	void Awake()
	{
		m_ClubRanking.onStateChange = OnCheckClubRanking;
		m_ClubMemRanking.onStateChange = OnCheckClubMemRanking;
	}

	/// <summary>
	/// Polls each frame so the no-ball state switches to the match-ready state as soon as
	/// PlayerAssetManager.ClubGlobe rises above zero.
	/// </summary>
	void Update()
	{
		if (m_MatchClose.activeSelf == true && SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe > 0)
		{
			SetMatchBtn(false);
		}
	}

	void Show()
	{
		gameObject.SetActive(true);

		BasicClub Club = Singleton<ClubManager>.Instance.MyClub.Club;

		uint remainTime = 0;
		m_SSeason.SetActive(!Singleton<ClubManager>.Instance.IsPreSeason);
		m_PSeason.SetActive(Singleton<ClubManager>.Instance.IsPreSeason);
		if (Singleton<ClubManager>.Instance.IsPreSeason)
		{
			m_ClubGateEffect.StartPre();
			//14일
			remainTime = 14 * 24 * 60 * 60;
		}
		else
		{
			m_ClubGateEffect.StartNormal();
			//42일 
			remainTime = 42 * 24 * 60 * 60;
		}

		m_SliderTime.gameObject.SetActive(true);
		// The span passed with the season end time is 14 days (1,209,600 seconds) in pre-season
		// and 42 days (3,628,800 seconds) otherwise.
		UIUtil.SetRemainTime(m_SliderTime, Singleton<ClubManager>.Instance.SeasonEndTime, remainTime, false);
		m_SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(Singleton<ClubManager>.Instance.SeasonEndTime);

		m_eWeather = (eWEATHER)Club.weather;
		m_ClubWeather.SetWeather(m_eWeather, false, true, true);
		m_MyClubNotice.SetData(Club);
		m_ClubInfo.SetData(Club);

		SetMatchBtn(m_MatchingDone);
		SetRewardBtn();
		SetRankingInfo();
	}

	/// <summary>
	/// Opens the screen before a match exists: stores the member list and cooldown end, copies the
	/// rank array into a new list and clears m_MatchingDone so the match button follows the club
	/// ball count.
	/// </summary>
	public void Open(ClubPvp_Rank[] rank, List<ClubMatchMemberData> pvpmembers, DateTime CooltimeFreeEnd)
	{
		m_PVPMembers = pvpmembers;
		m_MyMemberInfo.SetData(m_PVPMembers);

		m_CooltimeFreeEnd = CooltimeFreeEnd;

		m_CurrentClubRank = new List<ClubPvp_Rank>();
		for (int i = 0; i < rank.Length; ++i)
		{
			m_CurrentClubRank.Add(rank[i]);
		}
		if (TabPage == 1)
		{
			CurMaxList = m_CurrentClubRank.Count;
			CurPage = 0;
		}

		m_MatchingDone = false;
		Show();
	}

	/// <summary>
	/// Opens the screen when a match is already set: keeps the match info, which SetMatchBtn also
	/// uses to fill the enemy side, and sets m_MatchingDone so the button shows the match in
	/// progress.
	/// </summary>
	public void Open(ClubPvp_Rank[] rank, Club_Pvp_MatchInfo info)
	{
		m_PVPMatchInfo = info;
		m_MyMemberInfo.SetData(m_PVPMatchInfo, false);

		m_CurrentClubRank = new List<ClubPvp_Rank>();
		for (int i = 0; i < rank.Length; ++i)
		{
			m_CurrentClubRank.Add(rank[i]);
		}
		if (TabPage == 1)
		{
			CurMaxList = m_CurrentClubRank.Count;
			CurPage = 0;
		}

		m_MatchingDone = true;
		Show();
	}

	#region Reward
	/// <summary>
	/// The previous-season reward button pulses only in pre-season while RewardCk is 0; in every
	/// other case its tween is stopped and it is dimmed to half alpha.
	/// </summary>
	private void SetRewardBtn()
	{
		if (!Singleton<ClubManager>.Instance.IsPreSeason)
		{
			BtnPrevSeasonRewardTw.enabled = false;
			BtnPrevSeasonRewardTw.alpha = 0.5f;
		}
		else
		{
			if (Singleton<ClubManager>.Instance.RewardCk == 0)
			{
				BtnPrevSeasonRewardTw.Play(true);
				BtnPrevSeasonRewardTw.Reset();
			}
			else
			{
				BtnPrevSeasonRewardTw.enabled = false;
				BtnPrevSeasonRewardTw.alpha = 0.5f;
			}
		}
	}
	#endregion

	#region Match
	/// <summary>
	/// Exactly one of the three button states stays active: in-progress when a match exists,
	/// otherwise ready with club balls left or closed with none.
	/// </summary>
	private void SetMatchBtn(bool matchingF)
	{
		m_MatchAble.SetActive(false);
		m_MatchClose.SetActive(false);
		m_MatchIng.SetActive(false);

		if (matchingF == true)
		{
			m_MatchIng.SetActive(true);
			m_EnemyMemberInfo.SetData(m_PVPMatchInfo, true);
		}
		else
		{
			if (SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe > 0)
			{
				m_MatchAble.SetActive(true);
			}
			else
			{
				m_MatchClose.SetActive(true);
			}
		}
	}


	private void SetRankingInfo()
	{
		UpdateRankPage(CurPage);
	}
	#endregion


	void UpdateRankPage(int nPage)
	{
		if (TabPage == 0)
			UpdateClubMemberRankPage(nPage);
		else if (TabPage == 1)
			UpdateClubRankPage(nPage);

		UpdatePageLabel();
	}

	/// <summary>
	/// Requests the member ranking when CurMaxList is below the list count, which after a tab
	/// switch (-1 against 0 or more) is always true; otherwise draws page nPage from the local
	/// list.
	/// </summary>
	void UpdateClubMemberRankPage(int nPage)
	{
		if (CurMaxList < m_CurrentClubMemRank.Count)
		{
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MEM_RANK, this);
			CS_ClubPvp_Member_Rank pkCSClubPvpMemberRank = new CS_ClubPvp_Member_Rank();
			pkCSClubPvpMemberRank.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pkCSClubPvpMemberRank, false);
			CurMaxList = m_CurrentClubMemRank.Count;
		}
		else
		{
			for (int i = 0; i < m_ClubRankItem.Length; ++i)
			{
				// Slots past the list end get an empty entry; with 5 items, page 1 of a 7-entry
				// list fills 2 rows and blanks 3.
				if (nPage * m_ClubRankItem.Length + i >= m_CurrentClubMemRank.Count)
				{
					m_ClubRankItem[i].SetData(new ClubPvpMemRank());
				}
				else
				{
					m_ClubRankItem[i].SetData(m_CurrentClubMemRank[nPage * m_ClubRankItem.Length + i]);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the member list with msg.count records read from the shared receive buffer, then
	/// redraws the current page.
	/// </summary>
	void OnRecv_SC_ClubPvp_Member_Rank(SC_ClubPvp_Member_Rank msg, int attachedInfoStartOffset)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MEM_RANK, this);
		int _nStructSize = CNetConverter.GetSize<ClubPvpMemRank>();

		m_CurrentClubMemRank = new List<ClubPvpMemRank>();
		for (int i = 0; i < msg.count; i++)
		{
			// Records lie back to back after the attached-info offset; record 2 of size 40
			// starting at offset 16 begins at 96.
			int _nOffset = attachedInfoStartOffset + (i * _nStructSize);
			ClubPvpMemRank _tItemDesc = CNetConverter.ByteArrayToObject<ClubPvpMemRank>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, _nOffset, null);
			m_CurrentClubMemRank.Add(_tItemDesc);
		}

		CurMaxList = m_CurrentClubMemRank.Count;
		UpdateRankPage(CurPage);
	}

	/// <summary>
	/// Requests page nPage when the local list is shorter than (nPage + 1) times the item count;
	/// with 5 items, page 2 needs 15 entries, so a list of 10 sends page = 2.
	/// </summary>
	void UpdateClubRankPage(int nPage)
	{
		if (m_CurrentClubRank.Count < (nPage + 1) * m_ClubRankItem.Length)
		{
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_RANK, this);
			CS_ClubPvp_Rank pkClubPvpRank = new CS_ClubPvp_Rank();
			pkClubPvpRank.page = nPage;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pkClubPvpRank, false);
			CurMaxList = m_CurrentClubRank.Count;
		}
		else
		{
			for (int i = 0; i < m_ClubRankItem.Length; ++i)
			{
				m_ClubRankItem[i].SetData(m_CurrentClubRank[nPage * m_ClubRankItem.Length + i]);
			}
		}
	}

	/// <summary>
	/// Appends the returned ranks rather than replacing the list, so earlier pages stay cached,
	/// then redraws the current page.
	/// </summary>
	void OnRecv_SC_ClubPvp_Rank(SC_ClubPvp_Rank msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_RANK, this);

		for (int i = 0; i < msg.rank.Length; ++i)
		{
			m_CurrentClubRank.Add(msg.rank[i]);
		}

		CurMaxList = m_CurrentClubRank.Count;
		UpdateRankPage(CurPage);
	}

	void UpdatePageLabel()
	{
		m_LabelPageCur.text = (CurPage + 1).ToString();

		int MaxPage = 0;
		if (GetTotalRankCount() - 1 == 0)
		{
			MaxPage = 0;
		}
		else
		{
			// Integer division gives the last 0-based page: 23 entries with 5 items give 22 / 5 =
			// 4, shown as 5 pages.
			MaxPage = Mathf.Max(0, (GetTotalRankCount() - 1) / m_ClubRankItem.Length);
		}
		m_LabelPageTotal.text = (MaxPage + 1).ToString();

		UIButtonExt.SetEnableWithOtherWidgets(m_LeftPageBtn, !(CurPage == 0));
		UIButtonExt.SetEnableWithOtherWidgets(m_RightPageBtn, !(CurPage == MaxPage));
	}

	/// <summary>
	/// Club tab: rank items times c_nMaxPage, or i + 1 when entry i is the first with club_sid 0.
	/// Member tab: the member list count, or member_now_count when the list is null.
	/// </summary>
	int GetTotalRankCount()
	{
		int MaxPage = 0;
		if (TabPage == 1)
		{
			MaxPage = m_ClubRankItem.Length * c_nMaxPage;
			for (int i = 0; i < m_CurrentClubRank.Count; ++i)
			{
				if (m_CurrentClubRank[i].club_sid == 0)
				{
					MaxPage = (i + 1);
					break;
				}
			}
		}
		else
		{
			if (m_CurrentClubMemRank == null)
				MaxPage = Singleton<ClubManager>.Instance.MyClub.Club.member_now_count;
			else
				MaxPage = m_CurrentClubMemRank.Count;
		}

		return MaxPage;
	}

	#region EventHandler
	void OnClickLeftPageBtn()
	{
		--CurPage;
		if (CurPage < 0)
		{
			CurPage = 0;
			return;
		}

		UpdateRankPage(CurPage);
	}

	void OnClickRightPageBtn()
	{
		++CurPage;
		if (CurPage > GetTotalPage())
		{
			CurPage = GetTotalPage();
			return;
		}

		UpdateRankPage(CurPage);
	}

	int GetTotalPage()
	{
		int MaxPage = 0;
		if (GetTotalRankCount() - 1 == 0)
		{
			MaxPage = 0;
		}
		else
		{
			MaxPage = Mathf.Max(0, (GetTotalRankCount() - 1) / m_ClubRankItem.Length);
		}

		return MaxPage;
	}

	/// <summary>
	/// Outside pre-season only a notice is shown. In pre-season RewardCk 0 sends the reward
	/// request, 99 shows the new-user notice, and any other value shows the success_fail notice.
	/// </summary>
	void OnClickSeasonRewardBtn()
	{
		if (MsgBoxManager.Instance != null)
		{
			if (!Singleton<ClubManager>.Instance.IsPreSeason)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_result_season_fail_title", "ui_clubwar_result_season_fail_content");
			}
			else
			{
				if (Singleton<ClubManager>.Instance.RewardCk == 0)
				{
					SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_REWARD, this);
					CS_ClubPvp_Reward reward = new CS_ClubPvp_Reward();
					reward.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
					SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reward, false);
				}
				else if(Singleton<ClubManager>.Instance.RewardCk == 99)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_result_season_fail_title", "ui_clubwar_result_season_newuser_fail");
				}
				else
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_result_season_fail_title", "ui_clubwar_result_season_success_fail");
				}
			}
		}
	}

	/// <summary>
	/// Marks the reward as taken whatever the result, so the button dims and later clicks show a
	/// notice instead of sending again; result 0 shows the points, 3 the new-user notice, others
	/// the failure notice.
	/// </summary>
	void OnRecv_SC_ClubPvp_Reward(SC_ClubPvp_Reward msg)
	{
		Singleton<ClubManager>.Instance.RewardCk = 1;
		SetRewardBtn();

		if (msg.result == 0)
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "ui_clubwar_result_season_success_title",
					string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_result_season_success_content"), msg.get_point));
			}
		}
		else if (msg.result == 3)
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_result_season_fail_title", "ui_clubwar_result_season_newuser_fail");
			}
		}
		else
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_result_season_fail_title", "ui_clubwar_result_season_success_fail");
			}
		}
	}

	void OnClickItemBoxBtn()
	{
		transform.parent.GetComponent<ClubMatchContents>().m_ClubWarItemPopup.Open(eClubWarItemCType.NORMAL, false, null);
	}

	/// <summary>
	/// A true return from either limit popup's Open ends the click before the scout panel opens.
	/// </summary>
	void OnClickScoutBtn()
	{
		if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
			return;
		
		if (MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open())
			return;
		
		transform.parent.GetComponent<ClubMatchContents>().OpenClubScoutPanel();
	}

	/// <summary>
	/// Before a match exists, member select opens only with a filled first slot on formation 5's
	/// PVP line, exactly 11 valid cards and at least one club ball; with no balls the refill popup
	/// opens instead.
	/// </summary>
	void OnClickClubBattle()
	{
		if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
			return;
		
		if (MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open())
			return;

		if (m_MatchingDone == false)
		{
			TeamFormation formation = Singleton<TeamFormationManager>.Instance.GetFormation(5);
			InvenCard[] PVP = formation.GetLineInfo(eChPosition.PVP);
			if (PVP[0] == null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_setting_error_title", "ui_clubwar_setting_surpport_error");
				return;
			}

			if (formation.GetValidCardsCount() != 11)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_setting_error_title", "ui_clubwar_setting_deck_error");
				return;
			}

			if (SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe == 0)
			{
				m_ClubballRefill.OnClickClubballRefill();
				return;
			}

			transform.parent.GetComponent<ClubMatchContents>().OpenClubMemberSelect(m_PVPMembers, m_CooltimeFreeEnd);
		}
		else
		{
			transform.parent.GetComponent<ClubMatchContents>().OpenClubMatchVSInfo(m_PVPMatchInfo);
		}

	}

	void OnClickClubNotice()
	{
		m_ClubNoticePopup.Open(true);
	}

	void OnClickClubBoardBtn()
	{
		if (ClubMainPanel.Instance != null)
		{
			ClubMainPanel.Instance.OnClickClubBoard(Singleton<ClubManager>.Instance.MyClub.Club);
		}
	}

	void OnClickWeatherDetail()
	{
		if (Singleton<ClubManager>.Instance.IsClubLeader())
		{
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_WEATHER, this);
		}
		transform.parent.GetComponent<ClubMatchContents>().m_WeatherSelect.gameObject.SetActive(true);
	}

	/// <summary>
	/// On failure ClubManager's weather is set back to the value last shown; on success the club's
	/// new weather becomes the shown value. The widget is redrawn either way.
	/// </summary>
	void OnRecv_SC_Club_Weather(SC_Club_Weather msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_WEATHER, this);

		if (msg.result != 0)
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_defense_weather_fail_title", "ui_clubwar_defense_weather_fail_content");
			}

			Singleton<ClubManager>.Instance.SetWeather(m_eWeather);
		}
		else
		{
			m_eWeather = (eWEATHER)Singleton<ClubManager>.Instance.MyClub.Club.weather;
		}
		m_ClubWeather.SetWeather(m_eWeather, false, true, true);
	}


	void OnCheckClubRanking(bool state)
	{
		if (state == true)
		{
			TabPage = 1;
			CurPage = 0;
			CurMaxList = -1;
			UpdateRankPage(CurPage);
		}
	}

	/// <summary>
	/// Switches to the member tab at page 0; CurMaxList -1 forces UpdateClubMemberRankPage to
	/// request a fresh ranking.
	/// </summary>
	void OnCheckClubMemRanking(bool state)
	{
		if (state == true)
		{
			TabPage = 0;
			CurPage = 0;
			CurMaxList = -1;
			UpdateRankPage(CurPage);
		}
	}
	#endregion
}
