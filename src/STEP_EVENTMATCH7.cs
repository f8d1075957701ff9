/*
 * On Awake in the main scene, jumps to tutorial step 27 if MatchManager has info for match 10101,
 * otherwise to step 3. In other scenes it does nothing. ExecuteException advances to the next
 * step.
 */
using UnityEngine;

public class STEP_EVENTMATCH7 : TutorialState
{
    void Awake()
    {
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
		{
			System.Nullable<BasicMatch> tutorialEventData = Singleton<MatchManager>.Instance.GetMatchInfo(10101);
		    if(tutorialEventData.HasValue == true)
			{
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(27);
				return;
			}
			else
			{
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(3);
				return;
			}
		}
    }
    
    public override void ExecuteException()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
    }
}
