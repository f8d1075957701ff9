/*
 * Success needs a won stage whose Round lies in the inclusive range from condition_value1 to
 * condition_value2. Only going past condition_value2 counts as failure, so a Round below
 * condition_value1 is not a failure.
 */
using UnityEngine;

/// <summary>
/// BETWEEN_WIN,
/// </summary>
public class BETWEEN_WIN : COLOSSEUMEXT_BASE{

	public override bool IsSuccess()
	{
		// Example with values 2 and 4: a win in round 2, 3 or 4 succeeds, round 1 is not yet in
		// range, and round 5 fails.
		if(BattlePlayManager.Instance.Round < condition_value1)
			return false;

		if(BattlePlayManager.Instance.Round > condition_value2)
			return false;

		if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			return false;

		return true;
	}

	public override bool IsFail()
	{
		if(BattlePlayManager.Instance.Round > condition_value2)
			return true;

		return false;
	}

	public override bool IsNowFailCondition()
	{
		if(BattlePlayManager.Instance.Round > condition_value2)
			return true;

		return false;
	}

	public override int GetCompleteValue()
	{
		return BattlePlayManager.Instance.Round;
	}

	public override string GetState()
	{
		// Below the lower bound the progress text shows.
		if(BattlePlayManager.Instance.Round < condition_value1)
		{
			return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_progress");
		}

		// The possible text shows up to condition_value2, that round included. Past it, the fail
		// text shows.
		if(BattlePlayManager.Instance.Round >= condition_value1 && BattlePlayManager.Instance.Round <= condition_value2 )
		{
			return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_possible");
		}

		return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
	}

}
