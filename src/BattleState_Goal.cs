using UnityEngine;

/// <summary>
/// A goal was scored: the match holds still while the goal effect (BattleSWFState_Goal) plays;
/// the effect's end moves on to STATE_GOALEND.
/// </summary>
public class BattleState_Goal : BattleState
{
	void Awake()
	{
		Debug.Log("BattleState_Goal");
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
		// Card presses are ignored while the goal effect is up.
		BattleSceneManager.Instance.ShowGoalSWF = true;
	}
}
