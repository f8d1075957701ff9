/*
 * Runs the battle intro. Cards walk in while a kick-off animation plays, and the kick-off card
 * appears only after both the user's card-entry tween and the animation's pause frame have fired.
 * Two flags gate this, and whichever callback arrives second calls ExeuteKickOffCard. When the
 * command background has finished moving, the ball-owning card either waits for a user command or
 * passes automatically after a short delay.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleState_Intro : BattleState
{
  /// <summary>
  /// The delay, in seconds, before an automatic kick-off pass.
  /// </summary>
  private const float c_fAIKickOffDelay = 0.6f;

  private bool m_CompleteMC;

  private bool m_CompleteCardMove;

  private void Awake ()
  {
    // Only the user's entry tween reports when it finishes; that tween is the signal that the
    // cards have arrived.
    CardPanelManager.Instance.AllCardsEnterScene (Singleton<BattleInfo>.Instance.UserPlayer, new UITweener.OnFinished (EndMoveAllCardEnter));
    CardPanelManager.Instance.AllCardsEnterScene (Singleton<BattleInfo>.Instance.RivalPlayer, null);
    BackBarPanelManager.Instance.SetShowAceSkillInfo ();
    CommandPanelManager.Instance.SetEnableTime (false);
    Debug.Log ("BattleState_Intro");
  }

  public void PlayKickOff ()
  {
    StartCoroutine (PlayKickOffCoroutine ());
  }

  private IEnumerator PlayKickOffCoroutine ()
  {
    yield return new WaitForSeconds (0.1f);
    SWFPanelManager.Instance.PlayBattleKickoff (BattlePlayManager.Instance.KickOffWin, new Action (LastFrameKickOff), new Action (PauseFrameKickOff));
  }

  private void PauseFrameKickOff ()
  {
    // Sets this side of the gate; the kick-off card is shown only if the card entry has already
    // finished.
    m_CompleteMC = true;
    if (m_CompleteMC && m_CompleteCardMove) {
      m_CompleteMC = false;
      ExeuteKickOffCard ();
    }
  }

  public void PlayPauseKickOff ()
  {
    SWFPanelManager.Instance.PlayPauseKickOff ();
  }

  private void LastFrameKickOff ()
  {
    SWFPanelManager.Instance.StopKickOff ();
  }

  private void EndMoveAllCardEnter (UITweener tween)
  {
    m_CompleteCardMove = true;
    // Mirror of PauseFrameKickOff: whichever of the two callbacks comes second triggers the
    // kick-off card.
    if (m_CompleteMC && m_CompleteCardMove) {
      m_CompleteCardMove = false;
      ExeuteKickOffCard ();
    }
    BackBarPanelManager.Instance.UnShowAceSkillInfo ();
  }

  private void ExeuteKickOffCard ()
  {
    CardPanelManager.Instance.ShowKickOffCard ();
    BackBarPanelManager.Instance.EnableCommandBG (BattlePlayManager.Instance.BallOwnCard.m_Owner, true, BattlePlayManager.Instance.BallOwnCard.m_CardInfo.data, EndMoveCommandBGByKickOff);
  }

  private void EndMoveCommandBGByKickOff (UITweener tween)
  {
    BattleAutoAIManager.Instance.SetEnableAutoAI ();
    BattleAutoAIManager.Instance.AutoAIPlaying = false;
    CommandPanelManager.Instance.SetEnableTime (true);
    // AutoAIPlaying was set to false just above, so for the user the choice rests on m_EnableAuto:
    // auto mode passes by itself, otherwise the kick-off command is offered. A rival ball owner
    // always passes automatically.
    if (BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) {
      if (BattleAutoAIManager.Instance.m_EnableAuto && !BattleAutoAIManager.Instance.AutoAIPlaying) {
        StartCoroutine (AIKickOffCoroutine ());
      } else {
        CommandPanelManager.Instance.SetKickOffCommand (BattlePlayManager.Instance.BallOwnCard);
      }
    } else {
      StartCoroutine (AIKickOffCoroutine ());
    }
    // The temporary entry cards are destroyed once the kick-off has been handed off.
    CardPanelManager.Instance.DestoryAllBattleEnterCard (Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.DestoryAllBattleEnterCard (Singleton<BattleInfo>.Instance.RivalPlayer);
  }

  private IEnumerator AIKickOffCoroutine ()
  {
    yield return new WaitForSeconds (BattleState_Intro.c_fAIKickOffDelay);
    BattlePlayManager.Instance.BallOwnCard.KickOffPassBtnClick ();
  }
}
