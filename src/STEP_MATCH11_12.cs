/*
 * Calls ShowState(true) as soon as this step object awakes.
 */
using UnityEngine;

public class STEP_MATCH11_12 : TutorialState
{
	void Awake()
	{
		ShowState(true);
	}
}
