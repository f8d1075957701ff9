/// <summary>
/// Defines win conditions for extended colosseum matches. Each counts one battle action in m_Count
/// and compares it with condition_value1, or for the range type also with condition_value2.
/// GK_ATTACKCOUNT_WIN counts GK_ATTACK actions and the four SHOOTCOUNT classes count SHOOT actions.
/// Every IsSuccess also requires the stage result to be WIN. Where overridden, IsFail reports a
/// count past the limit, and IsNowFailCondition also reports failure when the count sits exactly at
/// the limit while the rival's goalkeeper card is not dead. GetState builds the in-battle text:
/// either the count against its limit or a localized message.
/// </summary>
public class GK_ATTACKCOUNT_WIN : COLOSSEUMEXT_BASE
{
 public GK_ATTACKCOUNT_WIN()
 {
 }

 public override bool IsCountType()
 {
  return true;
 }

 public override bool IsSuccess()
 {
  // Only an exact count wins: with condition_value1 at 3, a WIN at count 3 succeeds but a WIN at
  // count 2 does not.
  if (m_Count == condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
   return true;
  else
   return false;
 }

 public override bool IsFail()
 {
  if (m_Count > condition_value1)
   return true;
  else
   return false;
 }

 public override bool IsNowFailCondition()
 {
  // At the limit, a rival goalkeeper that is not dead already counts as failure; above the limit,
  // failure holds whatever the goalkeeper's state.
  if (m_Count == condition_value1)
  {
   var GK = Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
   if (!GK.IsDie())
    return true;
  }
  else if (m_Count > condition_value1)
   return true;

  return false;
 }

 public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
 {
  switch (ActionType)
  {
   case eC2MATCH_ACTIONTYPE.GK_ATTACK: return true;
   default: return false;
  }
 }

 public override int GetCompleteValue()
 {
  return m_Count;
 }

 public override string GetState()
 {
  // Up to and including the limit the count shows against it, for example 2 / 3; beyond the limit
  // the localized fail text is shown.
  if (m_Count <= condition_value1)
  {
   return string.Format("[B3FF00]{0}[-] / {1}", m_Count, condition_value1);
  }
  else
  {
   return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
  }
 }
}

public class SHOOTCOUNT_BETWEEN_WIN : COLOSSEUMEXT_BASE //슛 x 이상 y 번 이내 승리
{
 public SHOOTCOUNT_BETWEEN_WIN()
 {
 }

 /// <summary>
 /// Both bounds are inclusive: with values 2 and 4, a WIN after 2, 3 or 4 counted shots succeeds.
 /// </summary>
 public override bool IsSuccess()
 {
  if (m_Count < condition_value1)
   return false;
  if (m_Count > condition_value2)
   return false;
  if (BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
   return false;

  return true;
 }

 public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
 {
  switch (ActionType)
  {
   case eC2MATCH_ACTIONTYPE.SHOOT: return true;
   default: return false;
  }
 }

 public override int GetCompleteValue()
 {
  return m_Count;
 }

 public override bool IsFail()
 {
  if (m_Count > condition_value2)
   return true;
  else
   return false;
 }

 /// <summary>
 /// Failure comes only from the upper bound: either the count is above condition_value2, or it
 /// equals it while the rival goalkeeper is not dead.
 /// </summary>
 public override bool IsNowFailCondition()
 {
  if (m_Count > condition_value2)
   return true;

  if (m_Count == condition_value2)
  {
   var GK = Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
   if (!GK.IsDie())
    return true;
  }

  return false;
 }

 public override string GetState()
 {
  // The in-range text passes only the count to the localized format, not the bounds.
  if (m_Count > condition_value2)
   return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
  else
   return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_number2"), m_Count);
 }
}

/// <summary>
/// IsFail and IsNowFailCondition are not overridden here, so the base class versions apply.
/// </summary>
public class SHOOTCOUNT_OVER_WIN : COLOSSEUMEXT_BASE //슛 x 이상 승리
{
 public SHOOTCOUNT_OVER_WIN()
 {
 }

 public override bool IsSuccess()
 {
  if (m_Count >= condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
   return true;
  else
   return false;
 }
 public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
 {
  switch (ActionType)
  {
   case eC2MATCH_ACTIONTYPE.SHOOT: return true;
   default: return false;
  }
 }
 public override int GetCompleteValue()
 {
  return m_Count;
 }

 public override string GetState()
 {
  // Below condition_value1 the count shows against it; once reached, the localized possible text
  // replaces it. With 3 required, counts 0 to 2 show as n / 3.
  if (m_Count < condition_value1)
  {
   return string.Format("[B3FF00]{0}[-] / {1}", m_Count, condition_value1);
  }
  else
  {
   return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_possible");
  }
 }
}

public class SHOOTCOUNT_UNDER_WIN : COLOSSEUMEXT_BASE //슛 x 이하 승리
{
 public SHOOTCOUNT_UNDER_WIN()
 {
 }

 public override bool IsSuccess()
 {
  // The bound is inclusive: with condition_value1 at 2, a WIN after 0, 1 or 2 counted shots
  // succeeds.
  if (m_Count <= condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
   return true;
  else
   return false;
 }

 public override bool IsFail()
 {
  if (m_Count > condition_value1)
   return true;
  else
   return false;
 }

 public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
 {
  switch (ActionType)
  {
   case eC2MATCH_ACTIONTYPE.SHOOT: return true;
   default: return false;
  }
 }

 public override bool IsNowFailCondition()
 {
  // Uses the same limit as IsFail, and adds failure at exactly the limit while the rival
  // goalkeeper is not dead.
  if (m_Count > condition_value1)
   return true;
  if (m_Count == condition_value1)
  {
   var GK = Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
   if (!GK.IsDie())
    return true;
  }
  return false;
 }

 public override int GetCompleteValue()
 {
  return m_Count;
 }

 public override string GetState()
 {
  if (m_Count <= condition_value1)
  {
   return string.Format("[B3FF00]{0}[-] / {1}", m_Count, condition_value1);
  }
  else
  {
   return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
  }
 }
}

/// <summary>
/// Follows the same rules as GK_ATTACKCOUNT_WIN (an exact count wins, a count past the limit
/// fails), but counts SHOOT actions.
/// </summary>
public class SHOOTCOUNT_WIN : COLOSSEUMEXT_BASE
{
 public SHOOTCOUNT_WIN()
 {
 }

 public override bool IsCountType()
 {
  return true;
 }

 public override bool IsSuccess()
 {
  if (m_Count == condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
   return true;
  else
   return false;
 }

 public override bool IsFail()
 {
  if (m_Count > condition_value1)
   return true;
  else
   return false;
 }

 public override bool IsNowFailCondition()
 {
  if (m_Count == condition_value1)
  {
   var GK = Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
   if (!GK.IsDie())
    return true;
  }
  else if (m_Count > condition_value1)
   return true;

  return false;
 }

 public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
 {
  switch (ActionType)
  {
   case eC2MATCH_ACTIONTYPE.SHOOT: return true;
   default: return false;
  }
 }

 public override int GetCompleteValue()
 {
  return m_Count;
 }

 public override string GetState()
 {
  if (m_Count <= condition_value1)
  {
   return string.Format("[B3FF00]{0}[-] / {1}", m_Count, condition_value1);
  }
  else
  {
   return SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_fail");
  }
 }
}
