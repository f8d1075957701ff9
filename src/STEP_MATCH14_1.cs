/*
 * Redirects the tutorial on Awake by scene. In the main scene it sets normal step 75 if match info
 * 10102 exists, otherwise step 43. In battle it presses the clear popup's home button instead.
 */
using UnityEngine;

public class STEP_MATCH14_1 : TutorialState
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
        else if(SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
        {
            PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>().HomeBtnClick();
        }
    }

    /// <summary>
    /// The exception hook here just advances the tutorial manager to its next step.
    /// </summary>
    public override void ExecuteException()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
    }
}
