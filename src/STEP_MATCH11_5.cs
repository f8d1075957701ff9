/*
 * Stops all card ATB and the round tick once, on Awake.
 */
using UnityEngine;

public class STEP_MATCH11_5 : TutorialState
{
    void Awake()
    {
        CardPanelManager.Instance.SetStopAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
