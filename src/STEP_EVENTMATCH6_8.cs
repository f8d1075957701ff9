/*
 * Defines only an empty Awake, so this step adds no behavior.
 */
using UnityEngine;

public class STEP_EVENTMATCH6_8 : TutorialState
{
	void Awake()
	{
	}
}
