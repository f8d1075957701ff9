// Stands in for NGUI 2.x UIDraggablePanel (as the game had changed it): a panel whose contents are
// dragged (by UIDragPanelContents) along the axes of `scale`. Moving the contents moves the panel's
// transform and shifts its clip range back, so the view stays where it is. On release it springs
// back within its contents' bounds (restrictWithinPanel) and calls onDragFinished. Its scroll bars
// follow it and move it. It also remembers where it started (OriginPos) to go back there.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public bool restrictWithinPanel = true;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public OnDragFinished onDragFinished;
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;
	Bounds mBounds;
	bool mCalculatedBounds = false;
	bool mPressed = false;
	bool mIgnoreCallbacks = false;
	bool mOriginSet = false;
	Vector3 mOriginPos;
	Vector4 mOriginClip;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public bool IsDragging { get { return mPressed; } }
	public Vector3 OriginPos { get { SetOrigin(); return mOriginPos; } }

	/// <summary>
	/// Bounds of the contents, in the panel's space.
	/// </summary>
	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
			}
			return mBounds;
		}
	}

	public bool shouldMoveVertically { get { return bounds.size.y > panel.clipRange.w; } }

	void Awake() { SetOrigin(); }

	void Start()
	{
		if (horizontalScrollBar != null) horizontalScrollBar.onChange += OnScrollBar;
		if (verticalScrollBar != null) verticalScrollBar.onChange += OnScrollBar;
		UpdateScrollbars(true);
	}

	void SetOrigin()
	{
		if (mOriginSet || panel == null) return;
		mOriginSet = true;
		mOriginPos = transform.localPosition;
		mOriginClip = panel.clipRange;
	}

	/// <summary>
	/// Press (true) and release (false) of a drag on the contents.
	/// </summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		mCalculatedBounds = false;
		mPressed = pressed;
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			DisableSpring();
			return;
		}
		if (restrictWithinPanel) RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>
	/// Drags the contents by delta (in the panel's units) while pressed.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!mPressed || !enabled || !gameObject.activeInHierarchy) return;
		Move(Vector3.Scale(delta, scale), true);
	}

	/// <summary>
	/// Brings the contents back within the view: at once, or springing there.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Vector4 cr = panel.clipRange;
		if (cr.z <= 0f || cr.w <= 0f) return false;
		Bounds b = bounds;
		Vector3 offset = new Vector3(
			scale.x != 0f ? Constrain(b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f) : 0f,
			scale.y != 0f ? Constrain(b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f) : 0f, 0f);
		if (offset.sqrMagnitude < 0.001f) return false;
		if (instant) Move(offset, true);
		else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	// How far the contents must move: a larger content must cover the view, a smaller one stay in it.
	static float Constrain(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		bool larger = contentMax - contentMin > viewMax - viewMin;
		if (larger ? contentMin > viewMin : contentMin < viewMin) return viewMin - contentMin;
		if (larger ? contentMax < viewMax : contentMax > viewMax) return viewMax - contentMax;
		return 0f;
	}

	/// <summary>
	/// Shows the part of the contents at x (0 left, 1 right) and y (0 top, 1 bottom).
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 cr = panel.clipRange;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		float cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Move(new Vector3(scale.x != 0f ? cr.x - cx : 0f, scale.y != 0f ? cr.y - cy : 0f, 0f), updateScrollbars);
	}

	/// <summary>
	/// Shows the top left of the contents.
	/// </summary>
	public void ResetPosition()
	{
		mCalculatedBounds = false;
		SetDragAmount(0f, 0f, true);
	}

	/// <summary>
	/// Back to where the panel started, clip range included.
	/// </summary>
	public void ResetPositionOrigin()
	{
		SetOrigin();
		DisableSpring();
		currentMomentum = Vector3.zero;
		transform.localPosition = mOriginPos;
		panel.clipRange = mOriginClip;
		UpdateScrollbars(true);
	}

	/// <summary>
	/// Only the clip range back to where it started.
	/// </summary>
	public void ResetClipRangeOrigin()
	{
		SetOrigin();
		panel.clipRange = mOriginClip;
		UpdateScrollbars(true);
	}

	/// <summary>
	/// Sets the scroll bars to the view's place in the contents; a bar shows (alpha 1) only when
	/// there is something to scroll.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (recalculateBounds) mCalculatedBounds = false;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 cr = panel.clipRange;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null) UpdateBar(horizontalScrollBar, b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f, false);
		if (verticalScrollBar != null) UpdateBar(verticalScrollBar, b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f, true);
		mIgnoreCallbacks = false;
	}

	static void UpdateBar(UIScrollBar sb, float contentMin, float contentMax, float viewMin, float viewMax, bool fromTop)
	{
		float content = contentMax - contentMin, range = content - (viewMax - viewMin);
		sb.alpha = range > 0f ? 1f : 0f;
		sb.barSize = content > 0f ? (viewMax - viewMin) / content : 1f;
		sb.scrollValue = range > 0f ? (fromTop ? contentMax - viewMax : viewMin - contentMin) / range : 0f;
	}

	void OnScrollBar(UIScrollBar sb)
	{
		if (mIgnoreCallbacks) return;
		SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.scrollValue : 0f,
			verticalScrollBar != null ? verticalScrollBar.scrollValue : 0f, false);
	}

	public void MoveRelative(Vector3 relative) { Move(relative, true); }

	void Move(Vector3 relative, bool updateScrollbars)
	{
		transform.localPosition += relative;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}
}
