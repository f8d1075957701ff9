/*
 * Animates one gacha result: a ball flies from one transform to another and bursts with effects
 * scaled by its rarity step. Create sets up the sprites, the direction and the star effect. When
 * the star effect finishes, StartMove runs 0.4 seconds later and starts the slowed flight, while
 * MoveRoutine fades the ball in and then restores normal speed. The tween's end calls OnCrash for
 * the shake, vibration, effects and GP display. Clear hides everything and cancels pending effect
 * resets.
 */
using UnityEngine;
using System.Collections;
using System;

public class GachaShipBehaviour : MonoBehaviour
{
    public UISpriteAnimationInstant m_StarEff;
    public UISprite m_FlyBallNormal;
    public UISprite m_FlyBallSpecial;
    public UISprite m_StopBallSpr;
    public UISpriteAnimationInstant m_ShockEff;
    public UISpriteAnimationInstant m_SteamEff;
    public UISpriteAnimationInstant m_WindowEff;
    public UISpriteAnimationInstant m_FullbodyEff;
    public TweenAlpha m_GpEff;

    public TweenTransform m_TwTrans;

    /// <summary>
    /// Multiplier on the flight duration for the slowed start. A 0.4 s default becomes a 3 s tween.
    /// </summary>
    static float m_SlowMotionRate = 7.5f;
    /// <summary>
    /// Share of the tween, measured as tweenFactor, that runs slowed while the ball fades in.
    /// </summary>
    static float m_SlowMotionSection = 0.4f;

    UISprite FlyBallSpr { get; set; } 
    int RarityStep { get; set; }
    /// <summary>
    /// Step 4 and above uses the special ball, the blue star and the special sounds.
    /// </summary>
    bool IsSpecialRarity { get { return RarityStep >= 4; } }
    CCameraShakeLocal Shake { get; set; }
    Action SplashEffectFunc { get; set; }

    float DefaultMoveDuration { get; set; }
    int Gp { get; set; }

    void Awake()
    {
        m_TwTrans.onFinished = (tween) => 
        {
            OnCrash();
        };

        DefaultMoveDuration = m_TwTrans.duration;

        m_StarEff.OnFinished = () => 
        {
            Invoke("StartMove", 0.4f); 
        };

        // The window and full-body effects restart one second after they finish, looping until
        // Clear cancels the pending Reset.
        m_WindowEff.OnFinished = () =>
        {
            m_WindowEff.Invoke("Reset", (float)1);
        };

        m_FullbodyEff.OnFinished = () =>
        {
            m_FullbodyEff.Invoke("Reset", (float)1);
        };

        m_GpEff.onFinished = (tween) =>
        {
            tween.gameObject.SetActive(false);
        };
    }

    public void Create(int rarity, Transform from, Transform to, CCameraShakeLocal shake, Action splashEffectFunc, int gp)
    {
        gameObject.SetActive(true);

        Gp = gp;

        int step;
        // The resource manager returns the stop-ball sprite and writes out the rarity step that
        // all later branching uses.
        m_StopBallSpr.spriteName = Singleton<ResourceManager>.Instance.GetGachaStopBallSprName(rarity, out step);
        m_StopBallSpr.MakePixelPerfect();
        RarityStep = step;

        Shake = shake;
        SplashEffectFunc = splashEffectFunc;

        if (!IsSpecialRarity)
        {
            FlyBallSpr = m_FlyBallNormal;
            FlyBallSpr.spriteName = string.Format("flyball_{0}", RarityStep);
        }
        else
        {
            FlyBallSpr = m_FlyBallSpecial;
        }

        // Vector2.Angle is unsigned, so the angle stays within 0–180 degrees. Both endpoints get
        // the same rotation, so the tween does not turn the ball mid-flight.
        Vector2 dir = from.localPosition - to.localPosition;
        float angle = Vector2.Angle(Vector2.right, dir);
        Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);

        to.localRotation = from.localRotation = rot;

        m_TwTrans.from = from;
        m_TwTrans.to = to;

        var ts = transform;
        ts.localPosition = from.localPosition;
        ts.localScale = Vector3.one;
        ts.localRotation = Quaternion.identity;


        m_StarEff.namePrefix = IsSpecialRarity ? "star_blue" : "star_yellow";
        m_StarEff.Reset();

        // sound
        CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_fly" : "snd_card_normal_fly");
    }

    void StartMove() 
    {
        FlyBallSpr.gameObject.SetActive(true);

        m_TwTrans.duration = DefaultMoveDuration * m_SlowMotionRate;
        m_TwTrans.Reset();
        m_TwTrans.Play(true);

        // The ball starts invisible so MoveRoutine can fade it in.
        FlyBallSpr.alpha = 0;

        StopAllCoroutines();
        StartCoroutine(MoveRoutine(m_TwTrans));
    }

    IEnumerator MoveRoutine(TweenTransform tween)
    {
        while (tween.tweenFactor <= m_SlowMotionSection)
        {
            // Alpha rises linearly over the slowed section. At tweenFactor 0.2, alpha is 0.5.
            float factor = Mathf.Clamp01(tween.tweenFactor / m_SlowMotionSection);

            FlyBallSpr.alpha = factor;

            yield return null;
        }

        FlyBallSpr.alpha = 1;

        // Restoring the default duration speeds up the rest of the flight once the fade is done.
        tween.duration = DefaultMoveDuration;

        // sound
        CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_burst_part1" : "snd_card_normal_burst_part1");
    }

    public void Clear()
    {
        m_FlyBallNormal.gameObject.SetActive(false);
        m_FlyBallSpecial.gameObject.SetActive(false);
        m_StopBallSpr.gameObject.SetActive(false);

        m_ShockEff.enabled = false;
        m_ShockEff.gameObject.SetActive(false);
        m_SteamEff.enabled = false;
        m_SteamEff.gameObject.SetActive(false);

        m_WindowEff.CancelInvoke();
        m_WindowEff.enabled = false;
        m_WindowEff.gameObject.SetActive(false);

        m_FullbodyEff.CancelInvoke();
        m_FullbodyEff.enabled = false;
        m_FullbodyEff.gameObject.SetActive(false);

        m_GpEff.enabled = false;
        m_GpEff.gameObject.SetActive(false);

        gameObject.SetActive(false);
    }

    void OnCrash()
    {
        m_StopBallSpr.gameObject.SetActive(true);

        var ts = transform;
        ts.localRotation = Quaternion.identity;
        ts.localScale = Vector3.one;
        FlyBallSpr.gameObject.SetActive(false);

        m_ShockEff.Reset();

        Shake.enabled = true;
        Shake.transform.localPosition = Vector3.zero;

        // Steps 4 and 3 call Shake with true and false, steps 1 and 2 call StartShake(16), and any
        // other step doesn't shake.
        switch (RarityStep)
        {
        case 4:
            Shake.Shake(true);
            break;

        case 3:
            Shake.Shake(false);
            break;

        case 2:
        case 1:
            Shake.StartShake(16);
            break;

        default:
            break;
        }

        // Step 4 and above gets optional vibration and the full-body effect, steps 2–3 get the
        // window effect, and step 3 and above adds steam and the splash callback.
        if (RarityStep >= 4)
        {
            if (Singleton<OptionManager>.Instance.Vibration)
            {
                Handheld.Vibrate();
            }

            m_FullbodyEff.Reset();
        }
        else if (RarityStep >= 2)
        {
            m_WindowEff.Reset();
        }

        if (RarityStep >= 3)
        {
            m_SteamEff.Reset();

            if (SplashEffectFunc != null)
            {
                SplashEffectFunc();
            }
        }

        // The GP display runs its position and alpha tweens together. The alpha tween hides the
        // object when it ends.
        if(Gp > 0)
        {
            m_GpEff.gameObject.SetActive(true);

            var tween = m_GpEff.GetComponent<TweenPosition>();
            tween.Play(true);
            tween.Reset();
            m_GpEff.Play(true);
            m_GpEff.Reset();
        }

        // sound
        CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_burst_part2" : "snd_card_normal_burst_part2");
    }

}
