using UnityEngine;

/// <summary>
/// Long pass ball flight; when the ball lands, STATE_LONGPASSMOVEEND hands it to the receiver.
/// </summary>
public class BattleSWFState_LongPass : BattleSWFState
{
	void Start()
	{
		SWFPanelManager.Instance.PlayBattleLongPass(BattlePlayManager.Instance.BallOwnCard, EndLongPass);
	}

	void EndLongPass()
	{
		SWFPanelManager.Instance.StopBattleLongPass();
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LONGPASSMOVEEND);
	}
}
