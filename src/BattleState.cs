using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the battle scene states. BattleSceneManager's state machine adds the subclass named in
/// m_dicFSM as a component of its own object, so Awake and Start of a state run when it is
/// entered, and the component is destroyed when the next state is entered.
/// </summary>
public class BattleState : MonoBehaviour
{
	/// <summary>
	/// Starts the play of a turn; states that pick an acting card override it.
	/// </summary>
	public virtual IEnumerator StartPlay(BattleCard TargetCard = null)
	{
		yield break;
	}

	/// <summary>
	/// True once the match clock has reached the end time (plus any time added by skills).
	/// </summary>
	protected bool IsBattleTimeOver()
	{
		return BattlePlayManager.Instance.Round >= BattlePlayManager.Instance.BattleEndTime + BattlePlayManager.Instance.IncTimebySkill;
	}

	/// <summary>
	/// Restarts play after a goal or a missed shot. SetInitAfterGoal / SetInitAfterGoalFail have
	/// already put both sides on the MF line with the new attacker as LineWinner. The match ends
	/// here when its time is up; otherwise the attacker's centre card takes the ball, the kick-off
	/// curtain is shown and play resumes in STATE_START, which hides the curtain again.
	/// </summary>
	protected void RestartPlay()
	{
		if (IsBattleTimeOver())
		{
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_TIMEOVER);
			return;
		}

		// A kick-off leaves no line-push card behind.
		ResetLinePushCard(Singleton<BattleInfo>.Instance.UserPlayer);
		ResetLinePushCard(Singleton<BattleInfo>.Instance.RivalPlayer);

		CardPanelManager.Instance.InitCardListPosition();
		CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.RivalPlayer);

		BattleAIManager.Instance.Initialize();
		BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.UserPlayer);
		BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.RivalPlayer);

		BattlePlayManager.Instance.SetBallOwner(CardPanelManager.Instance.GetBattleCard(BattlePlayManager.Instance.LineWinner, eDETAILPOS.CENTER));

		BackBarPanelManager.Instance.EnableKickOff(true, EndKickOff);
	}

	private void ResetLinePushCard(User player)
	{
		BattleCard LinePushCard = CardPanelManager.Instance.GetLinePushCard(player);
		LinePushCard.InitLinePushCard(false, player.m_CurrentPosition, true);
		LinePushCard.gameObject.SetActive(false);
	}

	private void EndKickOff(UITweener tween)
	{
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_START);
	}
}
