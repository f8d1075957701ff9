/*
 * Re-initializes players and card list positions in Awake, then in Start moves straight on to turn
 * start.
 */
using UnityEngine;

public class BattleState_LineMoveEnd : BattleState
{
	private void Awake ()
	{
		BattlePlayManager.Instance.UpdateInitPlayer ();
		CardPanelManager.Instance.InitCardListPosition ();
	}

	private void Start ()
	{
		BattleSceneManager.Instance.ChangeBattleState (eSTATE_BATTLESCENE.STATE_TURNSTART);
	}
}
