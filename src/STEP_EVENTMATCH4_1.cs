/*
 * Defines only an empty Awake, so this step adds no behavior.
 */
using UnityEngine;

public class STEP_EVENTMATCH4_1 : TutorialState
{
	void Awake()
	{
	}
}
