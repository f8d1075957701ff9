/*
 * Every physics step, stops card ATB and the round tick and, once the command panel exists,
 * enables the BattleCommandBtn collider under CommandPass.
 */
using UnityEngine;

public class STEP_MATCH10_1 : TutorialState
{
	void FixedUpdate()
	{
        CardPanelManager.Instance.SetStopAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(false);

		if ( CommandPanelManager.Instance.ParentCommand != null )
			CommandPanelManager.Instance.ParentCommand.Find("CommandPass")
				.Find("BattleCommandBtn").GetComponent<BoxCollider>().enabled = true;
	}
}
