/*
 * Moves play to the next line after a line push. It stops ATB and the round tick, gives the ball
 * to the winner's line-push card, sends cards off, moves the scene and updates the mini map. When
 * the scene's line-move tween finishes, the state changes to LINEMOVEEND.
 */
using UnityEngine;

public class BattleState_LineMove : BattleState {
  private const float c_fChangeStateTime = 0.9f;

  private void Awake () {
    Debug.Log ("BattleState_TurnMove");
  }

  private void Start () {
    CardPanelManager.Instance.SetStopAllCardATB ();
    BattlePlayManager.Instance.SetRoundTick (false);
    CardPanelManager.Instance.ShowLinePushCard ();
    BattleCard linePushCard = CardPanelManager.Instance.GetLinePushCard (BattlePlayManager.Instance.LineWinner);
    BattlePlayManager.Instance.SetBallOwner (linePushCard);
    // A pending pass bonus on the new ball owner is reset once and the flag is cleared, so it is
    // not reset again.
    if (linePushCard != null && linePushCard.m_CardInfo != null && linePushCard.m_CardInfo.MustInitIncATKByPass) {
      linePushCard.m_CardInfo.MustInitIncATKByPass = false;
      linePushCard.m_CardInfo.InitIncATKByPass ();
      linePushCard.m_CardInfo.ClearActiveSkillPassTypeSkillEffects ();
      linePushCard.ShowPassTypeEffect ();
    }
    CardPanelManager.Instance.CardLeaveInScene (Singleton<BattleInfo>.Instance.UserPlayer, null);
    CardPanelManager.Instance.CardLeaveInScene (Singleton<BattleInfo>.Instance.RivalPlayer, null);
    BattleCard enemyLinePushCard = CardPanelManager.Instance.GetEnemyLinePushCard (linePushCard.m_Owner);
    // The enemy's push card goes back only when it has a recorded origin other than the zero
    // vector.
    if (enemyLinePushCard != null && enemyLinePushCard.GetOriginPos () != Vector3.zero) {
      enemyLinePushCard.BackToOrigin ();
    }
    // The user's position is saved before UpdatePlayerPosition changes it, so the mini map can
    // show both the old and the new line.
    eBATTLEPLAY_POSITION prevUserPos = Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition;
    BattlePlayManager.Instance.UpdatePlayerPosition ();
    BattleSceneManager.Instance.LineMove (EndLineMove);
    BackBarPanelManager.Instance.SetEnableStatusGK (false, Singleton<BattleInfo>.Instance.UserPlayer);
    BackBarPanelManager.Instance.SetEnableStatusGK (false, Singleton<BattleInfo>.Instance.RivalPlayer);
    BattlePanelManager.Instance.ShowMiniMap (true, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, prevUserPos);
    BattlePanelManager.Instance.SetActiveGuardReserveInfo (false, false);
  }

  private void EndLineMove (UITweener tween) {
    BattleSceneManager.Instance.ChangeBattleState (eSTATE_BATTLESCENE.STATE_LINEMOVEEND);
  }
}
