// Stands in for NGUI 2.x UITweener (as the game had changed it): the base of the tweens. Each frame
// of the player loop moves its factor from 0 (from) to 1 (to) over `duration` after `delay`, eased
// by `method` and `animationCurve`, and hands the value to OnUpdate. Once it stops there; Loop starts
// over; PingPong turns back at each end (each turn counted in PingPongedCount and reported to
// onPingPonged), PingPongLimitedCount stops after pingPongCount round trips. At the end it calls
// onFinished and sends callWhenFinished to eventReceiver. Time is the game's time: the engine's
// stand-in never scales it, so NGUI's ignoreTimeScale changes nothing and isn't kept.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn }
	public enum Style { Once, Loop, PingPong, PingPongLimitedCount }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	/// <summary>
	/// Reshapes the eased value; none keeps it.
	/// </summary>
	public AnimationCurve animationCurve;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public int pingPongCount = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	public OnFinished onPingPonged;

	bool mStarted = false;
	float mStartTime = 0f;
	float mDirection = 1f;
	float mFactor = 0f;
	int mPingPonged = 0;

	/// <summary>
	/// Factor change per second, negative when running back.
	/// </summary>
	public float amountPerDelta { get { return mDirection * (duration > 0f ? 1f / duration : 1000f); } }
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }
	public Direction direction { get { return mDirection < 0f ? Direction.Reverse : Direction.Forward; } }
	public int PingPongedCount { get { return mPingPonged; } }

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime) return;

		mFactor += amountPerDelta * Time.deltaTime;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style != Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			++mPingPonged;
			if (style == Style.PingPongLimitedCount && mPingPonged >= pingPongCount * 2)
			{
				Finish();
				return;
			}
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
			if (onPingPonged != null) onPingPonged(this);
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f)) Finish();
		else Sample(mFactor, false);
	}

	void Finish()
	{
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, true);
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);

		// Stays on when a callback has started it again.
		if ((mFactor == 1f && mDirection > 0f) || (mFactor == 0f && mDirection < 0f)) enabled = false;
	}

	/// <summary>
	/// Sets the target to its value at the given factor.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val -= Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = Bounce(val); break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	static float Bounce(float v)
	{
		if (v < 0.363636f) return 7.5625f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f;
		return 7.5625f * v * v + 0.984375f;
	}

	/// <summary>
	/// Runs the tween forward (towards `to`) or back.
	/// </summary>
	public void Play(bool forward = true)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Back to the start of the current direction (the delay counts again).
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		mPingPonged = 0;
		Sample(mFactor, false);
	}

	public void ResetAndStop()
	{
		Reset();
		enabled = false;
	}

	/// <summary>
	/// Forward from the start, as new; the target isn't touched.
	/// </summary>
	public virtual void Initialize()
	{
		mStarted = false;
		mDirection = 1f;
		mFactor = 0f;
		mPingPonged = 0;
	}

	/// <summary>
	/// Runs back when it has left the start, else forward.
	/// </summary>
	public void Toggle()
	{
		mDirection = mFactor > 0f ? -1f : 1f;
		enabled = true;
	}

	abstract protected void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The object's tween of that type (added when missing), set to run once, forward from the
	/// start, over `duration`.
	/// </summary>
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.Initialize();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.animationCurve = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
