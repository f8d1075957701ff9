/*
 * Shows queued popup GameObjects one at a time, ordered by an integer priority. AddObject
 * registers an object and hides it. PlayShowPopup drops destroyed entries, sorts by ascending
 * priority and activates only the first. ShowNextPopup removes a dismissed popup and then calls
 * PlayShowPopup, so a lower number shows earlier.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainDirectShowPopupManager : SingletonBehaviour<MainDirectShowPopupManager>
{
	/// <summary>
	/// Priorities beside the literal ones of the callers: packages 0, FP 2, match reward 6 (as
	/// NetworkManager.ShopProfileAndColosseum passes it), new-user reward 10.
	/// </summary>
	public enum ePopupIndex
	{
		MATCH_REWARD = 6,
		RANKUP_REWARD = 8
	}

	public static class MainShowPopupOrder
	{
		public const int DailyEvent = 4;
	}

	private class PopupObjectData
	{
		public GameObject PopupObject;

		public int Priority;
	}

	/// <summary>
	/// Holds the queue. It is not sorted until PlayShowPopup runs.
	/// </summary>
	private List<PopupObjectData> ObjectList = new List<PopupObjectData>();

	private bool IsHaveObject(GameObject Obj)
	{
		foreach (PopupObjectData item in ObjectList)
		{
			if (item.PopupObject == Obj)
			{
				return true;
			}
		}
		return false;
	}

	private PopupObjectData CreatePopupObjectData(GameObject PopupObj, int priority)
	{
		return new PopupObjectData
		{
			PopupObject = PopupObj,
			Priority = priority
		};
	}

	private PopupObjectData GetPopupObjectData(GameObject PopupObj)
	{
		foreach (PopupObjectData item in ObjectList)
		{
			if (item.PopupObject == PopupObj)
			{
				return item;
			}
		}
		return null;
	}

	public void AddObject(GameObject Obj, int priority)
	{
		// An object already queued is ignored, so it keeps its first priority. It is also not
		// hidden again.
		if (!IsHaveObject(Obj))
		{
			ObjectList.Add(CreatePopupObjectData(Obj, priority));
			Obj.SetActive(false);
		}
	}

	public void RemoveObject(GameObject Obj)
	{
		PopupObjectData popupObjectData = GetPopupObjectData(Obj);
		if (popupObjectData != null)
		{
			ObjectList.Remove(popupObjectData);
		}
	}

	public void PlayShowPopup()
	{
		// On an empty queue, nothing is activated or deactivated.
		if (ObjectList.Count == 0)
		{
			return;
		}
		// Every entry whose object is gone is dropped.
		ObjectList.RemoveAll(item => item == null || item.PopupObject == null);
		// List.Sort is not stable, so popups with equal priority can show in either order.
		ObjectList.Sort(SortByPriority);
		for (int i = 0; i < ObjectList.Count; i++)
		{
			// For example, priorities 6, 0 and 4 sort to 0, 4, 6. Only the priority-0 object is
			// active, and the other two are deactivated.
			ObjectList[i].PopupObject.SetActive(i == 0);
		}
	}

	public void ShowNextPopup(GameObject RemoveObj)
	{
		// An object that is not in the queue is ignored. The next popup is still shown.
		RemoveObject(RemoveObj);
		PlayShowPopup();
	}

	private int SortByPriority(PopupObjectData A, PopupObjectData B)
	{
		if (A.Priority < B.Priority)
		{
			return -1;
		}
		if (A.Priority > B.Priority)
		{
			return 1;
		}
		return 0;
	}

	public int GetObjectCount()
	{
		return ObjectList.Count;
	}
}
