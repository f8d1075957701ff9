/*
 * Shows a free match's stamina cost and its three missions, plus one star for each mission whose
 * reward was received, and checks stamina before battle. SetMatchInfoBattle fills the cost display
 * and then calls SetMissionItemList. That method stores the match id, which AllReceiveBtnClick
 * later uses to request all mission rewards at once. If MatchManager has no per-player record for
 * the match, or DBManager has no mission row for it, the whole panel is hidden.
 */
using UnityEngine;

public class MatchInfoBattleFREE : MatchInfoBattle
{
	public Transform	m_ParentSTNormal;
	public Transform	m_ParentSTDec;
	public UILabel		LabelSTNormal;
	public UILabel		LabelSTDec;
	public UILabel		LabelSTLine;

	public Transform ParentStars;

	/// <summary>
	/// Set by SetMissionItemList only after both lookups succeed; AllReceiveBtnClick reads it.
	/// </summary>
	private int m_nMatchId;
	// 미션 정보
	public CMissionListItem[] arMission = new CMissionListItem[3];

	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		base.SetMatchInfoBattle(ChapterData, MatchData);
		
		LabelSTNormal.gameObject.SetActive(true);
		LabelSTDec.gameObject.SetActive(false);
		LabelSTLine.gameObject.SetActive(false);
		
		m_ParentSTNormal.GetComponent<UIPanel>().alpha = 1f;
		m_ParentSTNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentSTDec.GetComponent<TweenAlpha>().Initialize();
		
		LabelSTNormal.text = MatchData.match_req_st.ToString();
		int DecST = Singleton<MatchManager>.Instance.GetConsumeST(MatchData.match_req_st);
		// A consume value that differs from the listed stamina shows both numbers, with a strike
		// line scaled to the length of the listed text, as in the other match panels.
		if (MatchData.match_req_st != DecST)
		{
			LabelSTDec.gameObject.SetActive(true);
			LabelSTLine.gameObject.SetActive(true);

			LabelSTLine.transform.localScale = new Vector3(LabelSTNormal.text.Length * LabelSTNormal.transform.localScale.x * 2f, LabelSTLine.transform.localScale.y, 1f);
			LabelSTDec.text = DecST.ToString();

			m_ParentSTNormal.GetComponent<TweenAlpha>().Play();
			m_ParentSTDec.GetComponent<TweenAlpha>().Play();
		}

		SetMissionItemList();
	}

	private void SetMissionItemList()
	{
		BasicMatch? perMatch = Singleton<MatchManager>.Instance.GetMatchInfo(m_MatchData.match_id);
		if (perMatch == null)
		{
			gameObject.SetActive(false);
			return;
		}

		BasicMatch matchInfo = perMatch.Value;

		Mission sMission = SingletonBehaviour<DBManager>.Instance.GetMission(m_MatchData.match_id);
		if (sMission == null)
		{
			gameObject.SetActive(false);
			return;
		}

		m_nMatchId = m_MatchData.match_id;

		// Each slot joins the mission definition from DBManager (type, target, reward, rate) with
		// the player's progress value and status at the same index.
		arMission[0].SetMissonInfo(sMission.mission_type1, sMission.mission_target1, sMission.mission_reword1, sMission.mission_rewordrate1, matchInfo.sMission.Value[0], matchInfo.sMission.MissionStatus[0]);
		arMission[1].SetMissonInfo(sMission.mission_type2, sMission.mission_target2, sMission.mission_reword2, sMission.mission_rewordrate2, matchInfo.sMission.Value[1], matchInfo.sMission.MissionStatus[1]);
		arMission[2].SetMissonInfo(sMission.mission_type3, sMission.mission_target3, sMission.mission_reword3, sMission.mission_rewordrate3, matchInfo.sMission.Value[2], matchInfo.sMission.MissionStatus[2]);

		arMission[0].SetMissionListStatus(matchInfo.MatchId, matchInfo.sMission.MissionId, matchInfo.sMission.MissionStatus[0], 0);
		arMission[1].SetMissionListStatus(matchInfo.MatchId, matchInfo.sMission.MissionId, matchInfo.sMission.MissionStatus[1], 1);
		arMission[2].SetMissionListStatus(matchInfo.MatchId, matchInfo.sMission.MissionId, matchInfo.sMission.MissionStatus[2], 2);

		arMission[0].transform.gameObject.AddComponent("MissionRewardMsgNormal");
		arMission[1].transform.gameObject.AddComponent("MissionRewardMsgNormal");
		arMission[2].transform.gameObject.AddComponent("MissionRewardMsgNormal");


		// Only missions whose status equals COMPLTE_RECEIVE count toward stars.
		int completeCount = 0;
		for (int i = 0; i < matchInfo.sMission.MissionStatus.Length; i++)
		{
			if (matchInfo.sMission.MissionStatus[i] == (int)eMissionStatus.COMPLTE_RECEIVE)
			{
				completeCount++;
			}
		}

		SetStars(completeCount);
	}

	private void SetStars(int MissionCompleteCount)
	{
		foreach (Transform item in ParentStars)
		{
			item.gameObject.SetActive(false);
		}

		// All stars are hidden first. Then Star0 up to Star{count-1} are shown, capped by the
		// child count: with two received missions and three children, Star0 and Star1 show.
		for (int i = 0; i < ParentStars.childCount; i++)
		{
			if (MissionCompleteCount > i)
			{
				ParentStars.Find(string.Format("Star{0}", i)).gameObject.SetActive(true);
			}
		}
	}

	void AllReceiveBtnClick()
	{
		BasicMatch? perMatch = Singleton<MatchManager>.Instance.GetMatchInfo(m_nMatchId);
		if (perMatch == null)
		{
			return;
		}

		BasicMatch matchInfo = perMatch.Value;

		bool bReward = false;
		// A reward request is sent only if some mission status equals 1; otherwise the click does
		// nothing.
		for (int i = 0; i < matchInfo.sMission.MissionStatus.Length; i++)
		{
			if (matchInfo.sMission.MissionStatus[i] == 1)
			{
				bReward = true;
			}
		}

		if (!bReward)
		{
			return;
		}

		CS_MissionRewardAll sMsg = new CS_MissionRewardAll();
		sMsg.match_id = m_nMatchId;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sMsg, false);
	}

	public override bool IsValidBattleGO()
	{
		// Stamina equal to the cost passes. A cost above the player's Stamina opens a notice whose
		// callback offers the stamina shop.
		if (Singleton<MatchManager>.Instance.GetConsumeST(m_MatchData.match_req_st) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopST, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
			return false;
		}
		
		return true;
	}
	
	void MsgBoxShopST()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}
}
