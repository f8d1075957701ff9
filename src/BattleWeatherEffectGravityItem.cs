/*
 * Drives one gravity particle that repeats forever. Each time its position tween finishes, the
 * tween is reset and re-enabled and the alpha list is replayed. A new random start delay and tail
 * colour are then picked for the next pass.
 */
using UnityEngine;

public class BattleWeatherEffectGravityItem : MonoBehaviour
{
    public const float c_fMinDelay = 0.0f;
    public const float c_fMaxDelay = 0.5f;

    public UISprite SprTail;
    public TweenPosition TwPos;
    public CListTween TwAlphaListTween;

    public readonly Color[] arColors = new Color[] 
    {
        new Color(255.0f / 255.0f, 0.411f, 255.0f / 255.0f),
        new Color(153.0f / 255.0f, 0.411f, 255.0f / 255.0f),
        new Color(255.0f / 255.0f, 204.0f / 255.0f, 255.0f / 255.0f),
    };

    void Awake()
    {
        TwPos.onFinished = EndTwPos;
        SetItem();
    }

    private void EndTwPos(UITweener tween)
    {
        TwPos.Reset();
        TwPos.enabled = true;

        TwAlphaListTween.Replay();
        SetItem();
    }

    private void SetItem()
    {
        // The same delay goes to the position tween and to the first alpha tween, so motion and
        // fade start together. The float overload of Random.Range gives a value from 0 to 0.5.
        float fDelay = Random.Range(c_fMinDelay, c_fMaxDelay);
        TwPos.delay = fDelay;

        TwAlphaListTween.TweenList[0].delay = fDelay;

        // The integer overload of Random.Range excludes its upper bound, so the index is 0, 1 or
        // 2.
        SprTail.color = arColors[Random.Range(0, arColors.Length)];
    }
}
