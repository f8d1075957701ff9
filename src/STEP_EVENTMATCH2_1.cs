/*
 * Stops all card ATB and the round tick on every physics step.
 */
using UnityEngine;

public class STEP_EVENTMATCH2_1 : TutorialState
{
    void FixedUpdate()
    {
        CardPanelManager.Instance.SetStopAllCardATB(); 
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
