/*
 * Arena panel that clears the stored records and shows a fixed globe value and the arena win
 * count.
 */
using UnityEngine;

public class MatchInfoBattleARENA : MatchInfoBattle
{
    public UILabel LabelArenaGlobe;
    public UILabel LabelArenaVictories;


    public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
    {
        m_ChapterData = null;
        m_MatchData = null;
        m_IsHell = false;

        // Always displays "1".
        LabelArenaGlobe.text = 1.ToString();
        LabelArenaVictories.text = Singleton<PVPArenaManager>.Instance.Victories.ToString();
    }
}
