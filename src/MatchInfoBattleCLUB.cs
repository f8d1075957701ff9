/*
 * Club panel that clears the stored records and shows the club win count.
 */
using UnityEngine;

public class MatchInfoBattleCLUB : MatchInfoBattle
{
    public UILabel LabelVictories;

    public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
    {
        m_ChapterData = null;
        m_MatchData = null;
        m_IsHell = false;

        LabelVictories.text = Singleton<ClubManager>.Instance.Victories.ToString();
    }
}
