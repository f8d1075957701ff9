/*
 * Shows the time-over display in Awake, then Start waits EndTimeOver seconds (2) in a coroutine
 * before moving the battle to STATE_STAGEEND.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleState_TimeOver : BattleState
{
	const float EndTimeOver = 2.0f;

	void Awake()
	{
		BattlePanelManager.Instance.ShowTimeOver();
	}

	void Start()
	{
		StartCoroutine(EndTimeOverCoroutine());
	}

	IEnumerator EndTimeOverCoroutine()
	{
		yield return new WaitForSeconds(EndTimeOver);

		//끝냄
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_STAGEEND);
	}
}
