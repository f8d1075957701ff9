/*
 * Halts all card ATB and the round tick once, on Awake.
 */
using UnityEngine;

public class STEP_MATCH11_9 : TutorialState
{
    void Awake()
    {
        CardPanelManager.Instance.SetStopAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(false);
    }
}
