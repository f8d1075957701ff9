using UnityEngine;

/// <summary>
/// Added to each mission slot of the match info (CMissionListItem). A click on a slot whose mission
/// is done and not yet rewarded claims its reward; NetworkManager's OnRecv_SC_MissionReward shows it.
/// </summary>
public class MissionRewardMsgNormal : MonoBehaviour
{
	void OnClick()
	{
		CMissionListItem MissionItem = GetComponent<CMissionListItem>();
		if (!MissionItem.m_CompleteObj.activeSelf)
			return;

		CS_MissionReward csMissionReward = new CS_MissionReward();
		csMissionReward.match_id = MissionItem.MatchId;
		csMissionReward.index = MissionItem.MissionIndex;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csMissionReward, false);
	}
}
