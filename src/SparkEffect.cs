/*
 * Plays a spark sprite animation with position and scale tweens after an optional delay. When the
 * scale tween finishes, everything returns to its start values, and m_Interval picks the next
 * step. A value of 0 replays at once, a positive value replays after that many seconds, and a
 * negative value hides the object and calls OnPlayFinishedFunc.
 */
using System;
using UnityEngine;


public class SparkEffect : MonoBehaviour
{
	public UISpriteAnimation m_EffectAni;
	public TweenPosition m_TwPos;
	public TweenScale m_TwScale;
	public float m_Delay;
	/// <summary>
	/// The default of -1 plays the effect only once.
	/// </summary>
	public float m_Interval = -1f;

    public System.Action<SparkEffect> OnPlayFinishedFunc { get; set; }


	private void OnDisable()
	{
		CancelInvoke();
	}


	private void Awake()
	{
		m_TwScale.onFinished = OnInterval;
	}


	public void StartPlay()
	{
		gameObject.SetActive(true);
		// Drops any pending delayed start or interval replay, so repeated calls do not stack.
		CancelInvoke();

		if (m_Delay > 0f)
		{
			m_EffectAni.gameObject.SetActive(false);
			Invoke("RealStartPlay", m_Delay);
		}
		else
		{
			RealStartPlay();
		}
	}


	private void RealStartPlay()
	{
		m_EffectAni.gameObject.SetActive(true);
		m_EffectAni.Reset();
		m_TwPos.Play(true);
		m_TwPos.Reset();
		m_TwScale.Play(true);
		m_TwScale.Reset();
	}


	private void OnInterval(UITweener tween)
	{
		m_EffectAni.gameObject.SetActive(false);
		m_TwPos.position = m_TwPos.from;
		m_TwPos.enabled = false;
		m_TwScale.scale = m_TwScale.from;
		m_TwScale.enabled = false;

		if (m_Interval == 0f)
		{
			RealStartPlay();
		}
		else if (m_Interval > 0f)
		{
			Invoke("RealStartPlay", m_Interval);
		}
		else
		{
			gameObject.SetActive(false);

            if (OnPlayFinishedFunc != null)
            {
                OnPlayFinishedFunc(this);
            }
		}
	}
}
