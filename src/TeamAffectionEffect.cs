/*
 * Plays the team affection result animation in one of three modes: fail, plain success, or a
 * larger triple success. Each public Start method stores the number-point and end callbacks in
 * fields and starts the sub-hearts with no callbacks. It then chains tweens and coroutines whose
 * finish handlers start the main heart, and only the main heart receives the stored callbacks. On
 * success, falling hearts count themselves off as their tweens finish, and the last one starts the
 * main heart, while cross lights spawn until a timed flag stops them. ResetEffect must run before
 * a replay, because it clears the fall count and the light flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamAffectionEffect : MonoBehaviour
{
    public GameObject m_FailMainHtP;
    public FailHeartEffect m_FailMainHt;
    public GameObject m_FailSubHtP;
    public UISpriteAnimationInstant m_FlashRing;
    public GameObject m_SuccessMainHtP;
    public SuccessHeartEffect m_SuccessMainHt;
    public GameObject m_SuccessSubHtP;
    public GameObject m_Success3MainHtP;
    public SuccessHeartEffect m_Success3MainHt;
    public GameObject m_Success3SubHtP;
    public GameObject m_Wheel;
    public GameObject m_PinkRing;
    public List<CrossLightEffect> m_CrossLights = new List<CrossLightEffect>();
    /// <summary>
    /// Set by StopCrossLight 0.8 seconds after a success starts. StartCrossLight stops spawning
    /// once it is true, and ResetEffect clears it.
    /// </summary>
    private bool m_lightEffectEnd;
    /// <summary>
    /// Range for each cross light's random rotation. scaleMin and scaleMax bound its random scale
    /// the same way.
    /// </summary>
    public float rotMin;
    public float rotMax = 90f;
    public float scaleMin = 0.1f;
    public float scaleMax = 1f;
    /// <summary>
    /// Chooses which main heart the last falling heart starts: true for the triple success, false
    /// for the plain one.
    /// </summary>
    private bool m_Success3;
    public List<GameObject> m_FallingHearts = new List<GameObject>();
    /// <summary>
    /// Counts falling hearts whose move tween has finished. Only ResetEffect sets it back to zero,
    /// so a replay without a reset never hits the equality below.
    /// </summary>
    private int m_Fall_cnt;
    private Action m_onEndFunc;
    private Action m_onNumPointFunc;

    /// <summary>
    /// Runs when each falling heart's TweenTransform finishes. When the count reaches the list size
    /// (for example the fifth of five hearts), the main heart starts. The heart itself then fades
    /// by playing its alpha tween in reverse.
    /// </summary>
    private IEnumerator DisableFallingHeart(UITweener obj)
    {
        this.m_Fall_cnt++;
        if (this.m_Fall_cnt == this.m_FallingHearts.Count)
        {
            if (this.m_Success3)
            {
                this.StartMainSuccess3Ht();
            }
            else
            {
                this.StartMainSuccessHt();
                this.StartFlashRing();
            }
        }
        obj.gameObject.GetComponent<TweenAlpha>().Play(false);
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Resets and replays the triple success with null callbacks, so nothing outside is notified.
    /// </summary>
    private void OnClickEnd()
    {
        this.ResetEffect();
        this.StartSuccess3Effect(null, null);
    }

    /// <summary>
    /// Returns every part to its start state: main and sub hearts hidden and reset, flash ring
    /// disabled, pink ring hidden, cross lights hidden, and the wheel shown with its scale tween
    /// reset.
    /// </summary>
    private void ResetEffect()
    {
        this.m_Fall_cnt = 0;
        this.m_lightEffectEnd = false;
        this.m_FailMainHtP.SetActive(false);
        this.m_FailMainHtP.GetComponent<TweenScale>().Reset();
        this.m_FailMainHtP.GetComponent<TweenAlphaGroup>().Reset();
        this.m_FailMainHt.ResetEffect();
        this.m_FailSubHtP.SetActive(false);
        this.m_SuccessMainHtP.SetActive(false);
        this.m_SuccessMainHt.ResetEffect();
        this.m_SuccessSubHtP.SetActive(false);
        this.m_Success3MainHtP.SetActive(false);
        this.m_Success3MainHt.ResetEffect();
        this.m_Success3SubHtP.SetActive(false);
        this.m_FlashRing.enabled = false;
        this.m_PinkRing.SetActive(false);
        this.m_PinkRing.GetComponent<TweenRotation>().Reset();
        this.m_PinkRing.GetComponent<TweenAlpha>().Reset();
        this.m_Wheel.SetActive(true);
        this.m_Wheel.GetComponent<TweenScale>().Reset();
        foreach (CrossLightEffect light in this.m_CrossLights)
        {
            light.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns cross lights in waves 0.1 seconds apart, giving each inactive light its own random
    /// rotation and scale, until m_lightEffectEnd is set. After that it only waits for the lights
    /// to go inactive.
    /// </summary>
    private IEnumerator StartCrossLight()
    {
        while (!this.m_lightEffectEnd)
        {
            yield return new WaitForSeconds(0.1f);
            foreach (CrossLightEffect light in this.m_CrossLights)
            {
                if (!light.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(0.1f);
                    float rotAngle = UnityEngine.Random.RandomRange(this.rotMin, this.rotMax);
                    float scale = UnityEngine.Random.RandomRange(this.scaleMin, this.scaleMax);
                    light.StartCrossLight(rotAngle, scale);
                }
            }

        }
        int i;
        for (i = 0; i < this.m_CrossLights.Count; i += 1)
        {
            if (this.m_CrossLights [i].gameObject.activeSelf)
            {
                yield return new WaitForSeconds(0.1f);
                // Stepping i back makes the next pass re-check the same light, so the loop moves
                // on only after that light is inactive, checking every 0.1 seconds.
                i--;
            }
        }
    }

    /// <summary>
    /// Starts the hearts one by one, 0.2 seconds apart, replaying each heart's move and fade tweens
    /// and its parent's Tween360Rotation. The finish handler is assigned, not added, so repeated
    /// runs keep one handler per heart.
    /// </summary>
    private IEnumerator StartFallingHeart()
    {
        foreach(var item in this.m_FallingHearts)
        { 
            item.SetActive(true);
			var tt= item.GetComponent<TweenTransform>();
			tt.onFinished = (tw) =>
			{
				this.StartCoroutine(this.DisableFallingHeart(tw));
			};
			tt.Reset();
			tt.Play(true);
			var ta = item.GetComponent<TweenAlpha>();
			ta.Reset();
			ta.Play(true);
			var tr = ((Transform)item.transform.parent).GetComponent<Tween360Rotation>();
			tr.Reset();
			tr.Play(true);
			yield return new WaitForSeconds(0.2f);
		}
    }

    /// <summary>
    /// Finish handler of the triple main heart's scale tween. It scales the flash ring's parent to
    /// 4.7 (against 2.7 in StartFlashRing), starts the main heart with the stored callbacks, and
    /// replays the pink ring's spin and fade and the wheel's scale.
    /// </summary>
    private void StartBigFlashRing(UITweener tw)
    {
        this.m_FlashRing.transform.parent.localScale = Vector3.one * 4.7f;
        this.m_FlashRing.Reset();
        this.m_Success3MainHt.StartSuccessHeart(this.m_onNumPointFunc, this.m_onEndFunc);
        this.m_PinkRing.SetActive(true);
        Tween360Rotation ttr = this.m_PinkRing.GetComponent<Tween360Rotation>();
        ttr.Reset();
        ttr.Play(true);
        TweenAlpha ta = this.m_PinkRing.GetComponent<TweenAlpha>();
        ta.Reset();
        ta.Play(true);
        this.m_Wheel.SetActive(true);
        TweenScale tws = this.m_Wheel.GetComponent<TweenScale>();
        tws.Reset();
        tws.Play(true);
    }

    /// <summary>
    /// Also called by name through Invoke from StartFailEffect, so the method name must match that
    /// string.
    /// </summary>
    private void StartFlashRing()
    {
        this.m_FlashRing.transform.parent.localScale = Vector3.one * 2.7f;
        this.m_FlashRing.Reset();
    }

    /// <summary>
    /// Finish handler of the fail main heart's scale tween. It hands the stored callbacks to the
    /// fail heart, then clears both fields.
    /// </summary>
    private void StartMainFailHt(UITweener tw)
    {
        FailHeartEffect mainHt = this.m_FailMainHt.GetComponentInChildren<FailHeartEffect>();
        mainHt.ResetEffect();
        mainHt.StartFailHeart(this.m_onNumPointFunc, this.m_onEndFunc);
        this.m_onEndFunc = null;
        this.m_onNumPointFunc = null;
    }

    private void StartMainSuccess3Ht()
    {
        this.m_Success3MainHtP.SetActive(true);
        TweenScale ts = this.m_Success3MainHtP.GetComponent<TweenScale>();
        ts.onFinished = new UITweener.OnFinished(this.StartBigFlashRing);
        ts.Reset();
        ts.Play(true);
    }

    private void StartMainSuccessHt()
    {
        this.m_SuccessMainHtP.SetActive(true);
        TweenScale ts = this.m_SuccessMainHtP.GetComponent<TweenScale>();
        // Unlike the fail path, the callbacks stay in the fields after they are handed on.
        ts.onFinished = delegate
            {
                this.m_SuccessMainHt.StartSuccessHeart(this.m_onNumPointFunc, this.m_onEndFunc);
            };
        ts.Reset();
        ts.Play(true);
    }

    /// <summary>
    /// Entry point for the fail result. The main heart parent grows and fades in, StartMainFailHt
    /// starts the main heart when the scale tween ends, and the flash ring starts 0.8 seconds in.
    /// </summary>
    public void StartFailEffect(Action onNumPoint, Action onEnd)
    {
        this.m_onEndFunc = onEnd;
        this.m_onNumPointFunc = onNumPoint;
        CSoundManager.Instance.PlaySound("snd_love_fail", true);
        this.m_FailMainHtP.SetActive(true);
        TweenScale ts = this.m_FailMainHtP.GetComponent<TweenScale>();
        ts.onFinished = new UITweener.OnFinished(this.StartMainFailHt);
        ts.Reset();
        ts.Play(true);
        TweenAlphaGroup ta = this.m_FailMainHtP.GetComponent<TweenAlphaGroup>();
        ta.Reset();
        ta.Play(true);
        // Invoke finds the method by its name string, so StartFlashRing must keep that name.
        base.Invoke("StartFlashRing", 0.8f);
        this.m_FailSubHtP.SetActive(true);
        FailHeartEffect[] subHts = this.m_FailSubHtP.GetComponentsInChildren<FailHeartEffect>();
        foreach (FailHeartEffect heart in subHts)
        {
            heart.ResetEffect();
            heart.StartFailHeart(null,null);
        }
    }

    /// <summary>
    /// Entry point for the triple success. The flow is the same as StartSuccessEffect, but it uses
    /// the Success3 hearts and the large flash ring.
    /// </summary>
    public void StartSuccess3Effect(Action onNumPoint, Action onEnd)
    {
        this.m_onEndFunc = onEnd;
        this.m_onNumPointFunc = onNumPoint;
        this.m_Success3 = true;
        CSoundManager.Instance.PlaySound("snd_love_success_part1", true);
        base.StartCoroutine(this.StartFallingHeart());
        base.StartCoroutine(this.StartCrossLight());
        this.m_Success3SubHtP.SetActive(true);
        SuccessHeartEffect[] subHts = this.m_Success3SubHtP.GetComponentsInChildren<SuccessHeartEffect>();
        foreach (SuccessHeartEffect heart in subHts)
        {
            heart.ResetEffect();
            heart.StartSuccessHeart(null,null);
        }
        // Lights spawn for 0.8 seconds. The cross light coroutine then ends once every light has
        // gone inactive.
        base.Invoke("StopCrossLight", 0.8f);
    }

    /// <summary>
    /// Entry point for the plain success. Setting m_Success3 to false makes the last falling heart
    /// start the plain main heart and the 2.7 flash ring.
    /// </summary>
    public void StartSuccessEffect(Action onNumPoint, Action onEnd)
    {
        this.m_onEndFunc = onEnd;
        this.m_onNumPointFunc = onNumPoint;
        this.m_Success3 = false;
        CSoundManager.Instance.PlaySound("snd_love_success_part1", true);
        base.StartCoroutine(this.StartFallingHeart());
        base.StartCoroutine(this.StartCrossLight());
        this.m_SuccessSubHtP.SetActive(true);
        SuccessHeartEffect[] subHts = this.m_SuccessSubHtP.GetComponentsInChildren<SuccessHeartEffect>();
        foreach (SuccessHeartEffect heart in subHts)
        {
            heart.ResetEffect();
            heart.StartSuccessHeart(null,null);
        }
        base.Invoke("StopCrossLight", 0.8f);
    }

    /// <summary>
    /// Called through Invoke by its name string.
    /// </summary>
    private void StopCrossLight()
    {
        this.m_lightEffectEnd = true;
    }
}
