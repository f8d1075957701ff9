/*
 * Success needs the stage won while Round is still below condition_value1, and reaching that round
 * sets both IsFail and IsNowFailCondition. With condition_value1 = 3, a win in round 2 succeeds,
 * but from round 3 all three checks report failure.
 */
using UnityEngine;

/// <summary>
/// BEFORE_WIN,
/// </summary>
public class BEFORE_WIN : COLOSSEUMEXT_BASE{

	public override bool IsSuccess()
	{
		if(BattlePlayManager.Instance.Round >= condition_value1)
			return false;
		if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			return false;
		return true;
	}

	public override bool IsFail()
	{
		if(BattlePlayManager.Instance.Round >= condition_value1)
			return true;

		return false;
	}

	public override bool IsNowFailCondition()
	{
		if(BattlePlayManager.Instance.Round >= condition_value1)
			return true;

		return false;
	}

	public override int GetCompleteValue()
	{
		return BattlePlayManager.Instance.Round;
	}

	public override string GetState()
	{
		if(BattlePlayManager.Instance.Round < condition_value1)
		{
			return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_possible");
		}

		return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
	}

}
