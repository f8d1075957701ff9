using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paging over a grid that sits in a UIDraggablePanel: centring the panel on one child, choosing
/// the child to settle on after a drag, and centring a short row of children on the grid.
/// </summary>
public static class UIGridExt
{
	private const float c_fSpringStrength = 8f;

	/// <summary>
	/// Moves the panel so that target sits in the middle of its clip area, springing there or
	/// jumping at once. onFinished runs when the panel has arrived.
	/// </summary>
	public static void SetFocus(this UIGrid grid, GameObject target, bool bSpring = true, Action onFinished = null)
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(grid.gameObject);
		Vector3 offset = GetOffsetFromCenter(drag, target);
		Transform panelTrans = drag.panel.cachedTransform;

		if (bSpring)
		{
			SpringPanel sp = SpringPanel.Begin(drag.gameObject, panelTrans.localPosition - offset, c_fSpringStrength);
			sp.onFinished = onFinished == null ? null : new SpringPanel.OnFinished(() => onFinished());
		}
		else
		{
			drag.DisableSpring();
			drag.MoveRelative(-offset);
			if (onFinished != null)
				onFinished();
		}
	}

	/// <summary>
	/// After a drag: when the content has moved further than the criterion's distance away from the
	/// child focused before, the neighbour on that side is chosen (unless the criterion marks the
	/// child first or last on that side, or there is none); otherwise the same child. The panel is
	/// then focused on the chosen child, which is returned.
	/// </summary>
	public static GameObject Adjust(this UIGrid grid, bool bSpring, AdjustCriterionInfo criterion, Action onFinished = null)
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(grid.gameObject);
		bool isHorizontal = grid.arrangement == UIGrid.Arrangement.Horizontal;
		Vector3 offset = GetOffsetFromCenter(drag, criterion.CurObj);
		// Along the list order: horizontal lists run left to right, vertical ones top to bottom.
		float moved = isHorizontal ? offset.x : -offset.y;

		List<Transform> childs = GetActiveChilds(grid.transform, isHorizontal);
		int idx = childs.IndexOf(criterion.CurObj.transform);
		GameObject target = criterion.CurObj;
		if (moved < -criterion.Distance && !criterion.IsLast && idx + 1 < childs.Count)
			target = childs[idx + 1].gameObject;
		else if (moved > criterion.Distance && !criterion.IsFirst && idx > 0)
			target = childs[idx - 1].gameObject;

		SetFocus(grid, target, bSpring, onFinished);
		return target;
	}

	/// <summary>
	/// Lays the grid out again and shifts its active children so that together they are centred on
	/// the grid's origin.
	/// </summary>
	public static void SetPosCenter(this UIGrid grid)
	{
		grid.Reposition();
		bool isHorizontal = grid.arrangement == UIGrid.Arrangement.Horizontal;
		List<Transform> childs = GetActiveChilds(grid.transform, isHorizontal);
		if (childs.Count == 0)
			return;

		Vector3 first = childs[0].localPosition;
		Vector3 last = childs[childs.Count - 1].localPosition;
		Vector3 shift = isHorizontal ? new Vector3(-(first.x + last.x) * 0.5f, 0f, 0f) : new Vector3(0f, -(first.y + last.y) * 0.5f, 0f);
		foreach (Transform child in childs)
			child.localPosition += shift;
	}

	/// <summary>
	/// Where target sits relative to the middle of the panel's clip area, in panel space.
	/// </summary>
	private static Vector3 GetOffsetFromCenter(UIDraggablePanel drag, GameObject target)
	{
		UIPanel panel = drag.panel;
		Transform panelTrans = panel.cachedTransform;
		Vector4 clip = panel.clipRange;
		Vector3 offset = panelTrans.InverseTransformPoint(target.transform.position) - new Vector3(clip.x, clip.y, 0f);
		offset.z = 0f;
		if (drag.scale.x == 0f) offset.x = 0f;
		if (drag.scale.y == 0f) offset.y = 0f;
		return offset;
	}

	private static List<Transform> GetActiveChilds(Transform parent, bool isHorizontal)
	{
		List<Transform> childs = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.gameObject.activeSelf)
				childs.Add(child);
		}
		if (isHorizontal)
			childs.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else
			childs.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return childs;
	}
}
