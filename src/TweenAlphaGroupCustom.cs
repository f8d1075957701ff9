using UnityEngine;

/// <summary>
/// Fades every widget under this object together, looked up at each change, so widgets added or
/// shown later fade too (unlike TweenAlphaGroup, which keeps the list made in Awake).
/// </summary>
public class TweenAlphaGroupCustom : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = value;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
				w.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }
}
