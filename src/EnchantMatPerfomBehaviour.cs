/*
 * Moves a material card in two legs. It travels to m_StopTrans over 0.5 seconds after an optional
 * delay, then, after a 0.2-second pause, to m_DestinationTrans over 0.2 seconds while the start
 * effect plays. At the end it restores its original local transform, hides itself and invokes
 * OnFinished. Start records the original transform once, and Play calls Start if needed. Stop
 * interrupts either leg and puts the transform back.
 */
using System;
using UnityEngine;

public class EnchantMatPerfomBehaviour : MonoBehaviour
{
    private void Start()
    {
        if (!this.m_IsStarted)
        {
            // Captured only once, on the first Start, and restored after every run or Stop.
            this.m_OriPos = base.transform.localPosition;
            this.m_OriRot = base.transform.localRotation;
            this.m_OriScale = base.transform.localScale;
            this.m_IsStarted = true;
        }
    }

    public void Play(float delay = 0f)
    {
        if (!this.m_IsStarted)
        {
            this.Start();
        }
        base.gameObject.SetActive(true);
        TweenTransform component = base.GetComponent<TweenTransform>();
        component.from = base.transform;
        component.to = this.m_StopTrans;
        component.delay = delay;
        // For example, with a delay of 0.3 the card reaches the stop point at 0.8 seconds and the
        // destination at 1.2 seconds.
        component.duration = 0.5f;
        component.onFinished = new UITweener.OnFinished(this.OnArriveStop);
        component.Play(true);
        component.Reset();
    }

    private void PlayEff()
    {
        this.m_PerfomStartEff.Reset();
    }

    private void OnArriveStop(UITweener tween)
    {
        TweenTransform tweenTransform = tween as TweenTransform;
        tweenTransform.from = base.transform;
        tweenTransform.to = this.m_DestinationTrans;
        tweenTransform.delay = 0.2f;
        tweenTransform.duration = 0.2f;
        tweenTransform.onFinished = new UITweener.OnFinished(this.OnArriveDestination);
        tweenTransform.Play(true);
        tweenTransform.Reset();
        // The start effect restarts as the second leg begins, before that leg's 0.2-second delay
        // has passed.
        this.PlayEff();
    }

    private void OnArriveDestination(UITweener tween = null)
    {
        base.transform.localPosition = this.m_OriPos;
        base.transform.localRotation = this.m_OriRot;
        base.transform.localScale = this.m_OriScale;
        // The transform is restored and the object hidden before the callback, so the callback
        // sees the reset object.
        base.gameObject.SetActive(false);
        if (this.OnFinished != null)
        {
            this.OnFinished();
        }
    }

    public void Stop()
    {
        if (this.m_IsStarted)
        {
            // Clearing OnFinished keeps an interrupted run from reporting completion, so callers
            // must set it again before the next Play.
            this.OnFinished = null;
            this.m_PerfomStartEff.gameObject.SetActive(false);
            this.m_PerfomStartEff.enabled = false;
            TweenTransform component = base.GetComponent<TweenTransform>();
            // Removing the callback and disabling the tween stops either leg from going on.
            component.onFinished = null;
            component.enabled = false;
            base.transform.localPosition = this.m_OriPos;
            base.transform.localRotation = this.m_OriRot;
            base.transform.localScale = this.m_OriScale;
        }
    }

    public Transform m_StopTrans;

    public Transform m_DestinationTrans;

    public UISpriteAnimationInstant m_PerfomStartEff;

    private Vector3 m_OriPos;

    private Quaternion m_OriRot;

    private Vector3 m_OriScale;

    private bool m_IsStarted = false;
    public System.Action OnFinished { get; set; }
}
