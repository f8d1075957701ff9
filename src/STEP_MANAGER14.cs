/*
 * Defines only an empty Awake, so this step adds no behavior.
 */
using UnityEngine;

public class STEP_MANAGER14 : TutorialState
{
	void Awake()
	{
	}
}
