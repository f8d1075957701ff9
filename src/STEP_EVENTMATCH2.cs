/*
 * Every physics step, halts all card ATB and the battle round tick.
 */
using UnityEngine;

public class STEP_EVENTMATCH2 : TutorialState
{
    void FixedUpdate()
    {
        CardPanelManager.Instance.SetStopAllCardATB(); 
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
