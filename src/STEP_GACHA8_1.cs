/*
 * Advances to the next tutorial step immediately on Awake.
 */
using UnityEngine;

public class STEP_GACHA8_1 : TutorialState
{
	void Awake()
	{
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
