/*
 * On Awake, restarts all card ATB and the round tick, then calls ShowState(false).
 */
using UnityEngine;

public class STEP_MATCH11_15 : TutorialState
{
	void Awake()
	{
        CardPanelManager.Instance.SetStartAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(true);

    	ShowState(false);
	}
}
