using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A draggable panel showing a long list through a few reused rows: the data entries
/// (AddDataObject) stand one cell apart under the grid (ParentGrid, whose UIGrid gives the cell
/// size), down the panel, or across it when the panel drags sideways; Init makes as many rows (copies
/// of ItemPrefab, each with a UIScrollListItemBase) as the view can show, and as the panel moves each
/// row is given the entry that comes to its place.
/// </summary>
public class UIDraggablePanel2 : UIDraggablePanel
{
	public enum EArrangement { Vertical, Horizontal }

	public GameObject ItemPrefab;

	public List<UIScrollListItemBase> mList = new List<UIScrollListItemBase>();

	private List<object> m_DataObjectList = new List<object>();
	private UIGrid m_Grid;
	private int m_FirstIndex = -1;

	public List<object> DataObjectList { get { return m_DataObjectList; } }

	public Transform ParentGrid { get { return Grid != null ? Grid.transform : transform; } }

	public float CellHeight { get { return Grid != null ? Grid.cellHeight : 0f; } }

	private float CellWidth { get { return Grid != null ? Grid.cellWidth : 0f; } }

	private UIGrid Grid
	{
		get
		{
			if (m_Grid == null)
			{
				UIGrid[] grids = GetComponentsInChildren<UIGrid>(true);
				if (grids.Length > 0) m_Grid = grids[0];
			}
			return m_Grid;
		}
	}

	private EArrangement Arrangement { get { return scale.x != 0f ? EArrangement.Horizontal : EArrangement.Vertical; } }

	private float CellSize { get { return Arrangement == EArrangement.Horizontal ? CellWidth : CellHeight; } }

	/// <summary>
	/// The rows' widgets, stretched to cover every entry's cell.
	/// </summary>
	public override Bounds bounds
	{
		get
		{
			Bounds b = base.bounds;
			if (m_DataObjectList.Count == 0) return b;
			Vector3 first = transform.InverseTransformPoint(ParentGrid.position);
			b.Encapsulate(first + CellOffset(-1) * 0.5f);
			b.Encapsulate(first + CellOffset(m_DataObjectList.Count - 1) + CellOffset(1) * 0.5f);
			return b;
		}
	}

	// Where the cell of an entry lies from the first one.
	private Vector3 CellOffset(int index)
	{
		return Arrangement == EArrangement.Horizontal ? new Vector3(CellWidth * index, 0f, 0f) : new Vector3(0f, -CellHeight * index, 0f);
	}

	public void AddDataObject(object dataObject)
	{
		m_DataObjectList.Add(dataObject);
	}

	public void RemoveDataObject(object dataObject)
	{
		m_DataObjectList.Remove(dataObject);
	}

	/// <summary>
	/// Makes the rows for the entries added so far, from prefab (else ItemPrefab); onCreateItem gets
	/// each new row object.
	/// </summary>
	public void Init(GameObject prefab = null, Action<GameObject> onCreateItem = null)
	{
		if (prefab != null) ItemPrefab = prefab;
		DestroyItems();

		Vector4 clip = panel.clipRange;
		float view = Arrangement == EArrangement.Horizontal ? clip.z : clip.w;
		int count = CellSize > 0f ? Mathf.Min(m_DataObjectList.Count, Mathf.CeilToInt(view / CellSize) + 1) : m_DataObjectList.Count;
		for (int i = 0; i < count; ++i)
		{
			GameObject go = NGUITools.AddChild(ParentGrid.gameObject, ItemPrefab);
			if (onCreateItem != null) onCreateItem(go);
			mList.Add(go.GetComponent<UIScrollListItemBase>());
		}
		ForceUpdateCurrentPosition();
	}

	/// <summary>
	/// Gives the rows the entries at the panel's current place, when that place has changed.
	/// </summary>
	public void UpdateCurrentPosition()
	{
		int first = FirstVisibleIndex();
		if (first == m_FirstIndex) return;
		m_FirstIndex = first;

		for (int i = 0; i < mList.Count; ++i)
		{
			UIScrollListItemBase item = mList[i];
			int index = first + i;
			bool shown = index < m_DataObjectList.Count;
			item.gameObject.SetActive(shown);
			if (!shown) continue;
			item.Index = index;
			item.dataObject = m_DataObjectList[index];
			item.transform.localPosition = CellOffset(index) + Vector3.forward * item.transform.localPosition.z;
			item.UpdateScrollItem();
		}
	}

	/// <summary>
	/// Gives every row its entry again (after entries were added or removed).
	/// </summary>
	public void ForceUpdateCurrentPosition()
	{
		m_FirstIndex = -1;
		UpdateScrollbars(true);
		UpdateCurrentPosition();
	}

	/// <summary>
	/// Refreshes the shown rows (after their entries were changed in place).
	/// </summary>
	public void AllUpdateScrollItem()
	{
		foreach (UIScrollListItemBase item in mList)
			if (item.gameObject.activeSelf) item.UpdateScrollItem();
	}

	// The first entry at or past the top (left) edge of the view, leaving room for all rows.
	private int FirstVisibleIndex()
	{
		if (CellSize <= 0f) return 0;
		Vector4 clip = panel.clipRange;
		Vector3 grid = transform.InverseTransformPoint(ParentGrid.position);
		float past = Arrangement == EArrangement.Horizontal ?
			(clip.x - clip.z * 0.5f) - (grid.x - CellWidth * 0.5f) :
			(grid.y + CellHeight * 0.5f) - (clip.y + clip.w * 0.5f);
		int first = Mathf.FloorToInt(past / CellSize);
		return Mathf.Clamp(first, 0, Mathf.Max(0, m_DataObjectList.Count - mList.Count));
	}

	void LateUpdate()
	{
		UpdateCurrentPosition();
	}

	/// <summary>
	/// Removes the rows and the entries.
	/// </summary>
	public void OnDestroy()
	{
		DestroyItems();
		m_DataObjectList.Clear();
	}

	private void DestroyItems()
	{
		foreach (UIScrollListItemBase item in mList)
		{
			if (item == null) continue;
			item.transform.parent = null;
			Destroy(item.gameObject);
		}
		mList.Clear();
		m_FirstIndex = -1;
	}
}
