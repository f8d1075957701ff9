/*
 * On Awake, starts the story review for event 10101. When that review ends, it sets the normal
 * tutorial to step 28.
 */
using UnityEngine;

public class STEP_STORYEVENT_10101 : TutorialState
{
    void Awake()
    {
        StoryEventManager.Instance.ExecuteProcStartReview(10101, 0);
        StoryEventManager.Instance.SetProcEndAction(GoFormation);
    }

    void GoFormation()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 28);
    }
}
