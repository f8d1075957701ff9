/*
 * Success needs the stage won in round condition_value1 or later; with condition_value1 = 3, a win
 * in round 2 fails IsSuccess and a win in round 3 passes.
 */
using UnityEngine;

/// <summary>
/// AFTER_WIN,
/// </summary>
public class AFTER_WIN : COLOSSEUMEXT_BASE{

	public override bool IsSuccess()
	{
		if(BattlePlayManager.Instance.Round < condition_value1)
			return false;
		if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			return false;
		return true;
	}

	public override int GetCompleteValue()
	{
		return BattlePlayManager.Instance.Round;
	}

	public override string GetState()
	{
		// Before that round the progress text shows, from it on the possible text.
		if(BattlePlayManager.Instance.Round < condition_value1)
		{
			return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_progress");
		}

		return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_possible");
	}
}
