/*
 * On start in the main scene, clears the current tutorial object and jumps to normal tutorial step
 * 102.
 */
using UnityEngine;

public class STEP_GACHA8 : TutorialState
{
    void Start()
    {
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
		{
			SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();  
			SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 102);
		}
    }
}
