using UnityEngine;

/// <summary>
/// One of a match's three missions in the match info: what to do (by type and target), how far it
/// is, its reward, and whether it is done or its reward taken. The match, mission and slot it shows
/// are kept for the reward request.
/// </summary>
public class CMissionListItem : MonoBehaviour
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
}
