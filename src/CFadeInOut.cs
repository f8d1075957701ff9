/*
 * Switches between two alpha tweens. It disables one and restarts the other from its beginning, so
 * only one fade runs at a time.
 */
using UnityEngine;

public class CFadeInOut : MonoBehaviour {
    public TweenAlpha FadeIn;
    public TweenAlpha FadeOut;

    public CFadeInOut() {

    }

    public void PlayFadeIn() {
        FadeOut.enabled = false;
        FadeIn.Reset();
        FadeIn.enabled = true;
    }

    public void PlayFadeOut() {
        FadeIn.enabled = false;
        FadeOut.Reset();
        FadeOut.enabled = true;
    }
}
