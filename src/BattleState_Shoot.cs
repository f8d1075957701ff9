/*
 * Enters the in-match shooting state. Start launches a coroutine that waits c_fShootDelay seconds,
 * then resets card positions, hides the battle background and switches the SWF panel to its shoot
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 경기 내부 슈팅 상태 처리
/// </summary>
public class BattleState_Shoot : BattleState
{
	/// <summary>
	/// Seconds between entering this state and the shoot presentation starting.
	/// </summary>
	const float c_fShootDelay			= 1.0f;

	#region MemberVariable	
	Card FWCard							= null;
	#endregion

	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Awake, Destroy

	void Awake()
	{
	}
	
	void Start()
	{
		StartCoroutine(SetShootState());
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Protected Function

	IEnumerator SetShootState()
	{
		yield return new WaitForSeconds(c_fShootDelay);

		CardPanelManager.Instance.InitCardListPosition();
		BattlePanelManager.Instance.BGHide();
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_SHOOT);
	}
}
