/*
 * Every physics step, stops all card ATB and the battle round tick.
 */
using UnityEngine;

public class STEP_EVENTMATCH1_1 : TutorialState
{
    void FixedUpdate()
    {
        CardPanelManager.Instance.SetStopAllCardATB(); 
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
