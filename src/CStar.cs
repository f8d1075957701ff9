/*
 * Plays a star pop effect. SetEnableEffect starts the scale, alpha and 360-degree rotation tweens
 * with one shared delay and stores a callback. When the scale tween ends, all three tweens stop,
 * the rotation is reset, the spread object is shown and the callback runs. GetEffectDuration
 * returns only the scale duration, without the delay.
 */
using UnityEngine;

public class CStar : MonoBehaviour
{
    public UISprite SprStar;
    public UISpriteAnimation SprStarAnimEff;
    public TweenScale TwScale;
    public TweenAlpha TwAlpha;
    public Tween360Rotation Tw360Rot;

    public GameObject StarSpread;

    System.Action EndACtion;

    public float GetEffectDuration()
    {
        return TwScale.duration;
    }

	public void SetEnableEffect(float fDelay, System.Action _EndAction)
    {
        TwScale.delay = fDelay;
        TwScale.Play(true);
        TwScale.Reset();
        TwScale.onFinished = EndScale;

        TwAlpha.delay = fDelay;
        TwAlpha.Play(true);
        TwAlpha.Reset();

        Tw360Rot.delay = fDelay;
        Tw360Rot.Play(true);
        Tw360Rot.Reset();

		EndACtion = _EndAction;
    }

    void EndScale(UITweener tween)
    {
        TwScale.enabled = false;
        TwAlpha.enabled = false;
        Tw360Rot.enabled = false;

        // The rotation tween is stopped at whatever angle it has reached, so the object is snapped
        // back upright.
        tween.transform.localRotation = Quaternion.identity;

        StarSpread.SetActive(true);

		if(EndACtion != null)
			EndACtion();
    }
}
