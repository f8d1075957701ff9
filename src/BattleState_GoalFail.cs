using UnityEngine;

/// <summary>
/// A shot was stopped: the ball goes to the side that stopped it, both sides go back to the MF
/// line and play restarts (or the match ends when its time is up).
/// </summary>
public class BattleState_GoalFail : BattleState
{
	void Awake()
	{
		Debug.Log("BattleState_GoalFail");
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
	}

	void Start()
	{
		BattlePlayManager.Instance.SetInitAfterGoalFail();
		RestartPlay();
	}
}
