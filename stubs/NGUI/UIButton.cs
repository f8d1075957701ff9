// Stands in for NGUI 2.x UIButton (with its base UIButtonColor's tween target and colors): a button
// is enabled when its collider is (so touches reach it); disabling it tweens its target widget to
// disabledColor, enabling it back to the widget's first color.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	bool mInit = false;
	Color mDefaultColor = Color.white;

	void Awake() { Init(); }

	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	public Color defaultColor { get { Init(); return mDefaultColor; } set { Init(); mDefaultColor = value; } }

	public bool isEnabled
	{
		get { Collider col = collider; return col != null && col.enabled; }
		set
		{
			Collider col = collider;
			if (col == null) return;
			col.enabled = value;
			UpdateColor(value, false);
		}
	}

	/// <summary>
	/// Tweens (or, immediate, sets) the target's color to the enabled or disabled one.
	/// </summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		Init();
		if (tweenTarget == null) return;
		Color c = shouldBeEnabled ? mDefaultColor : disabledColor;
		TweenColor tc = TweenColor.Begin(tweenTarget, immediate ? 0f : duration, c);
		if (immediate) tc.color = c;
	}
}
