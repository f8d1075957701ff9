using UnityEngine;

/// <summary>
/// Added to each row of a sponsor's mission list (SMissionItemList). A click on a row whose mission
/// is done and not yet rewarded claims that slot's reward; NetworkManager's
/// OnRecv_SC_SponsorMissionReward shows it.
/// </summary>
public class MissionRewardMsgSponsor : MonoBehaviour
{
	void OnClick()
	{
		SMissionItemListData MissionData = (SMissionItemListData)GetComponent<UIScrollListItemBase>().dataObject;
		if (MissionData.status != (int)eMissionStatus.COMPLTE)
			return;

		CS_SponsorMissionReward csSponsorMissionReward = new CS_SponsorMissionReward();
		csSponsorMissionReward.sponsor_id = MissionData.mission_id;
		csSponsorMissionReward.index = MissionData.index;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csSponsorMissionReward, false);
	}
}
