/*
 * On each fixed update, calls SetStopAllCardATB and turns off the battle round tick. Once the
 * command panel exists, it also turns off the collider of its pass command button.
 */
using UnityEngine;

public class STEP_MATCH9 : TutorialState
{
    void FixedUpdate()
    {
        CardPanelManager.Instance.SetStopAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(false);
        if (CommandPanelManager.Instance.ParentCommand != null)
        {
            CommandPanelManager.Instance.ParentCommand.Find("CommandPass").Find("BattleCommandBtn").GetComponent<BoxCollider>().enabled = false;
        }
    }
}
