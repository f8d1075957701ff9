using UnityEngine;

/// <summary>
/// One mission: one of a match's three in the match info, or a row of a sponsor's or the chain
/// missions' list (the entry its list panel gives it): what to do (by type and target), how far it
/// is, its reward, and whether it is done or its reward taken. The match, mission and slot it shows
/// are kept for the reward request.
/// </summary>
public class CMissionListItem : UIScrollListItemBase
{
	public UILabel m_DescLabel;
	public UILabel m_ValueLabel;
	public UILabel m_RewardLabel;
	public GameObject m_CompleteObj;
	public GameObject m_ReceivedObj;

	public int MatchId { get; private set; }
	public int MissionId { get; private set; }
	public int MissionIndex { get; private set; }

	public void SetMissonInfo(eMissionType type, int target, eMissionRewardType rewardType, int rewardRate, ushort value, byte status)
	{
		m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_mission_{0}", type.ToString().ToLower())), target);
		m_ValueLabel.text = string.Format("{0}/{1}", Mathf.Min(value, target), target);
		m_RewardLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_mission_reward_{0}", rewardType.ToString().ToLower())), rewardRate);
	}

	public void SetMissionListStatus(int matchId, int missionId, byte status, int index)
	{
		MatchId = matchId;
		MissionId = missionId;
		MissionIndex = index;

		m_CompleteObj.SetActive(status == (byte)eMissionStatus.COMPLTE);
		m_ReceivedObj.SetActive(status == (byte)eMissionStatus.COMPLTE_RECEIVE);
	}

	/// <summary>
	/// A list row: a sponsor's mission (SMissionItemListData) or a chain mission (its CMission row).
	/// </summary>
	public override void UpdateScrollItem()
	{
		SMissionItemListData sponsor = dataObject as SMissionItemListData;
		if (sponsor != null)
		{
			SetMissonInfo(sponsor.type, sponsor.target, sponsor.rewardtype, sponsor.rewardrate, (ushort)sponsor.value, sponsor.status);
			SetMissionListStatus(0, sponsor.mission_id, sponsor.status, sponsor.index);
			return;
		}

		BasicChainMission chain = (BasicChainMission)dataObject;
		CMission mission = SingletonBehaviour<DBManager>.Instance.GetCMission(chain.mission_id);
		m_DescLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(mission.cmission_na_id1);
		m_ValueLabel.text = string.Format("{0}/{1}", Mathf.Min(chain.val, mission.cmission_target1), mission.cmission_target1);
		m_RewardLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_mission_reward_{0}", mission.cmission_reword1.ToString().ToLower())), mission.cmission_rewordrate1);
		SetMissionListStatus(0, chain.mission_id, chain.status, 0);
	}
}
