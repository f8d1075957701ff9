/*
 * Ends a normal turn as soon as Start runs: it fades the background out, increments TurnCount and
 * switches the battle to STATE_LINEMOVE.
 */
using UnityEngine;

public class BattleState_TurnEnd : BattleState
{
	private bool m_bStageEnd;

	void Awake()
	{
	}

	void Start()
	{
		StartNormalTurnEnd();
	}

	void StartSkillTurnEnd()
	{
	}

	void StartNormalTurnEnd()
	{
		BattlePanelManager.Instance.BGFadeOut();

		BattlePlayManager.Instance.TurnCount++;

		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
	}

	private void EndCardMove()
	{
		StartNormalTurnEnd();
	}
}
