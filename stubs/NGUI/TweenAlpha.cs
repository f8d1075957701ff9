// Stands in for NGUI 2.x TweenAlpha: tweens the alpha of the panel on its object or else of the
// first widget at or under it.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	bool mCached = false;
	UIPanel mPanel;
	UIWidget mWidget;

	void Cache()
	{
		mCached = true;
		mPanel = GetComponent<UIPanel>();
		mWidget = mPanel == null ? GetComponentInChildren<UIWidget>() : null;
	}

	public float alpha
	{
		get
		{
			if (!mCached) Cache();
			if (mWidget != null) return mWidget.alpha;
			return mPanel != null ? mPanel.alpha : 0f;
		}
		set
		{
			if (!mCached) Cache();
			if (mWidget != null) mWidget.alpha = value;
			else if (mPanel != null) mPanel.alpha = value;
		}
	}

	/// <summary>
	/// Also looks for its panel or widget again.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		mCached = false;
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	static public TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
