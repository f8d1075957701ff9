using System.Collections;
using UnityEngine;

/// <summary>
/// The running match. While the gauges run, each frame checks the match clock first and then the
/// action order; the first card allowed to act stops the gauges and the clock and gets its turn:
/// targets are picked, the view zooms on it, and the user's card gets its commands while AI cards
/// (the rival's, or the user's under auto play) start their AI when the zoom ends. The action
/// itself (attack, pass, shoot...) restarts the gauges or changes the state when it ends.
/// </summary>
public class BattleState_Fight : BattleState
{
	void Awake()
	{
		Debug.Log("BattleState_Fight");
	}

	void Update()
	{
		// Nothing is checked while an action is running: the gauges and the clock are stopped.
		if (CardPanelManager.Instance.StopATB)
			return;

		if (IsBattleTimeOver())
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_TIMEOVER);
			return;
		}

		Card ActionCard = CardPanelManager.Instance.GetNowActionOrder();
		if (ActionCard == null)
			return;

		BattleCard ActionBattleCard = CardPanelManager.Instance.FindBattleCard(ActionCard);
		if (ActionBattleCard == null)
			return;

		StartCoroutine(StartPlay(ActionBattleCard));
	}

	/// <summary>
	/// Gives TargetCard, the card whose turn it is, its turn; the same steps as the line-push turn
	/// of BattleState_TurnStart.
	/// </summary>
	public override IEnumerator StartPlay(BattleCard TargetCard = null)
	{
		BattleCard ActionBattleCard = TargetCard;

		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);

		// Outcome flags of the previous turn.
		BattlePlayManager.Instance.AttackSuccess = false;
		BattlePlayManager.Instance.DefenseSuccess = false;
		BattlePlayManager.Instance.ShootSuccess = false;
		BattlePlayManager.Instance.CounterByAttackSteal = false;
		BattlePlayManager.Instance.UseSkill = false;

		CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

		CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.RivalPlayer);

		CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

		if (BattlePlayManager.Instance.BallOwnCard.m_Owner == ActionBattleCard.m_Owner)
			CardPanelManager.Instance.SetTargetEnemyCardsBallOwner(ActionBattleCard);
		else
			CardPanelManager.Instance.SetTargetEnemyCardsNotBallOwner(ActionBattleCard);

		ActionBattleCard.SetActionOrder();
		BattleSceneManager.Instance.BallOwnCardZoomIn(ActionBattleCard, (tween) =>
		{
			EndZoom(ActionBattleCard);
		});
		CardPanelManager.Instance.MoveEnemyTargetCard(ActionBattleCard, null);
		CardPanelManager.Instance.ShowTeamworkDefense();
		CardPanelManager.Instance.MoveOutNonTargetCard();

		BattleCard EnemyLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		BackBarPanelManager.Instance.EnableCommandBG(ActionBattleCard.m_Owner, true, ActionBattleCard.m_CardInfo.data);
		if (EnemyLeaderCard != null)
		{
			BackBarPanelManager.Instance.EnableCommandBG(EnemyLeaderCard.m_Owner, true, EnemyLeaderCard.m_CardInfo.data);
		}

		if (BattleAutoAIManager.Instance.m_EnableAuto == false && ActionBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			CommandPanelManager.Instance.SetCommand(ActionBattleCard);
		}

		yield break;
	}

	void EndZoom(BattleCard ActionBattleCard)
	{
		BattlePanelManager.Instance.EnableZoomEffect(false);

		if (ActionBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			if (BattleAutoAIManager.Instance.m_EnableAuto == true && BattleAutoAIManager.Instance.AutoAIPlaying == false)
			{
				BattleAutoAIManager.Instance.AutoAIPlaying = true;
				ActionBattleCard.StartBattleAI();
				return;
			}

			CardPanelManager.Instance.MoveEnemyTargetCard(ActionBattleCard, null);
			CardPanelManager.Instance.ShowTeamworkDefense();
		}
		else
		{
			ActionBattleCard.StartBattleAI();
		}
	}
}
