using UnityEngine;

/// <summary>
/// Fixes who wins the next match's kick-off: TT_TValue1 1 gives the user the ball, 0 the rival.
/// BattlePlayManager.SetPlayerKickOffWin takes it once and clears SetKickOffWin.
/// </summary>
public class TT_KickOffWin : TT_Common
{
    public override void StartScript()
    {
        SingletonBehaviour<TutorialManager>.Instance.KickOffWin = int.Parse(m_TutorialData.TT_TValue1.ToString()) == 1;
        SingletonBehaviour<TutorialManager>.Instance.SetKickOffWin = true;
    }
}
