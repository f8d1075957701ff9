/*
 * On Awake, jumps to normal tutorial step 75 if match 10101 has info with a non-zero MatchStatus.
 */
using UnityEngine;

public class STEP_MATCH1 : TutorialState
{
    void Awake()
    {
		System.Nullable<BasicMatch> tutorialMatchData = Singleton<MatchManager>.Instance.GetMatchInfo(10101);
		if(tutorialMatchData.HasValue == true)
		{
			if(tutorialMatchData.Value.MatchStatus != 0)
			{
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 75);
			}
		}
    }
}
