/*
 * Every physics step while the management sub-scene is open, calls SetPossibleBG with the TT_Arrow
 * tooltip's local position and 110, 110. The tooltip must exist then. When the sub-scene is
 * closed, it passes zero position and zero values instead.
 */
using UnityEngine;

public class STEP_MANAGER12 : TutorialState
{
	void FixedUpdate()
	{
		Transform rootTrans = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
		Transform management = rootTrans.Find("MainSceneRoot").Find("SubScene_Management");
	
		if(management == null)
		{
			SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(Vector3.zero, 0f, 0f);
			return;
		}
		
		GameObject toolTip = SingletonBehaviour<TutorialManager>.Instance.GetObject("TT_Arrow");
		Vector3 height = toolTip.transform.localPosition;
		SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(height, 110f, 110f);
	}
}
