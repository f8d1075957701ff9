using UnityEngine;

/// <summary>
/// Sets the spirits both sides start the next match with: the user's in TT_TValue1, the rival's in
/// TT_TValue2 (BattleState_InitBackGround multiplies them by 100 and clears them; 0 keeps the
/// normal value).
/// </summary>
public class TT_Spirits : TT_Common
{
    public override void StartScript()
    {
        SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits = int.Parse(m_TutorialData.TT_TValue1.ToString());
        SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits = int.Parse(m_TutorialData.TT_TValue2.ToString());
    }
}
