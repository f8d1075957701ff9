// Stands in for NGUI 2.x UITable: places its active children by the size of their widgets, in rows
// of `columns` (0: one column), each one below and to the right of the ones before, `padding` around
// each; then calls onReposition. Reposition asked before Start waits for it.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	bool mStarted = false;
	bool mRepositionNow = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (mRepositionNow) Reposition();
	}

	public void Reposition()
	{
		if (!mStarted) { mRepositionNow = true; return; }
		mRepositionNow = false;

		float xOffset = 0f, yOffset = 0f, rowHeight = 0f;
		int x = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			Vector3 scale = t.localScale;
			Vector3 min = Vector3.Scale(b.min, scale), max = Vector3.Scale(b.max, scale);
			t.localPosition = new Vector3(xOffset - min.x + padding.x, -yOffset - max.y - padding.y, t.localPosition.z);
			xOffset += max.x - min.x + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, max.y - min.y + padding.y * 2f);
			if (columns <= 0 || ++x >= columns)
			{
				x = 0;
				xOffset = 0f;
				yOffset += rowHeight;
				rowHeight = 0f;
			}
		}

		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) drag.UpdateScrollbars(true);
		if (onReposition != null) onReposition();
	}
}
