/*
 * Base for mission list panels: subclasses override CreateMissionList, which here only empties the
 * draggable panel and returns 0. Subclasses can use IsValidMission to filter IDs and
 * RefreshPanelPosition to reset scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionItemList : MonoBehaviour
{
	protected const float c_fRefreshTime = 0.02f;
	protected Transform m_transform;

	public UIDraggablePanel2 ItemListPanel = null;

	void Awake()
	{
		m_transform = transform;
	}

	virtual public int CreateMissionList(int SelectId)
	{
		ClearMissionItemList();
		return 0;
	}

	protected void ClearMissionItemList()
	{
		ItemListPanel.OnDestroy();
	}

	/// <summary>
	/// True only when both DBManager and SponsorManager know the ID; the early return means
	/// SponsorManager is asked only about IDs DBManager has.
	/// </summary>
	protected bool IsValidMission(int nMissionId)
	{
		if(DBManager.Instance.GetSMission(nMissionId) == null)
			return false;

		if(Singleton<SponsorManager>.Instance.GetSMission(nMissionId).HasValue == false)
			return false;

		return true;
	}

	/// <summary>
	/// Run as a coroutine: the first yield delays the reset by one frame after the caller starts
	/// it.
	/// </summary>
	protected System.Collections.IEnumerator RefreshPanelPosition()
	{
		yield return null;

		ItemListPanel.currentMomentum = Vector3.zero;
		ItemListPanel.ResetPositionOrigin();
		ItemListPanel.SetDragAmount(0f, 0f, false);
		ItemListPanel.SetDragAmount(0f, 0f, true);
	}
}
