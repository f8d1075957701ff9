using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queue of achievements the network handlers report (AchievementClear). ShowMissionRewardPopup
/// shows them one at a time on the main page, each one showing the next when it ends. A step of a
/// character chain is shown with the chain achievement popup, which removes itself when done; the
/// other entries (cleared sponsor and chain missions, evolution notices) have their mark on the
/// main menu's mission badge and are only taken off the queue.
/// </summary>
public class MissionRewardManager : Singleton<MissionRewardManager>
{
	public List<AchievementClear> MissionIdList { get; private set; }

	private bool m_IsShowing = false;

	private MissionRewardManager()
	{
		MissionIdList = new List<AchievementClear>();
	}

	public void ShowMissionRewardPopup()
	{
		while (!m_IsShowing && MissionIdList.Count > 0 && MenuMain.instance != null)
		{
			AchievementClear clear = MissionIdList[0];
			MissionIdList.RemoveAt(0);

			if (clear.CharChainMissionInfo != null)
			{
				m_IsShowing = true;
				GameObject popup = NGUITools.AddChild(MsgBoxManager.Instance.gameObject, Resources.Load("Prefab/Main/CharChainAchievementPopup") as GameObject);
				popup.GetComponent<CharChainAchievementPopup>().Open(clear.MissionId, clear.CharChainMissionInfo, OnEndPopup);
			}
		}
	}

	private void OnEndPopup()
	{
		m_IsShowing = false;
		ShowMissionRewardPopup();
	}
}
