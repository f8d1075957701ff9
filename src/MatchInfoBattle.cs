/*
 * Base battle panel for a chapter. It stores the chapter and match records and the hell flag, and
 * can hide its go button. IsValidBattleGO allows every start unless a subclass overrides it.
 */
using UnityEngine;

public class MatchInfoBattle : MonoBehaviour
{
    public GameObject BattleGoBtnObject;

    protected Chapter m_ChapterData;
    protected Match m_MatchData;
    protected bool m_IsHell;

    public virtual void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
    {
        m_ChapterData = ChapterData;
        m_MatchData = MatchData;

        // A null chapter leaves m_IsHell at its previous value.
        if (ChapterData != null)
        {
            m_IsHell = ChapterData.IsHell;
        }
    }

    public void DisableBattleGoButton()
    {
        if (BattleGoBtnObject != null)
        {
            BattleGoBtnObject.SetActive(false);
        }
    }

    public virtual bool IsValidBattleGO()
    {
        return true;
    }
}
