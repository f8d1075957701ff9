/*
 * Win condition that caps how many counted actions may happen: the stage succeeds only if it is
 * won with m_Count at most condition_value1, and fails once the count goes past it.
 */
using UnityEngine;

/// <summary>
/// 이김,
/// </summary>
public class ACTIVESKILL_UNDER : COLOSSEUMEXT_BASE{
	
	public override bool IsSuccess()
	{
		// 패배시 실패
		if(m_Count <= condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
		{
			return true;
		}

		return false;
	}

	public override bool IsFail()
	{
		if(m_Count > condition_value1)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only ACTIVESKILL actions are reported as counted; every other action type returns false.
	/// </summary>
	public override bool IsCountCheckType( eC2MATCH_ACTIONTYPE ActionType  )
	{
		switch(ActionType)
		{
		case eC2MATCH_ACTIONTYPE.ACTIVESKILL:
			return true;
		}

		return false;
	}

	public override bool IsNowFailCondition()
	{
		if(m_Count > condition_value1)
		{
			return true;
		}

		return false;
	}

	public override int GetCompleteValue()
	{
		return m_Count;
	}

	public override string  GetState()
	{
		if(m_Count <= condition_value1)
		{
			// With condition_value1 = 2 and two counted actions this shows a colored 2 / 2, and a
			// third action switches it to the fail text.
			return string.Format("[B3FF00]{0}[-] / {1}",m_Count, condition_value1);
		}
		return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
	}

}
