/*
 * Starts a long pass. It moves both players onto the long-pass lines stored in BattlePlayManager,
 * zooms to the spot where the receiving card will stand, and moves all cards out.
 * SetMoveInCardByLongPass later rebuilds the players, card objects and AI and moves the cards back
 * in. The zoom callback does nothing itself.
 */
using UnityEngine;

public class BattleState_LongPassMove : BattleState
{
	private void Awake ()
	{
		User ballOwner = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		User longPassEnemy = BattlePlayManager.Instance.GetLongPassEnemy (BattlePlayManager.Instance.BallOwnCard.m_Owner);
		eBATTLEPLAY_POSITION longPassLine = BattlePlayManager.Instance.eLongPassLine;
		eBATTLEPLAY_POSITION longPassEnemyLine = BattlePlayManager.Instance.eLongPassEnemyLine;
		eBATTLEPLAY_POSITION userPrevPosition = BattlePlayManager.Instance.eUserPrevPosition;
		int longPassFindIndex = BattlePlayManager.Instance.LongPassFindIndex;
		eDETAILPOS longPassDetailPos = BattlePlayManager.Instance.eLongPassDetailPos;
		// Positions change before the mini map updates, so the map shows the new line against the
		// saved previous one.
		ballOwner.m_CurrentPosition = BattlePlayManager.Instance.eLongPassLine;
		longPassEnemy.m_CurrentPosition = BattlePlayManager.Instance.eLongPassEnemyLine;
		BattlePanelManager.Instance.ShowMiniMap (true, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, userPrevPosition);
		// The number of cards on the pass line sets the first X position and the receiver's slot.
		int formationCardCont = ballOwner.GetFormationCardCont (longPassLine);
		ballOwner.GetFormationTotalCount (longPassLine - 1);
		// Picks the user or rival card side, depending on who owns the ball.
		eCARDPLAYERINDEX activeCardIndex = (ballOwner == Singleton<BattleInfo>.Instance.UserPlayer) ? eCARDPLAYERINDEX.IDX_USER : eCARDPLAYERINDEX.IDX_RIVAL;
		float firstPosX = CardPanelManager.Instance.GetFirstPosX (activeCardIndex, formationCardCont);
		Vector3 position = CardPanelManager.Instance.GetCardEnterMovePos (activeCardIndex, longPassFindIndex, formationCardCont, firstPosX, longPassLine, longPassDetailPos);
		BattleSceneManager.Instance.LongPassReceiveCardPositionZoomIn (position, EndLongPassLineMove);
		CardPanelManager.Instance.MoveOutByLongPass (Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.MoveOutByLongPass (Singleton<BattleInfo>.Instance.RivalPlayer);
		// If the passer was the line-push card, its flag and LINEPUSH status bit are cleared, it
		// leaves the action order, and it is moved out separately.
		if (BattlePlayManager.Instance.BallOwnCard.LinePush) {
			BattleCard ballOwnCard = BattlePlayManager.Instance.BallOwnCard;
			ballOwnCard.LinePush = false;
			// Clears only the LINEPUSH bit and keeps the other status flags.
			ballOwnCard.m_CardInfo.m_Status &= ~CARDSTATUS.LINEPUSH;
			CardPanelManager.Instance.m_ActionOrderList.Remove (ballOwnCard.m_CardInfo);
			CardPanelManager.Instance.MoveOutByLongPass (ballOwnCard);
		}
		CSoundManager.Instance.PlaySound ("snd_match_pass_part1", true);
	}

	private void EndLongPassLineMove (UITweener tween)
	{
	}

	public void SetMoveInCardByLongPass ()
	{
		BattlePlayManager.Instance.UpdateInitPlayer ();
		CardPanelManager.Instance.InitCardListPosition ();
		CardPanelManager.Instance.SetPlayerCardObject (Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.SetPlayerCardObject (Singleton<BattleInfo>.Instance.RivalPlayer);
		Singleton<BattleInfo>.Instance.UserPlayer.AllCardsClearEffectShow ();
		CardPanelManager.Instance.MoveInByLongPass (Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.MoveInByLongPass (Singleton<BattleInfo>.Instance.RivalPlayer);
		BattleAIManager.Instance.Initialize ();
		BattleAIManager.Instance.CreateAI (Singleton<BattleInfo>.Instance.UserPlayer);
		BattleAIManager.Instance.CreateAI (Singleton<BattleInfo>.Instance.RivalPlayer);
	}
}
