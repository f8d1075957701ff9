/*
 * Fills the sponsor mission panel for one mission id. It joins the mission definition from
 * DBManager with the player's progress from SponsorManager, one row per slot whose type is not
 * NONE. It then sorts the rows and adds them to ItemListPanel. Each item object the panel creates
 * gets a MissionRewardMsgSponsor component. The return value is 1 if any slot has status 1, and 0
 * otherwise or when a lookup fails. The list is cleared whenever the component is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one row per mission slot. The index field is the slot's position in the definition arrays
/// and is the final sort key.
/// </summary>
public class SMissionItemListData
{
	public int	mission_id;
	public eMissionType type;

	public int target;
	public eMissionRewardType rewardtype;
	public int rewardrate;
	public int value;
	public byte status;
	public byte index;	
}

public class SMissionItemList : MissionItemList {
	const float c_fSmallScale = 0.7f;

	private void OnDisable () {
		ClearMissionItemList();
	}

	public override int CreateMissionList(int SelectId)
	{
		base.CreateMissionList(SelectId);
		
		Mission mission = SingletonBehaviour<DBManager>.Instance.GetSMission(SelectId);
		if (mission == null) return 0;

		// This assumes DBManager hands back an SMission. A different Mission subtype would give
		// null here and fail in the loop.
		SMission sMission = mission as SMission;		
		BasicSponsorMission? instance = Singleton<SponsorManager>.Instance.GetSMission(SelectId);
		if (instance == null) return 0;
		
		BasicSponsorMission sMissionInstance = instance.Value;

		// Any failed lookup or check returns 0 before the panel is reset or filled.
		if(!IsValidMission(SelectId)) return 0;

		// Scrolling momentum and position are reset before new rows are added, so the list starts
		// at its origin.
		ItemListPanel.currentMomentum = Vector3.zero;
		ItemListPanel.ResetPositionOrigin();

		List<SMissionItemListData> list = new List<SMissionItemListData>();

		int achieve_count = 0;
		
		// The definition arrays and the instance's val and status arrays are read at the same
		// index I. This assumes they are parallel and the instance arrays are at least as long.
		for(int I =0;I< sMission.arMissionType.Length;I++)
		{
			if (sMission.arMissionType[I] == eMissionType.NONE) continue;

			// This works as a flag, not a count. For example, statuses {0, 1, 1} still give
			// achieve_count 1.
			if (sMissionInstance.status[I] == 1) achieve_count = 1;
			SMissionItemListData data = new SMissionItemListData();
			data.mission_id = sMission.mission_id;
			data.type = sMission.arMissionType[I];

			data.target = sMission.arMissionTarget[I];
			data.rewardtype = sMission.arMissionRewardType[I];
			data.rewardrate = sMission.arMissionRewardRate[I];
			data.value = sMissionInstance.val[I];
			data.status = sMissionInstance.status[I];
			data.index = (byte)I;

			list.Add(data);
		}
		list.Sort(SortSponsorMissionList);
		foreach (SMissionItemListData itemData in list) ItemListPanel.AddDataObject(itemData);
		list.Clear();


		// The callback runs on each item object the panel creates, attaching the reward message
		// component.
		ItemListPanel.Init(null, AttachRewardMsgChain);

		StartCoroutine(RefreshPanelPosition());


		return achieve_count;
	}

	void AttachRewardMsgChain(GameObject SMissionItemObject)
	{
		SMissionItemObject.AddComponent("MissionRewardMsgSponsor");
	}

	/// <summary>
	/// Completed rows come first, received rows come last, and all others sit between, with ties
	/// ordered by slot index. For example, slot 0 received, slot 1 other and slot 2 completed sort
	/// as 2, 1, 0.
	/// </summary>
	int SortSponsorMissionList(SMissionItemListData A, SMissionItemListData B)
	{
		if (A.status == (int)eMissionStatus.COMPLTE && B.status == (int)eMissionStatus.COMPLTE)
			return SortSponsorMissionListById(A, B);

		if (A.status == (int)eMissionStatus.COMPLTE)
			return -1;
		if (B.status == (int)eMissionStatus.COMPLTE)
			return 1;

		if (A.status == (int)eMissionStatus.COMPLTE_RECEIVE && B.status == (int)eMissionStatus.COMPLTE_RECEIVE)
			return SortSponsorMissionListById(A, B);

		if (A.status == (int)eMissionStatus.COMPLTE_RECEIVE)
			return 1;
		if (B.status == (int)eMissionStatus.COMPLTE_RECEIVE)
			return -1;

		return SortSponsorMissionListById(A, B);
	}

	/// <summary>
	/// Sorts by ascending slot index. Each slot is added once, so indices are distinct within one
	/// list.
	/// </summary>
	int	SortSponsorMissionListById(SMissionItemListData A, SMissionItemListData B)
	{
		if (A.index == B.index)
			return 0;
		else if (A.index < B.index)
			return -1;
		else if (B.index < A.index)
			return 1;

		return 0;
	}
}
