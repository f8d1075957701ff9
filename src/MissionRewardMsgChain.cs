using UnityEngine;

/// <summary>
/// Added to each row of the chain mission list (CMissionItemList). A click on a row whose mission is
/// done and not yet rewarded claims its reward; NetworkManager's OnRecv_SC_ChainMissionReward shows
/// it.
/// </summary>
public class MissionRewardMsgChain : MonoBehaviour
{
	void OnClick()
	{
		BasicChainMission MissionData = (BasicChainMission)GetComponent<UIScrollListItemBase>().dataObject;
		if (MissionData.status != (int)eMissionStatus.COMPLTE)
			return;

		CS_ChainMissionReward csChainMissionReward = new CS_ChainMissionReward();
		csChainMissionReward.chain_mission_id = MissionData.mission_id;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csChainMissionReward, false);
	}
}
