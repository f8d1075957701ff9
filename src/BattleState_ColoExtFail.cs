using System.Collections;
using UnityEngine;

/// <summary>
/// An extended colosseum match broke one of its conditions (BattlePlayManager has already stopped
/// the gauges and the clock): the failure is shown, then the stage ends.
/// </summary>
public class BattleState_ColoExtFail : BattleState
{
	const float c_fShowFailTime = 2.0f;

	void Awake()
	{
		Debug.Log("BattleState_ColoExtFail");
		BattlePanelManager.Instance.ShowFailColoExtMatch(true);
	}

	void Start()
	{
		StartCoroutine(EndFailCoroutine());
	}

	IEnumerator EndFailCoroutine()
	{
		yield return new WaitForSeconds(c_fShowFailTime);

		BattlePanelManager.Instance.ShowFailColoExtMatch(false);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_STAGEEND);
	}
}
