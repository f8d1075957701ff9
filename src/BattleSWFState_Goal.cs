using UnityEngine;

/// <summary>
/// Goal effect (the scorer's side gets its score there); when it ends, STATE_GOALEND follows.
/// </summary>
public class BattleSWFState_Goal : BattleSWFState
{
	/// <summary>
	/// Takes the goal reward worked out by BattlePlayManager.SetGoalReward: its box rarity, its
	/// type and its id.
	/// </summary>
	public void SetGoal(int nRewardRarity, byte byRewardType, int nRewardId)
	{
		SWFPanelManager.Instance.PlayGoalEffect(nRewardRarity, byRewardType, nRewardId, EndGoalEffect);
	}

	void EndGoalEffect()
	{
		SWFPanelManager.Instance.StopGoalEffect();
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOALEND);
	}
}
