/*
 * On Awake, starts the story review for TutorialManager.st_nEventMatchId. When that review ends,
 * it sets the normal tutorial to step 3.
 */
using UnityEngine;

public class STEP_STORYEVENT_10000 : TutorialState
{
    private void Awake()
    {
        StoryEventManager.Instance.ExecuteProcStartReview(TutorialManager.st_nEventMatchId, 0);
        StoryEventManager.Instance.SetProcEndAction(GoEventMatch);
    }

    void GoEventMatch() {
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 3);
    }
}
