using UnityEngine;

/// <summary>
/// Plays the position tweens of TwPosList one after another from the first when enabled; each
/// starts when the one before it has finished, so a tween's delay counts from the end of the one
/// before.
/// </summary>
public class CListTweenPosition : MonoBehaviour
{
	public TweenPosition[] TwPosList;

	private int m_nCurIdx = -1;

	void OnEnable()
	{
		foreach (TweenPosition tween in TwPosList)
		{
			tween.Reset();
			tween.enabled = false;
		}
		PlayTween(0);
	}

	private void PlayTween(int nIdx)
	{
		m_nCurIdx = nIdx < TwPosList.Length ? nIdx : -1;
		if (m_nCurIdx < 0) return;

		TwPosList[nIdx].Reset();
		TwPosList[nIdx].enabled = true;
	}

	void Update()
	{
		// A tween turns itself off when it has finished.
		if (m_nCurIdx < 0 || TwPosList[m_nCurIdx].enabled) return;
		PlayTween(m_nCurIdx + 1);
	}
}
