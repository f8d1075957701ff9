// Stands in for NGUI 2.x NGUIMath: the bounds of widgets.
using UnityEngine;

static public class NGUIMath
{
	/// <summary>
	/// Bounds of the active widgets under child, in root's space (a widget covers its relativeSize
	/// placed by its pivot, scaled by its transform).
	/// </summary>
	static public Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>(false);
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds();
		bool first = true;
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			int col = (int)w.pivot % 3, row = (int)w.pivot / 3;
			float cx = (0.5f - col * 0.5f) * size.x, cy = (row * 0.5f - 0.5f) * size.y;
			for (int corner = 0; corner < 4; ++corner)
			{
				Vector3 p = new Vector3(cx + (corner % 2 == 0 ? -0.5f : 0.5f) * size.x, cy + (corner < 2 ? -0.5f : 0.5f) * size.y, 0f);
				p = root.InverseTransformPoint(w.transform.TransformPoint(p));
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}
