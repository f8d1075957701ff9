/*
 * Calls ShowState(false) as soon as this step object awakes.
 */
using UnityEngine;

public class STEP_MATCH11 : TutorialState
{
	void Awake()
	{
		ShowState(false);
	}
}
