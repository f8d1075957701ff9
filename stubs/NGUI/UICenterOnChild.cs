// Stands in for NGUI 2.x UICenterOnChild (as the game had changed it): on the contents of a
// draggable panel, it springs the panel so that a child (the one nearest the view's center, or the
// one asked for) comes to the center, when enabled and after each drag; then calls onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	const float SpringStrength = 8f;

	public SpringPanel.OnFinished onFinished;

	UIDraggablePanel mDrag;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	void OnDragFinished() { if (enabled) Recenter(); }

	bool FindPanel()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (mDrag == null) return false;
			mDrag.onDragFinished = OnDragFinished;
		}
		return mDrag.panel != null;
	}

	// The view's center, in world space.
	Vector3 ViewCenter()
	{
		Transform dt = mDrag.transform;
		Vector4 clip = mDrag.panel.clipRange;
		return dt.TransformPoint(new Vector3(clip.x, clip.y, 0f));
	}

	public void Recenter()
	{
		if (!FindPanel()) return;
		Vector3 center = ViewCenter();
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform t in transform)
		{
			float dist = (t.position - center).sqrMagnitude;
			if (dist < min) { min = dist; closest = t; }
		}
		if (closest != null) Recenter(closest);
		else mCenteredObject = null;
	}

	public void Recenter(Transform target)
	{
		if (!FindPanel() || target == null) return;
		Transform dt = mDrag.transform;
		mCenteredObject = target.gameObject;
		mDrag.currentMomentum = Vector3.zero;
		Vector3 offset = dt.InverseTransformPoint(target.position) - dt.InverseTransformPoint(ViewCenter());
		offset = Vector3.Scale(offset, new Vector3(mDrag.scale.x != 0f ? 1f : 0f, mDrag.scale.y != 0f ? 1f : 0f, 0f));
		SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, SpringStrength).onFinished = onFinished;
	}
}
