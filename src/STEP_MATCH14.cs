/*
 * On Awake in the main scene only, sets the normal tutorial to step 75 if GetMatchInfo(10102)
 * returns a record, otherwise to step 43.
 */
using UnityEngine;

public class STEP_MATCH14 : TutorialState
{
    void Awake()
    {
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
        {
            if (Singleton<MatchManager>.Instance.GetMatchInfo(10102) != null)
            {
                SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 75);
            }
            else
            {
                SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 43);
            }
        }
    }
}
