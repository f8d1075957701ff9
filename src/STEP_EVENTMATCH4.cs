/*
 * Calls ShowState(false) as soon as this step object awakes.
 */
using UnityEngine;

public class STEP_EVENTMATCH4 : TutorialState
{
	void Awake()
	{
		ShowState(false);
	}
}
