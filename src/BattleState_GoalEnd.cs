using UnityEngine;

/// <summary>
/// After the goal effect: the conceding side gets the ball, both sides go back to the MF line and
/// play restarts (or the match ends when its time is up).
/// </summary>
public class BattleState_GoalEnd : BattleState
{
	void Awake()
	{
		Debug.Log("BattleState_GoalEnd");
		BattleSceneManager.Instance.ShowGoalSWF = false;
	}

	void Start()
	{
		BattlePlayManager.Instance.SetInitAfterGoal();
		RestartPlay();
	}
}
