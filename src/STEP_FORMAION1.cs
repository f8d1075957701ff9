/*
 * On Awake, jumps to tutorial step 43 if formation 1 has any non-zero MF handle; otherwise it does
 * nothing.
 */
using UnityEngine;

public class STEP_FORMAION1 : TutorialState
{
	void Awake()
	{
		TeamFormation worldServerFormation = Singleton<TeamFormationManager>.Instance.GetFormation(1);

		for(int i=0; i<worldServerFormation.MfHandleList.Length; i++)
		{
			if(worldServerFormation.MfHandleList[i] != 0)
            {
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(43);
                return;
            }
		}
	}
}
