/*
 * Halts all card ATB and the round tick on every physics step.
 */
using UnityEngine;

public class STEP_MATCH11_3 : TutorialState
{
    void FixedUpdate()
    {
        CardPanelManager.Instance.SetStopAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
