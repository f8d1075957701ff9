/*
 * Each physics step, while the battle scene is loaded, stops all card ATB and the round tick.
 */
using UnityEngine;

public class STEP_EVENTMATCH6_1 : TutorialState
{
    void FixedUpdate()
    {
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
		}
    }
}
