using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sponsor screen: the popup with the sponsors' missions (m_MissionPopup) and the popup where
/// the season sponsor is chosen from the sponsor list (CS_SponsorAdd with the one picked; the server
/// answers with SC_SponsorChange).
/// </summary>
public class SponsorMissionUI : MonoBehaviour
{
	public GameObject m_MissionPopup;
	public GameObject m_ChangePopup;
	public List<SponsorListItem> m_SponsorItemList = new List<SponsorListItem>();

	private int m_SelectSponsorId = 0;

	/// <summary>
	/// The mission popup. It hides itself the first time it wakes (SponsorMissionPopup.Awake), so
	/// the first show activates it again.
	/// </summary>
	public void Show(bool bShow)
	{
		m_MissionPopup.SetActive(bShow);
		if (bShow && !m_MissionPopup.activeSelf)
			m_MissionPopup.SetActive(true);
	}

	/// <summary>
	/// The sponsor list, filled from the SMission table, one item per row.
	/// </summary>
	public void ChangePopupShow(bool bShow)
	{
		m_ChangePopup.SetActive(bShow);
		if (!bShow) return;

		m_SelectSponsorId = 0;
		int cnt = Mathf.Min(m_SponsorItemList.Count, SingletonBehaviour<DBManager>.Instance.GetSMissionCount());
		for (int i = 0; i < m_SponsorItemList.Count; i++)
		{
			m_SponsorItemList[i].gameObject.SetActive(i < cnt);
			if (i < cnt)
			{
				m_SponsorItemList[i].SetSponsorListItem(SingletonBehaviour<DBManager>.Instance.GetSMissionIdx(i));
				m_SponsorItemList[i].SetSelect(false);
			}
		}
	}

	public void SponsorItemClick(int missionId)
	{
		m_SelectSponsorId = missionId;
		foreach (SponsorListItem item in m_SponsorItemList)
		{
			item.SetSelect(item.m_MissionId == missionId);
		}
	}

	private void OnClickChangeBtn()
	{
		if (m_SelectSponsorId == 0) return;

		CS_SponsorAdd msg = new CS_SponsorAdd();
		msg.sponsor_id = m_SelectSponsorId;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	/// <summary>
	/// The season sponsor changed: an open mission popup takes the new sponsor list again.
	/// </summary>
	public void SelectSponsorChange()
	{
		if (m_MissionPopup.activeSelf)
			m_MissionPopup.GetComponent<SponsorMissionPopup>().Show(true);
	}

	public void UpdateMissionPopup()
	{
		if (m_MissionPopup.activeSelf)
			m_MissionPopup.GetComponent<SponsorMissionPopup>().UpdateMissionPopup();
	}
}
