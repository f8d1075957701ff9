/*
 * Defines only an empty Awake, so this step adds no behavior.
 */
using UnityEngine;

public class STEP_MATCH11_6 : TutorialState
{
	void Awake()
	{
	}
}
