/*
 * On Awake, starts the story review for event 10102. When it ends, it sets the normal tutorial to
 * step 91.
 */
using UnityEngine;

public class STEP_STORYEVENT_10102 : TutorialState 
{
    void Awake()
    {
        StoryEventManager.Instance.ExecuteProcStartReview(10102, 0);
        StoryEventManager.Instance.SetProcEndAction(GoGacha);
    }

    void GoGacha()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 91);
    }
}
