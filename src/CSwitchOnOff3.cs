/*
 * Keeps a group of tweeners in step through one static list shared by every instance. The first
 * instance enabled schedules StartTws after 0.2 s. StartTws restarts every listed tweener together
 * and makes the list's head restart the whole group each time it finishes. A tweener enabled while
 * the head is mid-run joins at the head's current progress.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 여러개의 UITweener를 On 할 때 하나씩 움직이게 하고 다른 하나가 멈추면 다른것을 움직이게 해준다
/// Attack Tweener 4개 한번에 안움직이게 할 때 사용하면 좋다.
/// </summary>
public class CSwitchOnOff3 : MonoBehaviour
{
    public UITweener Target;

    static private List<UITweener> PlayedTweeners = new List<UITweener>();
    void OnEnable()
    {
        if (PlayedTweeners.Count == 0)
        { 
            Invoke("StartTws", 0.2f);
        }
        PlayedTweeners.Add(Target);

        Target.ResetAndStop();
        if (PlayedTweeners[0].tweenFactor > 0)
        {
            Target.Play(true);
            Target.tweenFactor = PlayedTweeners[0].tweenFactor;
        }
    }
    void OnDisable()
    {
        PlayedTweeners.Remove(Target);
        // If the removed tweener carried the restart callback, the new head takes it over and is
        // restarted when it is idle.
        if (Target.onFinished != null)
        {
            if (PlayedTweeners.Count != 0)
            {
                PlayedTweeners[0].onFinished = (tw) => { StartTws(); };
                if (PlayedTweeners[0].enabled == false)
                {
                    Invoke("StartTws", 0.2f);
                }
                    
            }
        }
    }

    void StartTws()
    {
        if (PlayedTweeners.Count == 0)
            return;

        PlayedTweeners[0].onFinished = (tw) => { StartTws(); };

        foreach (UITweener tw in PlayedTweeners)
        {
            tw.ResetAndStop();
            tw.Play(true);
        }
    }
}
