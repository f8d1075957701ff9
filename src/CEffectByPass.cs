/*
 * Shows AG and ATK gains as "+n" labels using the same two-stage move and fade as the block
 * effect. SetEffect starts the bottom-to-centre position and alpha tweens and disables the upward
 * pair. The first position tween's onFinished handler starts the upward pair, and its end hides
 * the finishing tween's object.
 */
using UnityEngine;

public class CEffectByPass : MonoBehaviour
{
    public TweenPosition DownToCenterTwPos;
    public TweenPosition CenterToUpTwPos;

    public TweenAlpha DownToCenterTwAlpha;
    public TweenAlpha CenterToUpTwAlpha;

    public UILabel LabelATK;
    public UILabel LabelAG;

    public void SetEffect(int nIncAG, int nIncATK)
    {
        // The plus sign is always prepended, so 0 shows as "+0" and -5 shows as "+-5".
        LabelAG.text = "+" + nIncAG;
        LabelATK.text = "+" + nIncATK;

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
        // The object stays inactive until something activates it again before the next SetEffect.
        tween.gameObject.SetActive(false);
    }
}
