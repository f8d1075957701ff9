using System;
using UnityEngine;

/// <summary>
/// A sprite animation with a pause frame: reaching frame m_PauseIndex it calls the pause action and,
/// while pausing is on (SetPause), holds that frame for m_PauseTime seconds; reaching the last frame
/// it calls the last-index action (with no frames, at once), then loops unless told not to.
/// </summary>
public class UIPauseSpriteAnimation : UISpriteAnimation
{
	[SerializeField] private int m_PauseIndex = -1;
	[SerializeField] private float m_PauseTime = 1f;
	[SerializeField] private bool m_IsPause = true;

	private float m_HoldTime;
	private Action m_ActionLastIndex;
	private Action m_ActionPauseIndex;

	public void SetPause(bool isPause)
	{
		m_IsPause = isPause;
	}

	public void SetActionLastIndex(Action actionLastIndex, Action actionPauseIndex = null)
	{
		m_ActionLastIndex = actionLastIndex;
		m_ActionPauseIndex = actionPauseIndex;
	}

	public override void Reset()
	{
		base.Reset();
		m_HoldTime = 0f;
		enabled = true;
	}

	protected override void Update()
	{
		if (!mActive) return;
		if (m_HoldTime > 0f)
		{
			m_HoldTime -= Time.deltaTime;
			return;
		}
		if (mSpriteNames.Count == 0)
		{
			mActive = false;
			if (m_ActionLastIndex != null) m_ActionLastIndex();
			return;
		}
		if (!NextFrameDue()) return;
		if (++mIndex >= mSpriteNames.Count)
		{
			mIndex = 0;
			mActive = mLoop;
			if (!mActive) return;
		}
		ShowFrame();
		if (mIndex == m_PauseIndex)
		{
			if (m_IsPause) m_HoldTime = m_PauseTime;
			if (m_ActionPauseIndex != null) m_ActionPauseIndex();
		}
		if (mIndex == mSpriteNames.Count - 1 && m_ActionLastIndex != null) m_ActionLastIndex();
	}
}
