/*
 * Shows the club members who can be picked for a club match and lets the user choose exactly as
 * many as there are slots in m_Selected, in order, mirroring each pick into those slots. Open
 * fills the scrollable grid from server data, leaving out the local player, whose data goes to
 * m_MyInfo. Row checkboxes call OnCheckMember, which keeps m_SelectedMembers and the slots in the
 * same order. The done button starts StartSearching, which sends the chosen account ids and plays
 * a searching effect until the reply arrives. OnEndEffect then returns to ClubMatchContents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ClubMatchMemberSelect : MonoBehaviour
{
	public GameObject m_BG;
	public GameObject	m_MemberListParent;
	public GameObject m_SelectedMemberParent;
	public GameObject	m_Searching;
	public ClubGateEffect m_ClubGate;

	public GameObject m_ClubMatchMemberPrefab = null;
	public UITable m_Grid = null;
	public ClubMatchVSMemberInfo m_MyInfo;
	public ClubMatchMemberListItem[] m_Selected;

	public UILabel m_CooltimeFree;

	private List<ClubMatchMemberListItem> m_Members = new List<ClubMatchMemberListItem>();
	private List<ClubMatchMemberData> m_SelectedMembers = new List<ClubMatchMemberData>();
	/// <summary>
	/// Set by Open; FixedUpdate shows a countdown only while this lies in the future.
	/// </summary>
	private System.DateTime m_CooltimeFreeEndTime;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		m_Members.Clear();
		m_SelectedMembers.Clear();

		// Passing true also finds inactive rows, so the grid is left empty for the next Open.
		ClubMatchMemberListItem[] tmp_child_list = m_Grid.GetComponentsInChildren<ClubMatchMemberListItem>(true);
		foreach (ClubMatchMemberListItem child in tmp_child_list)
		{
			DestroyImmediate(child.gameObject);
		}
	}

	public void Open(List<ClubMatchMemberData> pvpmembers, System.DateTime CooltimeFreeEnd)
	{
		gameObject.SetActive(true);
		m_BG.SetActive(true);
		m_MemberListParent.SetActive(true);
		m_SelectedMemberParent.SetActive(true);
		m_Searching.SetActive(false);

		m_CooltimeFreeEndTime = CooltimeFreeEnd;

		m_Members = new List<ClubMatchMemberListItem>();
		m_SelectedMembers = new List<ClubMatchMemberData>();

		for (int i = 0; i < pvpmembers.Count; ++i)
		{
			// 내 정보 셋팅
			if (pvpmembers[i].Account_sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
			{
				// Takes the whole list, not only the matching entry; continue keeps the local
				// player out of the selectable grid.
				m_MyInfo.SetData(pvpmembers);
				continue;
			}
			
			// Passing i rather than a running count means row names skip the local player's index.
			ClubMatchMemberListItem item = CreateNewItem(i).GetComponent<ClubMatchMemberListItem>();
			
			item.MemberData = pvpmembers[i];
			item.Target = this;
			m_Members.Add(item);
		}

		// Lays out the new rows and scrolls the panel back to its start.
		m_Grid.Reposition();
		m_Grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	void FixedUpdate()
	{
		if (m_CooltimeFreeEndTime > DateTime.Now)
		{
			m_CooltimeFree.transform.parent.gameObject.SetActive(true);
			TimeSpan timeSpan = m_CooltimeFreeEndTime - DateTime.Now;
			// One day and two hours left shows the localized day text with 1; two hours, five
			// minutes and nine seconds shows "02:05:09".
			if (timeSpan.Days > 0)
				m_CooltimeFree.text = string.Format(DBManager.Instance.GetText("ui_calendar_remain_day"), timeSpan.Days);
			else
				m_CooltimeFree.text = string.Format("{0:d2}:{1:d2}:{2:d2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else
		{
			m_CooltimeFree.transform.parent.gameObject.SetActive(false);
		}
	}

	void AppBackButtonClick()
	{
		transform.parent.GetComponent<ClubMatchContents>().Open();
	}

	GameObject CreateNewItem(int index)
	{
		// Each row is parented to the grid with zero position and unit scale; a new index 3 gets
		// the name "03".
		GameObject child = Instantiate(m_ClubMatchMemberPrefab) as GameObject;
		child.transform.parent = m_Grid.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		child.name = string.Format("{0:d2}", index);
		
		return child;
	}

	public void OnCheckMember(ClubMatchMemberListItem listItem, bool state)
	{
		// The current count is also the next free slot index, while SetSelectIndex numbers from 1.
		int selectedCount = m_SelectedMembers.Count;
		
		if (state)
		{
			// When every slot is full, the new check is undone and nothing is stored.
			if (selectedCount == m_Selected.Length)
			{
				listItem.GetComponent<UICheckbox>().isChecked = false;
				return;
			}
			m_SelectedMembers.Add(listItem.MemberData);
			listItem.SetSelectIndex(selectedCount+1);
			
			m_Selected[selectedCount].MemberData = listItem.MemberData;
			m_Selected[selectedCount].GetComponent<UICheckbox>().isChecked = true;
			return;
		}
		
		// After a removal, the remaining picks shift left to fill the gap. With A, B and C chosen,
		// unchecking B leaves A in slot 0, C in slot 1 and slot 2 unchecked.
		m_SelectedMembers.Remove(listItem.MemberData);
		for (int i=0; i<m_Selected.Length; ++i)
		{
			if (m_SelectedMembers.Count <= i)
			{
				m_Selected[i].GetComponent<UICheckbox>().isChecked = false;
				continue;
			}
			
			m_Selected[i].MemberData = m_SelectedMembers[i];
			m_Selected[i].GetComponent<UICheckbox>().isChecked = true;
		}

		// Renumbers the rows still chosen, so C from the example above now shows 2.
		ClubMatchMemberListItem[] child_items = this.m_Grid.GetComponentsInChildren<ClubMatchMemberListItem>(true);
		foreach (ClubMatchMemberListItem child in child_items)
		{
			int idx = m_SelectedMembers.IndexOf(child.MemberData);
			if (idx >= 0)
				child.SetSelectIndex(idx+1);
		}
	}

	void OnClickMemberSelectDone()
	{
		// The search only starts once every slot holds a member.
		if (m_SelectedMembers.Count < m_Selected.Length)
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_recruit_shortage_title", "ui_clubwar_recruit_shortage_content", null, null, false);
			return;
		}
		
		// Reset to false in OnEndEffect once the effect ends.
		AppBackButtonManager.Instance.Waiting = true;
		StartCoroutine(StartSearching());
	}
	
	IEnumerator StartSearching()
	{
		// Cleared before the request so a reply from an earlier search cannot end this one.
		receivedF = false;

		m_BG.SetActive(false);
		m_MemberListParent.SetActive(false);
		m_SelectedMemberParent.SetActive(false);
		m_Searching.SetActive(true);
		m_ClubGate.StartSearch();
		
		SideCover.Instance.StartEffect();
		// Waits one frame so the searching visuals start before the request is sent.
		yield return null;

		// Registered before sending so the reply has a receiver when it arrives.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_SETTING, this);

		CS_Club_Pvp_Setting msg = new CS_Club_Pvp_Setting();
		msg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		for (int i=0; i<m_SelectedMembers.Count; ++i)
			msg.alliance_account_sid[i] = m_SelectedMembers[i].Account_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);

		// The searching screen stays up for at least three seconds, then the reply is polled every
		// tenth of a second.
		yield return new WaitForSeconds(3.0f);

		while (!receivedF)
			yield return new WaitForSeconds(0.1f);

		SideCover.Instance.EndEffect(OnEndEffect);
	}

	void OnEndEffect(UITweener tw)
	{
		AppBackButtonManager.Instance.Waiting = false;
		// receive_msg was stored by OnRecv_SC_Club_Pvp_Setting before receivedF let the coroutine
		// finish.
		if (receive_msg.result != (int)eCLUBCMD.ERR_SUCCESS)
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(() =>
				                                         {
				transform.parent.GetComponent<ClubMatchContents>().Open();
			},
			                                         "ui_clubwar_recruit_now_loading_fail_title",
			                                         "ui_clubwar_recruit_now_loading_fail_content",
													null, null, true);
		}
		else
		{
			transform.parent.GetComponent<ClubMatchContents>().Open();
		}
	}

	private bool receivedF;
	private SC_Club_Pvp_Setting receive_msg;
	
	void OnRecv_SC_Club_Pvp_Setting(SC_Club_Pvp_Setting msg)
	{
		// Deregisters on the first reply, so each request is handled once.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_SETTING, this);
	
		receive_msg = msg;

		receivedF = true;
	}
}
