/*
 * Calls ShowState(false) as soon as this step object awakes.
 */
using UnityEngine;

public class STEP_MATCH11_10 : TutorialState
{
	void Awake()
	{
		ShowState(false);
	}
}
