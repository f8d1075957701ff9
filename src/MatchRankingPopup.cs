/*
 * Shows the ranking popup after a league match and handles closing it. SetPopup passes
 * m_MatchRankList to MatchManager.SortMatchRank, finds the player's position and fills one
 * MatchRankListItem per row. The OK, exit and back buttons share one flow: it opens the league
 * reward box, or resets the league result, or just hides the popup. CMatchRank holds a row's match
 * id, its packed result and whether it is the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMatchRank
{
	public int m_nId; 
	public int m_nResult;
	public bool m_bIsPlayer;

	public CMatchRank(int id, int result, bool IsPlayer = false)
	{
		m_nId = id;
		m_nResult = result;
		m_bIsPlayer = IsPlayer;
	}
}

public class MatchRankingPopup : MonoBehaviour
{
	Transform m_transform;

	public GameObject[] m_arRankObjList;

	Chapter m_ChapterData;
	List<CMatchRank> m_MatchRankList = new List<CMatchRank>();

	/// <summary>
	/// While enabled, the popup is registered so the device back button reaches AppBackButtonClick,
	/// which acts like the exit button.
	/// </summary>
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	public void SetPopup(Chapter ChapterData)
	{
		m_transform = transform;

		m_ChapterData = ChapterData;

		// 타이틀
		UILabel LabelTitle = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(ChapterData.chapter_na_id_Symbol);

		// 확인
		UILabel LabelOk = m_transform.Find("BtnOk").Find("Label").GetComponent<UILabel>();
		LabelOk.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm");

		// 진출 유무 보정
		Singleton<MatchManager>.Instance.SortMatchRank(ref m_MatchRankList, m_ChapterData);

		// 플레이어 순위 검출
		int PlayerRank = 0;
		// Takes the last index flagged as the player. If no entry is flagged, the rank stays 0 and
		// shows as 1.
		for (int i = 0; i < m_MatchRankList.Count; i++)
		{
			if (m_MatchRankList[i].m_bIsPlayer)
			{
				PlayerRank = i;
			}
		}

		SetRankList(PlayerRank);

		// 등수
		UILabel LabelRank = m_transform.Find("LabelRank").GetComponent<UILabel>();
		LabelRank.text = (PlayerRank + 1).ToString();
	}

	void OkBtnClick()
	{
		// A completed league opens the reward box and leaves closing to ActionCloseReward. A
		// failed one resets the league result before hiding.
		if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
		{
			MsgBoxManager.Instance.MsgBoxReward.OpenLeagueMatchReward(m_ChapterData.Key, true, ActionCloseReward);
		}
		else if (Singleton<MatchManager>.Instance.IsFailCompleteLeague(m_ChapterData) )
		{
			Singleton<MatchManager>.Instance.InitLeagueResult();
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	void ExitBtnClick()
	{
		if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
		{
			MsgBoxManager.Instance.MsgBoxReward.OpenLeagueMatchReward(m_ChapterData.Key, true, ActionCloseReward);
		}
		else if (Singleton<MatchManager>.Instance.IsFailCompleteLeague(m_ChapterData) )
		{
			Singleton<MatchManager>.Instance.InitLeagueResult();
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	void ActionCloseReward()
	{
		this.gameObject.SetActive(false);
		// Checked again after the reward box closes. If the league is still complete, the result
		// is reset and the NORMAL game list runs its MainBackBtnClick.
		if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
		{
			Singleton<MatchManager>.Instance.InitLeagueResult();
			MenuMain.instance.gameList.transform.Find(eCONTENT.NORMAL.ToString()).GetComponent<GameList>().MainBackBtnClick();
		}
	}

	private void SetRankList(int PlayerRank)
	{
		// Row i shows the i-th sorted entry with zero-based rank i, so the list needs at least as
		// many entries as m_arRankObjList has rows.
		for (int i = 0; i < m_arRankObjList.Length; i++)
		{
			GameObject AIinfo = m_arRankObjList[i];

			// Rank List의 정보
			CMatchRank MatchRankInfo = m_MatchRankList[i];

			// 실제 매치 정보
			Match MatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchRankInfo.m_nId);
			AIinfo.GetComponent<MatchRankListItem>().SetRank(MatchRankInfo, MatchData, i);
		}
	}

	public void AppBackButtonClick()
	{
		ExitBtnClick();
	}
}
