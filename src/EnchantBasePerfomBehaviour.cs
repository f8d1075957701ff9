/*
 * Plays a two-stage enchant effect on the base card and also shows limit-break highlights chosen
 * by index. Start hooks only the first first-stage tweener and the first second-stage animation,
 * so those two entries set when the stages change and when OnFinished fires. Play starts every
 * first-stage tweener. When tweener 0 ends, the alpha tweens are hidden and every second-stage
 * animation restarts, and when animation 0 ends, OnFinished is invoked. Stop hides or resets both
 * stages.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnchantBasePerfomBehaviour : MonoBehaviour
{ 
    private void Start()
    {
        // The callbacks are wired once; Play calls Start itself if it runs before Unity's Start.
        if (!this.m_IsStarted)
        {
            if (this.m_1stTweeners.Count > 0)
            {
                // Only index 0 is hooked, so the stage change follows that tweener's end even when
                // other tweeners run longer.
                this.m_1stTweeners[0].onFinished = new UITweener.OnFinished(this.On1stFinished);
            }
            if (this.m_2ndEffects.Count > 0)
            {
                this.m_2ndEffects[0].OnFinished = new System.Action(this.On2ndFinished);
            }
            this.m_IsStarted = true;
        }
    }

    public void Play(int pingPongCnt = 0)
    {
        if (!this.m_IsStarted)
        {
            this.Start();
        }
        foreach (UITweener uitweener in this.m_1stTweeners)
        {
            uitweener.gameObject.SetActive(true);
            // The same ping-pong count goes to every first-stage tweener.
            uitweener.pingPongCount = pingPongCnt;
            uitweener.Play(true);
            uitweener.Reset();
        }
    }

    private void On1stFinished(UITweener tween)
    {
        foreach (UITweener uitweener in this.m_1stTweeners)
        {
            // Only alpha tweens are hidden here; scale tweens keep their end state until Stop.
            if (uitweener is TweenAlpha)
            {
                uitweener.gameObject.SetActive(false);
            }
        }
        foreach (UISpriteAnimationInstant uispriteAnimationInstant in this.m_2ndEffects)
        {
            uispriteAnimationInstant.Reset();
        }
    }

    private void On2ndFinished()
    {
        if (this.OnFinished != null)
        {
            this.OnFinished();
        }
    }

    public void PlayLimitBreakEffect(List<int> idxs)
    {
        // A null or empty list does nothing.
        bool noIndexes = idxs == null || idxs.Count < 1;
        if (!noIndexes)
        {
            // The group alpha is held at 1 with its tween disabled, so the restarted effects are
            // fully visible instead of flickering.
            this.m_TwAlphaLimitBreakEffects.alpha = 1f;
            this.m_TwAlphaLimitBreakEffects.enabled = false;
            foreach (int idx in idxs)
            {
                // Only indexes below the list count are played.
                if (idx < this.m_LimitBreakEffects.Count)
                {
                    this.m_LimitBreakEffects[idx].Reset();
                }
            }
        }
    }

    public void PlayLimitBreakFlickerEffect(List<int> idxs)
    {
        int i;
        // With no indexes, the flicker stops: idle effects are hidden and the group alpha goes
        // back to a steady 1.
        if (idxs == null || idxs.Count < 1)
        {
            for (i = 0; i < this.m_LimitBreakEffects.Count; i++)
            {
                UISpriteAnimationInstant uispriteAnimationInstant = this.m_LimitBreakEffects[i];
                // Effects that are active but not animating are hidden; ones still animating stay
                // visible.
                if (uispriteAnimationInstant.gameObject.activeSelf && !this.m_LimitBreakEffects[i].enabled)
                {
                    uispriteAnimationInstant.gameObject.SetActive(false);
                }
            }
            this.m_TwAlphaLimitBreakEffects.alpha = 1f;
            this.m_TwAlphaLimitBreakEffects.enabled = false;
        }
        else
        {
            // With indexes, all effects are hidden first. For example, idxs {0, 2} with three
            // effects leaves effect 1 hidden and shows 0 and 2 frozen on frame 0 while the group
            // alpha tween flickers them.
            for (i = 0; i < this.m_LimitBreakEffects.Count; i++)
            {
                UISpriteAnimationInstant uispriteAnimationInstant2 = this.m_LimitBreakEffects[i];
                uispriteAnimationInstant2.enabled = false;
                uispriteAnimationInstant2.gameObject.SetActive(false);
            }
            foreach (int idx in idxs)
            {
                if (idx < this.m_LimitBreakEffects.Count)
                {
                    UISpriteAnimationInstant uispriteAnimationInstant3 = this.m_LimitBreakEffects[idx];
                    uispriteAnimationInstant3.gameObject.SetActive(true);
                    uispriteAnimationInstant3.SetFrame(0);
                }
            }
            this.m_TwAlphaLimitBreakEffects.Play(true);
            this.m_TwAlphaLimitBreakEffects.Reset();
        }
    }

    public void Stop()
    {
        // Does nothing before Start has run.
        if (this.m_IsStarted)
        {
            foreach (UITweener uitweener in this.m_1stTweeners)
            {
                if (uitweener is TweenAlpha)
                {
                    uitweener.gameObject.SetActive(false);
                }
                else
                {
                    TweenScale tweenScale = uitweener as TweenScale;
                    if (tweenScale != null)
                    {
                        // Scale tweens are snapped to unit scale and stopped rather than hidden.
                        tweenScale.scale = Vector3.one;
                        tweenScale.enabled = false;
                    }
                }
            }
            foreach (UISpriteAnimationInstant uispriteAnimationInstant in this.m_2ndEffects)
            {
                uispriteAnimationInstant.gameObject.SetActive(false);
                uispriteAnimationInstant.enabled = false;
            }
        }
    }

    public List<UITweener> m_1stTweeners;

    public List<UISpriteAnimationInstant> m_2ndEffects;

    public List<UISpriteAnimationInstant> m_LimitBreakEffects;

    public TweenAlphaGroup m_TwAlphaLimitBreakEffects;

    private bool m_IsStarted = false;
    public System.Action OnFinished { get; set; }
}
