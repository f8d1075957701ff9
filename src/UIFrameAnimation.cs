using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite animation that runs an action when it shows given frames (SetFrameEvent).
/// </summary>
public class UIFrameAnimation : UISpriteAnimation
{
	private Dictionary<int, Action> m_FrameEvents = new Dictionary<int, Action>();

	public void SetFrameEvent(int frame, Action action)
	{
		m_FrameEvents[frame] = action;
	}

	public int GetFrameEventCnt()
	{
		return m_FrameEvents.Count;
	}

	public override void Reset()
	{
		base.Reset();
		enabled = true;
	}

	protected override void ShowFrame()
	{
		base.ShowFrame();
		Action action;
		if (m_FrameEvents.TryGetValue(mIndex, out action) && action != null) action();
	}
}
