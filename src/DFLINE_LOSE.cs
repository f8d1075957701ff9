/*
 * Condition on the local user's current battle position: a DF or GK position is a failure at any
 * time, and success needs a won stage from some other position.
 */
using UnityEngine;

/// <summary>
/// 패배할때 DF,GK 가 아니어야 된다.
/// </summary>
public class DFLINE_LOSE : COLOSSEUMEXT_BASE{

	public override bool IsSuccess()
	{
		// Position is checked before the result, so a DF or GK user fails even on a win.
		User LocalUser = Singleton<BattleInfo>.Instance.UserPlayer;
		if(LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF || LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK )
			return false;
		if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			return false;
		return true;
	}

	public override bool IsFail()
	{
		User LocalUser = Singleton<BattleInfo>.Instance.UserPlayer;
		if(LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF || LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK )
			return true;

		return false;
	}

	public override bool IsNowFailCondition()
	{
		User LocalUser = Singleton<BattleInfo>.Instance.UserPlayer;
		if(LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF || LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK )
			return true;

		return false;
	}

	public override string GetState()
	{
		User LocalUser = Singleton<BattleInfo>.Instance.UserPlayer;
		// Only FW and MF show the progress text; every other position, DF and GK included, shows
		// the fail text.
		if(LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW ||LocalUser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF )
		{
			return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_progress");
		}

		return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
	}

}
