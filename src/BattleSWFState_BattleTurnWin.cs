/*
 * Declares a state whose Start and EndSWFBattleTurnWin methods have empty bodies.
 */
using UnityEngine;

public class BattleSWFState_BattleTurnWin : BattleSWFState
{
	void Start () {
	}

	private void EndSWFBattleTurnWin()
	{
	}
}
