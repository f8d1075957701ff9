/*
 * Shows a floating ATB decrease percentage that moves and fades in from below to the centre, then
 * moves and fades on upward. At the end it deactivates the game object of the finishing tween.
 * SetEffect starts the first position and alpha pair and disables the second pair. The first
 * position tween's onFinished handler then starts the second pair.
 */
using UnityEngine;

public class CEffectByBlock : MonoBehaviour
{
    public TweenPosition DownToCenterTwPos;
    public TweenPosition CenterToUpTwPos;

    public TweenAlpha DownToCenterTwAlpha;
    public TweenAlpha CenterToUpTwAlpha;

    public UILabel LabelATB;

    public void SetEffect(float fDecRateATB)
    {
        // The value is rounded to two decimals and shown as given, with no scaling, so 12.3456 is
        // shown as "12.35%".
        fDecRateATB = (float)System.Math.Round(fDecRateATB, 2);
        LabelATB.text = string.Format("{0}%", fDecRateATB);

        // Down To Center
        DownToCenterTwPos.Reset();
        DownToCenterTwPos.Play(true);
        DownToCenterTwPos.onFinished = EndDownToCenter;
        CenterToUpTwPos.enabled = false;

        DownToCenterTwAlpha.Reset();
        DownToCenterTwAlpha.Play(true);
        CenterToUpTwAlpha.enabled = false;
    }

    void EndDownToCenter(UITweener tween)
    {
        DownToCenterTwPos.enabled = false;
        CenterToUpTwPos.Reset();
        CenterToUpTwPos.Play(true);
        CenterToUpTwPos.onFinished = EndCenterToUp;
        DownToCenterTwAlpha.enabled = false;

        CenterToUpTwAlpha.Reset();
        CenterToUpTwAlpha.Play(true);
    }

    void EndCenterToUp(UITweener tween)
    {
        DownToCenterTwPos.enabled = false;
        CenterToUpTwPos.enabled = false;
        DownToCenterTwAlpha.enabled = false;
        CenterToUpTwAlpha.enabled = false;
        // This hides the object that carries CenterToUpTwPos, and it stays hidden until something
        // activates it again.
        tween.gameObject.SetActive(false);
    }
}
