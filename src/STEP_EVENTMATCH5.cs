/*
 * Calls ShowState(false) as soon as this step object awakes.
 */
using UnityEngine;

public class STEP_EVENTMATCH5 : TutorialState
{
	void Awake()
	{
	 	ShowState(false);
    }
}
