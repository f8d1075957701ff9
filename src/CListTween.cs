using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the tweens of TweenList one after another: each starts when the one before it has
/// finished (a tween that was already started by hand is left running). The action added for an
/// index runs when that tween finishes; EndListTween runs when the last one has. Enabling the
/// component starts the list from the first tween.
/// </summary>
public class CListTween : MonoBehaviour
{
	public delegate void OnFinished(CListTween listtween);

	public UITweener[] TweenList;

	public OnFinished EndListTween;

	private Dictionary<int, System.Action> m_TweenActions = new Dictionary<int, System.Action>();
	private int m_nCurIdx = -1;

	void OnEnable()
	{
		Replay();
	}

	public void AddAction(int nIdx, System.Action action)
	{
		System.Action prev;
		m_TweenActions.TryGetValue(nIdx, out prev);
		m_TweenActions[nIdx] = prev + action;
	}

	public void ClearTweenAction()
	{
		m_TweenActions.Clear();
	}

	/// <summary>
	/// Puts every tween back at its start and stops the list.
	/// </summary>
	public void Init()
	{
		m_nCurIdx = -1;
		foreach (UITweener tween in TweenList)
		{
			tween.Reset();
			tween.enabled = false;
		}
	}

	public void Replay()
	{
		Init();
		PlayTween(0);
	}

	private void PlayTween(int nIdx)
	{
		m_nCurIdx = nIdx;
		if (nIdx >= TweenList.Length)
		{
			m_nCurIdx = -1;
			if (EndListTween != null) EndListTween(this);
			return;
		}

		if (!TweenList[nIdx].enabled)
		{
			TweenList[nIdx].Reset();
			TweenList[nIdx].enabled = true;
		}
	}

	void Update()
	{
		// A tween turns itself off when it has finished.
		if (m_nCurIdx < 0 || TweenList[m_nCurIdx].enabled) return;

		int nIdx = m_nCurIdx;
		System.Action action;
		if (m_TweenActions.TryGetValue(nIdx, out action) && action != null) action();
		// The action may have replayed or stopped the list.
		if (m_nCurIdx == nIdx) PlayTween(nIdx + 1);
	}
}
