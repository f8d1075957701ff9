/*
 * Colosseum mission check that counts only active-skill actions and succeeds when that count
 * reaches condition_value1 and the stage ended in a win.
 */
using UnityEngine;

#region comment
/// <summary>
/// 액티브 스킬을 n회 이상 사용하고 승리하면 임무 완료
/// condition_value1 ( 액티브 스킬 사용 횟수 )
/// </summary>
#endregion
public class ACTIVESKILL_OVER : COLOSSEUMEXT_BASE
{
    public override bool IsSuccess()
    {

        // Both parts must hold: with condition_value1 = 3, four skill uses still fail if
        // StageResult is not WIN.
        if (m_Count >= condition_value1 && BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
            return true;

        return false;
    }

    public override bool IsCountCheckType(eC2MATCH_ACTIONTYPE ActionType)
    {
        switch (ActionType)
        {
            case eC2MATCH_ACTIONTYPE.ACTIVESKILL: return true;
        }
        return false;
    }

    public override int GetCompleteValue()
    {
        return m_Count;
    }

    public override string GetState()
    {
       
        if (m_Count < condition_value1)
            return string.Format("[B3FF00]{0}[-] / {1}", m_Count, condition_value1);
        else
            return DBManager.Instance.GetText("ui_trial_colosseum_ingame_possible");
    }    
}
