/*
 * Loops a pair of scale and alpha tween lists on ParentSpr and restarts a set of child animations
 * at the scale list's registered action. Awake sorts the CListTween components on ParentSpr by the
 * type of the first tween in each list. It then makes the end of the scale list replay both lists,
 * which keeps the loop going. Finally it registers EnableAnim at index 0 of the scale list and
 * hides every arAnim child until that action fires.
 */
using UnityEngine;
using BattleWeatherEffectGRAVITY = AssemblyCSharp.BattleWeatherEffectGRAVITY;

public class BattleWeatherEffectGraveItem : MonoBehaviour {

    public Transform ParentSpr;

    private CListTween TwScaleListTween;
    private CListTween TwAlphaListTween;

    public Transform[] arAnim = new Transform[5];
    void Awake()
    {
        CListTween[] arListTween = ParentSpr.GetComponents<CListTween>();
        for (int i = 0; i < arListTween.Length; i++)
        {
            // Only the first entry of each TweenList is checked. A list whose first tween is
            // neither scale nor alpha is ignored.
            if (arListTween[i].TweenList[0] is TweenScale)
            {
                TwScaleListTween = arListTween[i];
            }
            else if (arListTween[i].TweenList[0] is TweenAlpha)
            {
                TwAlphaListTween = arListTween[i];  
            }
        }
        TwScaleListTween.EndListTween = EndScaleListTween;
        TwScaleListTween.AddAction(0, EnableAnim);

        for (int i = 0; i < arAnim.Length; i++)
        {
            arAnim[i].gameObject.SetActive(false);
        }
    }

    void EndScaleListTween(CListTween listtween)
    {
        TwScaleListTween.Replay();
        TwAlphaListTween.Replay();
    }

    void EnableAnim()
    {
        // Each child is shown and both its CListTween and TweenPosition are restarted from the
        // beginning, so every call reruns the animation instead of continuing it.
        for (int i = 0; i < arAnim.Length; i++)
        {
            GameObject goAnim = arAnim[i].gameObject;
            goAnim.SetActive(true);
            CListTween tempCListTween = goAnim.GetComponent<CListTween>();
            tempCListTween.Replay();
            TweenPosition toPos = goAnim.GetComponent<TweenPosition>();
            toPos.Reset();
            toPos.enabled = true;
        }
    }
}
