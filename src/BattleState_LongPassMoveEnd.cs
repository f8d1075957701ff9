/*
 * Finishes a long pass. It resolves the receiving card and plays the ball landing. Once the ball
 * lands, the receiver gains ATB and an attack bonus, becomes the ball owner, the long-pass fields
 * are cleared and the state changes to FIGHT.
 */
using UnityEngine;

public class BattleState_LongPassMoveEnd : BattleState
{
	private void Awake ()
	{
		BattlePlayManager.Instance.PassReceiveCard = CardPanelManager.Instance.GetBattleCard (BattlePlayManager.Instance.BallOwnCard.m_Owner, BattlePlayManager.Instance.LongPassReceiveCard);
		// Marks the receiver's attack as raised by a skill pass before the landing plays.
		BattlePlayManager.Instance.PassReceiveCard.m_CardInfo.IncATKBySkillPass = true;
		CardPanelManager.Instance.SetPlayLongPassPutGround (BattlePlayManager.Instance.PassReceiveCard.transform.localPosition, EndLongPassPutGround);
		BattlePlayManager.Instance.PassReceiveCard.SetLongPassReceiveBall ();
		CSoundManager.Instance.PlaySound ("snd_match_pass_part2", true);
		BattlePanelManager.Instance.ShowMiniMap (false, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition);
	}

	private void EndLongPassPutGround ()
	{
		BattleCard passReceiveCard = BattlePlayManager.Instance.PassReceiveCard;
		int passAtk = BattlePlayManager.Instance.LongPassCard.PASS;
		int incAGByPass = BattlePlayManager.Instance.GetIncAGByPass ();
		// Each bonus is truncated to an int before being added. For example, PASS 100 with rate
		// 0.2 gives 20, TEC 80 with rate 0.1 gives 8, and an effect rate of 0.05 gives 5, for a
		// total of 133.
		float atkBonus = (int)(BattlePlayManager.Instance.LongPassCard.PASS * passReceiveCard.m_CardInfo.IncATKByRateATKByPass);
		float tecBonus = (int)(BattlePlayManager.Instance.LongPassCard.TEC * passReceiveCard.m_CardInfo.IncATKByRateTECByPass);
		float passEffectBonus = (int)(passAtk * passReceiveCard.m_CardInfo.RateByPassEffect);
		float totalPassAtk = passAtk;
		totalPassAtk += atkBonus;
		totalPassAtk += tecBonus;
		totalPassAtk += passEffectBonus;
		passReceiveCard.m_CardInfo.ATB += incAGByPass;
		passReceiveCard.m_CardInfo.IncATKByPass = (int)totalPassAtk;
		passReceiveCard.ShowPassEffect (incAGByPass, passReceiveCard.m_CardInfo.IncATKByPass);
		passReceiveCard.ShowPassTypeEffect ();
		passReceiveCard.UpdateATB ();
		BattlePlayManager.Instance.SetBallOwner (BattlePlayManager.Instance.PassReceiveCard);
		// Cleared only after SetBallOwner has read it, along with the other long-pass fields, so a
		// later pass starts empty.
		BattlePlayManager.Instance.PassReceiveCard = null;
		BattlePlayManager.Instance.LongPassCard = null;
		BattlePlayManager.Instance.LongPassReceiveCard = null;
		BattleSceneManager.Instance.NormalZoomOut (BattleSceneManager.Instance.ReStartATB);
		// Priority is raised by one only while the action order list is built, then restored, so
		// the list reflects the raised value.
		BattlePlayManager.Instance.BallOwnCard.m_CardInfo.Priority++;
		CardPanelManager.Instance.SetActionOrderList ();
		BattlePlayManager.Instance.BallOwnCard.m_CardInfo.Priority--;
		BattleSceneManager.Instance.ChangeBattleState (eSTATE_BATTLESCENE.STATE_FIGHT);
	}
}
