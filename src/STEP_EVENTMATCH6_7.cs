/*
 * On Awake, restarts card ATB and the round tick if in battle with ATB stopped, then calls
 * ShowState(false).
 */
using UnityEngine;

public class STEP_EVENTMATCH6_7 : TutorialState
{
	void Awake()
	{
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE
		    && CardPanelManager.Instance.StopATB)
		{
			CardPanelManager.Instance.SetStartAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(true);
		}
		
 		ShowState(false);
    }
}
