using System;
using UnityEngine;

/// <summary>
/// A sprite animation that plays once while enabled: Reset shows it and plays it from the first frame;
/// after the last frame it disables itself and calls OnFinished. With no frames it is over at once.
/// </summary>
public class UISpriteAnimationInstant : UISpriteAnimation
{
	public Action OnFinished;

	protected override void Update()
	{
		if (mSpriteNames.Count > 0 && !NextFrameDue()) return;
		if (++mIndex < mSpriteNames.Count)
		{
			ShowFrame();
			return;
		}
		mIndex = Mathf.Max(0, mSpriteNames.Count - 1);
		// Disabled before the call, so OnFinished may start it again.
		enabled = false;
		if (OnFinished != null) OnFinished();
	}

	public override void Reset()
	{
		gameObject.SetActive(true);
		base.Reset();
		enabled = true;
	}

	/// <summary>
	/// Shows the given frame (it plays on from there while enabled).
	/// </summary>
	public void SetFrame(int frame)
	{
		SetIndex(frame);
	}
}
