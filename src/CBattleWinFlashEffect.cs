/*
 * Plays a two-stage alpha flash. The first tween runs forward and then back, then the second tween
 * does the same, and its way back takes five times as long with ease-in-out. After that, the
 * callback given to Play runs. Each finish handler swaps onFinished to the next handler. The end
 * handlers put back the from, to, duration and method values captured in Awake, so the next Play
 * starts from the inspector values again.
 */
using UnityEngine;

public class CBattleWinFlashEffect : MonoBehaviour {
    #region 멤버변수

    public TweenAlpha TwAlphaFirst;
    public TweenAlpha TwAlphaSecond;

    private float FirstFrom;
    private float FirstTo;
    private float SecondFrom;
    private float SecondTo;
    private float SecondDuration;

    private System.Action EndPlayAction;
    #endregion

    #region 유니티

    /// <summary>
    /// These values are captured once, because the handlers below overwrite the tweens' fields
    /// while the flash runs.
    /// </summary>
    private void Awake() {
        FirstFrom = TwAlphaFirst.from;
        FirstTo = TwAlphaFirst.to;
        SecondFrom = TwAlphaSecond.from;
        SecondTo = TwAlphaSecond.to;
        SecondDuration = TwAlphaSecond.duration;
    }

    #endregion

    #region 멤버함수

    public void Play(System.Action EndPlay) {

        TwAlphaFirst.enabled = true;
        TwAlphaFirst.onFinished = EndFromToFirstAlpha;

        TwAlphaSecond.enabled = false;
        
        EndPlayAction = EndPlay;
    }

    /// <summary>
    /// Swapping from and to after Reset makes the still-enabled tween play back toward its starting
    /// alpha.
    /// </summary>
    private void EndFromToFirstAlpha(UITweener Tween) {
        TwAlphaFirst.Reset();
        TwAlphaFirst.from = FirstTo;
        TwAlphaFirst.to = FirstFrom;

        TwAlphaFirst.onFinished = EndFirstAlpha;
    }

    private void EndFirstAlpha(UITweener Tween) {
        TwAlphaFirst.Reset();
        TwAlphaFirst.from = FirstFrom;
        TwAlphaFirst.to = FirstTo;
        TwAlphaFirst.enabled = false;
        
        TwAlphaSecond.Reset();
        TwAlphaSecond.enabled = true;
        TwAlphaSecond.from = SecondFrom;
        TwAlphaSecond.to = SecondTo;
        TwAlphaSecond.duration = SecondDuration;
        TwAlphaSecond.onFinished = EndFromToSecondAlpha;
    }

    private void EndFromToSecondAlpha(UITweener Tween) {
        TwAlphaSecond.Reset();
        TwAlphaSecond.from = SecondTo;
        TwAlphaSecond.to = SecondFrom;
        // With a SecondDuration of 0.2 the fade back lasts 1.0 seconds.
        TwAlphaSecond.duration = SecondDuration * 5.0f;
        TwAlphaSecond.method = UITweener.Method.EaseInOut;

        TwAlphaSecond.onFinished = EndSecondAlpha;
    }

    private void EndSecondAlpha(UITweener Tween) {
        TwAlphaSecond.Reset();
        TwAlphaSecond.from = SecondFrom;
        TwAlphaSecond.to = SecondTo;
        TwAlphaSecond.duration = SecondDuration;
        TwAlphaSecond.method = UITweener.Method.Linear;
        TwAlphaSecond.enabled = false;

        TwAlphaFirst.enabled = false;
        TwAlphaSecond.enabled = false;

        // The callback runs only after both tweens are disabled and restored.
        if (EndPlayAction != null) {
            EndPlayAction();
        }
   }
    #endregion
}
